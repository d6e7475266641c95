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
    private float _inActiveTime = 0.1f;
    void Start()
    {
        StartCoroutine(SetInActiveMode());
    }

    private void OnDisable()
    {
        // Reporting starts 0.1 s after Start, so deactivations during pool setup are not reported.
        if (_disableMode)
        {
            InActive.Invoke(gameObject);
        }
    }

    private IEnumerator SetInActiveMode()
    {
        yield return new WaitForSeconds(_inActiveTime);
        _disableMode = true;
    }
}
