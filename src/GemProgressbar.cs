/*
 * Places three level markers and a fill on the gem progress bar for the group of diamond reward
 * levels the player is working toward. Reward levels come from the level table and are split into
 * consecutive groups of three. The bar spans from the last level of the previous group to the last
 * level of the current one. It refreshes each time the object is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GemProgressbar : MonoBehaviour
{
    public List<RectTransform> goal;
    public Image progress;
    public ProcessBarCustom processBarCustom;
    private float progressBarWidth;
    private PlayerData playerData;
    private EXPAndRewards EXPAndRewards;
    private int totalGoalShow = 3;

    void Awake ()
    {
        progressBarWidth = gameObject.GetComponent<RectTransform>().sizeDelta.x;
        playerData = ServiceExtension.GetService<DataService>(this.gameObject).GetSingleData<PlayerData>("PLAYER_DATA");
        this.EXPAndRewards = ServiceExtension.GetService<DataService>(this.gameObject).GetSingleData<EXPAndRewards>("LEVEL_ARCHIVERMENT");
    }

    void OnEnable()
    {
        SetProgress();
    }
     
    public void SetProgress()
    {
        List<int> totalGoals = new List<int>();
        List<int> diamondLevel = new List<int>();

        for (int i = 0; i <= this.EXPAndRewards.dataArray.Length - 1; i++)
        {
            if (this.EXPAndRewards.dataArray[i].Diamond > 0)
            {
                diamondLevel.Add(this.EXPAndRewards.dataArray[i].Explvl);
            }
        }

        int baseCap = 0;

        // Groups are taken three at a time. If no complete group reaches the player's level, the
        // method returns and leaves the bar as it was, so after the loop totalGoals always holds
        // three levels.
        for (int i = 0; i <= diamondLevel.Count; i += 3)
        {
            if (i + 2 >= diamondLevel.Count)
            {
                return;
            }
            if (diamondLevel[i + 2] >= playerData.level)
            {
                totalGoals.Clear();

                totalGoals.Add(diamondLevel[i + 0]);
                totalGoals.Add(diamondLevel[i + 1]);
                totalGoals.Add(diamondLevel[i + 2]);

                if (playerData.level <= diamondLevel[2])
                {
                    baseCap = 0;
                }
                else
                {
                    // Example: reward levels 3,5,8,12,15,20 at level 10 pick the group 12,15,20
                    // with baseCap 8. Marker 12 then sits at (12-8)/(20-8)=1/3 of the width, and
                    // the fill is (10-8)/12≈0.17.
                    baseCap = diamondLevel[i - 1];
                }
                break;
            }
        }
        int lastGoal = totalGoals[totalGoals.Count - 1];
        if (totalGoals.Count - 1 > 2)
        {
            lastGoal = totalGoals[2];
        }
        for (int i = 0; i < totalGoalShow; i++)
        {
            float x = ((float)totalGoals[i] - baseCap) / (lastGoal - baseCap);
            goal[i].anchoredPosition = new Vector2(x * progressBarWidth, 0);
            goal[i].GetComponentInChildren<Text>().text = "Lvl. " + totalGoals[i];
        }
        processBarCustom.SetCurrentProcess((float)(playerData.level - baseCap) / (lastGoal - baseCap));
    }
}
