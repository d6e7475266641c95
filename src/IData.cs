/*
 * Requires a GetType method, which every object's inherited GetType already satisfies.
 */
using System;
using UnityEngine;

public interface IData
{
    Type GetType();
}
