/*
 * Keeps one pool per PoolID, built in Awake from the inspector list, with copies of each prefab
 * parented under this object. CreateNewObjectInPool hands out the first inactive copy or a new one
 * and records it as active. Each copy gets a HelpPoolObject whose InActive event calls
 * InActiveObject when the copy is disabled, which moves it back to the inactive list, so callers
 * return objects by deactivating them.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using System.Linq;

public class PoolingSystem : Singleton<PoolingSystem>
{
	private Dictionary<PoolID, PoolObject> _mainPool;
	public List<PoolObject> _poolObjects;

	private HelpPoolObject helper;
	private void Awake()
	{
		_mainPool = new Dictionary<PoolID, PoolObject>();

		if (_poolObjects.Count == 0)
		{
			Debug.Log("No Pool Object");
		}
		else
		{
			PrepareListPoolObject();
		}
	}

    void Start()
    {

    }

    private void PrepareListPoolObject()
	{
		for(int i = 0; i < _poolObjects.Count; i++)
		{
			// Dictionary.Add throws on a repeated ID, and an entry that failed validation is
			// stored as null.
			_mainPool.Add(_poolObjects[i].ID, PopulatePoolObject(_poolObjects[i]));
		}
	}

	private PoolObject PopulatePoolObject(PoolObject poolObject) 
	{

		if (poolObject.ID == PoolID.None) 
		{
			Debug.Log("No ID");
			return null;
		}

		if (poolObject._prefabGameObject == null)
		{
			Debug.Log("No reference Prefab");
			return null;
		}

		poolObject._inActiveList = new List<GameObject>();
		poolObject._activeList = new List<GameObject>();


		for (int i = 0; i < poolObject._startValue; i++)
		{
			GameObject item = Instantiate(poolObject._prefabGameObject, poolObject._prefabGameObject.transform.position, Quaternion.identity) as GameObject;
			item.transform.SetParent(transform);
			AddHelperPool(item);
			item.GetComponent<HelpPoolObject>().Type = poolObject.ID;
			item.SetActive(false);
			poolObject._inActiveList.Add(item);
		}

		return poolObject;
	}

	private void AddHelperPool(GameObject go)
	{
		go.AddComponent<HelpPoolObject>();
		helper = go.GetComponent<HelpPoolObject>();
		// helper is overwritten on each call, so only the event subscription matters.
		helper.InActive += InActiveObject;
	}

    public List<GameObject> GetListActiveObject(PoolID ID)
    {
        var N = _mainPool[ID];
        // Catches entries stored as null by PopulatePoolObject, while an ID that was never added
        // throws on the indexer instead.
        if (N == null)
        {
            Debug.Log("No pool object was created");
            return null;
        }

        return N._activeList;
    }

	public List<PoolID> GetListType()
	{
		var deha= _mainPool.Keys.ToList();
		Debug.Log("sad : "+deha.Count);
		return deha;
	}

	void InActiveObject(GameObject go)
	{
		HelpPoolObject helper = go.GetComponent<HelpPoolObject>();
		PoolObject N = _mainPool[helper.Type];

		for(int i = 0; i < N._activeList.Count; i++)
		{
			if(go == N._activeList[i])
			{
				N._inActiveList.Add(go);
				N._activeList.RemoveAt(i);
			}
		}

	}

	public GameObject CreateNewObjectInPool(PoolID type)
	{
		var N = _mainPool[type];
		if (N == null)
		{
			Debug.Log("No pool object was created");
			return null;
		}

		// A destroyed first inactive copy compares false in Unity, so a fresh copy is made in its
		// place.
		if (N._inActiveList.Count == 0 || !N._inActiveList[0])
		{
			GameObject item = Instantiate(N._prefabGameObject, N._prefabGameObject.transform.position, Quaternion.identity) as GameObject;
			item.transform.SetParent(transform);
			AddHelperPool(item);
			item.GetComponent<HelpPoolObject>().Type = type;
			N._activeList.Add(item);
			return item;
		}

		GameObject newItem = N._inActiveList[0];
		// Activating a copy for the first time runs its HelpPoolObject Start, and after that its
		// deactivations are reported.
		newItem.SetActive(true);
		newItem.transform.position = N._prefabGameObject.transform.position;

		N._activeList.Add(newItem);
		N._inActiveList.RemoveAt(0);
		return newItem;
	}
}
