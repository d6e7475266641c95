/*
 * Wraps a value and calls OnChangeValue with the new value after every SetValue, even when that
 * value equals the old one.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class ValueCustom<T>
{
    [SerializeField]
    public T value;

    public ChangeValue OnChangeValue;
    [SerializeField]
    public void SetValue(T newValue)
    {
        this.value = newValue;
        if (OnChangeValue != null)
            OnChangeValue(value);
    }

    ~ValueCustom()
    {
    }

    public delegate void ChangeValue(T newValue);
}
