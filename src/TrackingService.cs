/*
 * Keeps one combined callback per tracked object: AddTracking merges callbacks, RemoveTracking
 * detaches them, and UpdateObject invokes everything stored for that object. Init replaces the
 * dictionary, which drops any callbacks added before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class TrackingService : IGameService 
{
    [SerializeField]
    Dictionary<ITracking,Action> values = new Dictionary<ITracking,Action>();
    public void Init()
    {
        Debug.Log("init");
        values = new Dictionary<ITracking, Action>();
    }

	public void AddTracking(ITracking _object, Action callBack)
	{
		if (values.ContainsKey(_object))
		{
		    values[_object] += callBack;
		}
		else
		{
			values.Add(_object, callBack);
		}
	}
    public void RemoveTracking(ITracking _object, Action callBack)
    {
        if (values.ContainsKey(_object))
        {
            // Removing the last callback leaves null under the key, and UpdateObject's null check
            // then skips it.
            values[_object] -= callBack;
        }
    }
    public void UpdateObject(ITracking _object)
    {
        if (values.ContainsKey(_object))
        {
            Action action = values[_object];
            if (action != null)
                action();
        }
    }
}
