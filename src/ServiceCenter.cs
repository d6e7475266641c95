/*
 * Persistent hub that holds the game's services, set up in the inspector through Odin. When
 * enabled, it survives scene loads and calls Init on each listed service in list order; other code
 * reaches the services through GetService. On focus changes and on quit, once tutorial step 2 is
 * finished, Save copies board and boost state into the loaded data objects and writes them to
 * disk.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class ServiceCenter : SerializedMonoBehaviour
{
	[SerializeField]
	List<IGameService> services;

	void OnEnable()
	{
		DontDestroyOnLoad(this);
		InitServices();
		InitReference();
	}

	void InitServices()
	{
		services.ForEach(x => x.Init());
	}

	void InitReference()
	{
        ObjectReferenceService objectReferenceService = services.Find(x => x is ObjectReferenceService) as ObjectReferenceService;
    }

	public T GetService<T>() where T : IGameService
	{
		// Returns the first service of type T; when none matches, Find yields null and the cast
		// passes that null on.
		return (T)services.Find(x => x is T);
	}

	void OnDestroy()
	{
	}
	/// <summary>
	/// Unity calls this both when focus is gained and when it is lost, so a save happens in both
	/// cases.
	/// </summary>
	void OnApplicationFocus(bool hasFocus)
	{
        if (Singleton<TutorialManager>.Instance.isFinish(2))
        {
            Save();
        }
	}
	void OnApplicationQuit()
	{
        if (Singleton<TutorialManager>.Instance.isFinish(2))
        {
            Save();
        }
    }

	public void ResetGame()
	{
		// Clears PlayerPrefs only; the JSON files under DataGame remain.
		PlayerPrefs.DeleteAll();
	}

	public void Save()
	{
		List<Spot> spots = Singleton<SpotManager>.Instance.spots;
        if(spots == null)
        {
            return;
        }
		DataService dataService = GetService<DataService>();

        SpotDataSave spotData = GetService<DataService>().GetSingleData<SpotDataSave>(DataKey.SLOT_DATA);
        // The spot list is rebuilt from scratch, and only spots holding a cat are written, as its
        // level, the spot ID and the egg flag.
        spotData.list.Clear();

		PlayerData playerData = GetService<DataService>().GetSingleData<PlayerData>(DataKey.PLAYER_DATA);
		GoldX2Data x2Data = GetService<DataService>().GetSingleData<GoldX2Data>(DataKey.X2DATA);

		playerData.timeX2 = (int)x2Data.currentCoolDown;
		for (int i = 0; i < spots.Count; i++)
		{
            if (spots[i].cat != null)
            {
                spotData.list.Add(new SpotData(spots[i].cat.GetLevel(), spots[i].ID , spots[i].cat.isEgg));
            }
		}

		dataService.SaveAll();

	}

}
