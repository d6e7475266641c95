/*
 * Raises the inspector-assigned _clickEvent whenever this object's collider receives a mouse
 * click.
 */
using UnityEngine.Events;
using UnityEngine;
using DG.Tweening;

public class ObjectClickDetect : MonoBehaviour
{
	public UnityEvent _clickEvent;

	private void Start()
    {
    }

	private void OnMouseDown()
	{
		if (_clickEvent != null)
		{
			_clickEvent.Invoke();
		}
	}
}
