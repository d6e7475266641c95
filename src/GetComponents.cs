/*
 * Fills fields marked with the GetComponent attribute by calling GameObject.GetComponent<T>
 * through reflection, with T set to the field's type and the lookup done on the owning behaviour's
 * own game object. Awake does this for every active MonoBehaviour in the scene, and
 * InJectComponent does the same for the behaviours on one given object, such as one created after
 * Awake ran.
 */
using UnityEngine;
using System.Reflection;
public class GetComponents : MonoBehaviour
{
	private const string GETCOMPONENT = "GetComponent";

	private void Awake()
	{
		MonoBehaviour[] array = Object.FindObjectsOfType<MonoBehaviour>();
		foreach (MonoBehaviour monoBehaviour in array)
		{
			// GetFields on the concrete type does not return private fields declared in base
			// classes, so those are never filled.
			FieldInfo[] fields = monoBehaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			for (int j = 0; j < fields.Length; j++)
			{
				GetComponent getComponent = System.Attribute.GetCustomAttribute(fields[j], typeof(GetComponent)) as GetComponent;
				if (getComponent != null)
				{
					System.Type fieldType = fields[j].FieldType;
					// The parameterless overload is picked explicitly because GetComponent also
					// has overloads that take a Type or a string.
					MethodInfo method = typeof(GameObject).GetMethod(GETCOMPONENT, BindingFlags.Instance | BindingFlags.Public, null, System.Type.EmptyTypes, null);
					MethodInfo methodInfo = method.MakeGenericMethod(fieldType);
					object value = methodInfo.Invoke(monoBehaviour.gameObject, null);
					object obj = value;
					fields[j].SetValue(monoBehaviour, obj);
				}
			}
		}
	}
	public void InJectComponent(GameObject go)
	{
		MonoBehaviour[] components = go.GetComponents<MonoBehaviour>();
		foreach (MonoBehaviour monoBehaviour in components)
		{
			FieldInfo[] fields = monoBehaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			for (int j = 0; j < fields.Length; j++)
			{
				GetComponent getComponent = System.Attribute.GetCustomAttribute(fields[j], typeof(GetComponent)) as GetComponent;
				if (getComponent != null)
				{
					System.Type fieldType = fields[j].FieldType;
					MethodInfo method = typeof(GameObject).GetMethod(GETCOMPONENT, BindingFlags.Instance | BindingFlags.Public, null, System.Type.EmptyTypes, null);
					MethodInfo methodInfo = method.MakeGenericMethod(fieldType);
					object value = methodInfo.Invoke(monoBehaviour.gameObject, null);
					object obj = value;
					fields[j].SetValue(monoBehaviour, obj);
				}
			}
		}
	}
}
