using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Added by PoolingSystem. Deactivating the object hands it back to the pool.
/// </summary>
public class HelpPoolObject : MonoBehaviour
{
    public PoolID Type;

    public delegate void OnInActive(GameObject go);
    public event OnInActive InActive;
    private bool _disableMode = false;
    void Start()
    {
        _disableMode = true;
    }

    private void OnDisable()
    {
        // Reporting starts at Start, the object's first activation, so the deactivation during
        // pool setup, which comes before it, is not reported.
        if (_disableMode)
        {
            InActive.Invoke(gameObject);
        }
    }
}
