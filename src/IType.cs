/*
 * Lets an implementer report a Type through its GetDataType method.
 */
using System;
using UnityEngine;

public interface IType
{
    Type GetDataType();
}
