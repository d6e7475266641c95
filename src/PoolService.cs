/*
 * Abstract contract for creating pooled objects by prefab or name and for counting live instances;
 * its Init does nothing.
 */
using UnityEngine;

public abstract class PoolService : IGameService
{
    public abstract GameObject CreateObject(GameObject prefab, Vector3 position);
    public abstract GameObject CreateObject(string name, Vector3 position);
    public abstract int GetTotalAliveInPool(GameObject prefab);
    public abstract int GetTotalAliveInPool(string name);
    public void Init()
    {

    }
}
