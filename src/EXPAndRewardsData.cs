using System;

/// <summary>
/// Gold is text, "x" for none.
/// </summary>
[Serializable]
public class EXPAndRewardsData {
    public int Explvl;
    public float Expreq;
    public int Diamond;
    public string Gold;
    public int Centralslot;
    public int Fishslot;
}
