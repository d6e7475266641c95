/*
 * Every frame sets the object's z to its y, so depth follows height.
 */
using UnityEngine;

public class SortLayerSupport : MonoBehaviour
{
    private Transform _tranform;

    private void Awake()
    {
        _tranform = transform;
    }

    void Update()
    {
        _tranform.SetZ(_tranform.position.y);
    }
}
