/*
 * Save format for board spots: ServiceCenter.Save adds one SpotData per occupied spot, holding cat
 * level, spot ID and egg flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpotDataSave
{
    public List<SpotData> list = new List<SpotData>();
}

public class SpotData
{
    public int id;
    public bool isEgg;
    public int catLevel = 1;

    public SpotData(int level ,int _id, bool _isEgg)
    {
        catLevel = level;
        id = _id;
        isEgg = _isEgg;
    }
}
