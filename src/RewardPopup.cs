/*
 * Shows the rewards for reaching a player level and unlocks features when the popup closes.
 * SetReward hides all four reward slots, then turns on each slot named in the list and writes its
 * amount. On disable, levels 2, 3 and 5 call FeatureHighlight to unlock the shop, the gold x2
 * feature and missions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a reward kind with its amount for SetReward.
/// </summary>
public struct RewardData
{
    public RewardItem item;

    public int value;

    public RewardData(RewardItem item, int value)
    {
        this.item = item;
        this.value = value;
    }

}
public class RewardPopup : MonoBehaviour
{
    public GameObject gemReward;

    public GameObject goldReward;

    public GameObject normalSpotReward;

    public GameObject fishingSpotReward;

    public Text levelText;

    TemplateList templateList;

    /// <summary>
    /// Starts at 0, so closing before SetReward unlocks nothing.
    /// </summary>
    int _level;

    private void OnEnable() {
        SoundManager.PlaySFX("LevelUp");
    }

    public void SetReward(List<RewardData> datas,int level)
    {
        if(templateList == null)    templateList = gameObject.GetService<DataService>().GetSingleData<TemplateList>("TEMPLATE");
        _level = level;
        gemReward.SetActive(false);
        goldReward.SetActive(false);
        normalSpotReward.SetActive(false);
        fishingSpotReward.SetActive(false);
        // If the list holds the same kind twice, the later entry's amount overwrites the earlier
        // text.
        for (int i = 0; i < datas.Count; i++)
        {
            if(datas[i].item == RewardItem.Gold)
            {
                goldReward.SetActive(true);
                // Each slot must keep its amount Text under child index 1; only gold goes through
                // the template formatter.
                goldReward.transform.GetChild(1).GetComponentInChildren<Text>().text = "+ " + templateList.ParseToString(datas[i].value);
            }
            if(datas[i].item == RewardItem.Gem)
            {
                gemReward.SetActive(true);
                gemReward.transform.GetChild(1).GetComponentInChildren<Text>().text = "+ " + datas[i].value;
            }
            if(datas[i].item == RewardItem.NormalSpot)
            {
                normalSpotReward.SetActive(true);
                normalSpotReward.transform.GetChild(1).GetComponentInChildren<Text>().text = "+ " + datas[i].value;
            }
            if(datas[i].item == RewardItem.GemSpot)
            {
                fishingSpotReward.SetActive(true);
                fishingSpotReward.transform.GetChild(1).GetComponentInChildren<Text>().text = "+ " + datas[i].value;
            }
        }
        levelText.text = "" + level;
    }

    private void OnDisable() 
    {
        if(_level == 2)
        {
            // FeatureHighlight is looked up by type when the popup closes, not cached.
            FindObjectOfType<FeatureHighlight>().UnlockShop();
        }
        if(_level == 3)
        {
            FindObjectOfType<FeatureHighlight>().UnlockGoldX2();
        }
        if(_level == 5)
        {
            FindObjectOfType<FeatureHighlight>().UnlockMission();
        }
    }

}
