/*
 * On enable, places this object one unit left of and 0.2 above the basket of the first fishing
 * spot found that has a cat; with none found it stays put.
 */
using DG.Tweening;
using UnityEngine;

public class CollectGoldTutorialHand : MonoBehaviour
{
	void OnEnable()
	{
		FishingSpotEconomy[] fishingSpotEconomies;
		fishingSpotEconomies = GameObject.FindObjectsOfType<FishingSpotEconomy>();
		for (var i = 0; i < fishingSpotEconomies.Length; ++i)
		{
			if (fishingSpotEconomies[i].cat != null)
			{
				transform.position = fishingSpotEconomies[i].basket.transform.position - (new Vector3(1f, -0.2f));
				break;
			}
		}
	}

	void Update()
	{

	}
}
