/*
 * A data interface whose implementers receive a list of updated items through OnDataUpdate.
 */
using System.Collections.Generic;

using UnityEngine;

public interface IReactive<T> : IData
{
    void OnDataUpdate(List<T> datas);
}
