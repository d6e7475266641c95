/*
 * Tile record; the constructor sets gem level and grid ID, leaving the unlock flag false and the
 * price null.
 */
using UnityEngine;


public class TileData
{
    public Vector2Int ID;
    public bool isUnlocked;
    public int gemLevel;
    public string price;

    public TileData(int level , int x, int y)
    {
        gemLevel = level;
        ID.x = x;
        ID.y = y;
    }
}
