/*
 * Holds a public UnityAction<int> field on an Odin serialized MonoBehaviour, and enabling it does
 * nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using Sirenix.OdinInspector;
public class LifeTimeEvent : SerializedMonoBehaviour
{
	     public UnityAction<int> m_MyFirstAction;


	     void OnEnable()
	     {

	     }
}
