/*
 * Holds one pool's settings and state: the ID, the prefab, the pre-created count, and its active
 * and inactive instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class PoolObject
{
    public PoolID ID;
    public GameObject _prefabGameObject;
    public List<GameObject> _activeList;
    public List<GameObject> _inActiveList;
    public int _startValue = 0;
}
