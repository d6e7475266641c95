/*
 * Serializable, so CatPrice stores its rows inside the asset itself.
 */
using System;

[Serializable]
public class CatPriceData {
    public float Rate;
    public double Price;
    public int Diamondprice;
}
