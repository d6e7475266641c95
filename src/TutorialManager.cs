using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;



public class TutorialManager : Singleton<TutorialManager>, MMEventListener<MMFinishMergeCatEvent>,
MMEventListener<MMBuyCatEvent>, MMEventListener<MMOpenEggEvent>, MMEventListener<MMUnlockCatEvent>, MMEventListener<MMEndStoryLine>

{
    public List<Tutorial> tutorials;
    public GameObject shopButton;
    public GameObject quickShop;
    public FusionPopup fusionPopup;
    public GameObject storyLine;

    private Tutorial current;
    private List<Spot> fishingSpot;
    private HintSystem hintSystem;
    private int openEggTimes;

    /// <summary>
    /// Waits 0.5 s before subscribing to events. Then, for players who have not finished tutorial
    /// 2, it shows the opening story line and hides the shop button.
    /// </summary>
    private IEnumerator Start()
    {
        hintSystem = FindObjectOfType<HintSystem>();
        yield return new WaitForSeconds(0.5f);
        EventRegister.MMEventStartListening<MMFinishMergeCatEvent>(this);
        EventRegister.MMEventStartListening<MMBuyCatEvent>(this);
        EventRegister.MMEventStartListening<MMOpenEggEvent>(this);
        EventRegister.MMEventStartListening<MMUnlockCatEvent>(this);
        EventRegister.MMEventStartListening<MMEndStoryLine>(this);
        if (!isFinish(2))
        {
            if(storyLine != null)
            {
                storyLine.SetActive(true);
            }
            
            shopButton.SetActive(false);
        }
    }

    /// <summary>
    /// Wires the fishing spots' cat-in, coin-change and basket-collect callbacks to this class.
    /// FinishTutorial2 later removes the coin and basket ones, and later CatIn calls return early
    /// once tutorial 1 is finished.
    /// </summary>
    public void StartTutorial()
    {
        Debug.Log("start tutorial");
        Cat[] cats = FindObjectsOfType<Cat>();
        for (int i = 0; i < cats.Length; i++)
        {
            // Freezes every cat; opening the second egg unfreezes them.
            cats[i].GetComponent<MoveSystem>().canMove = false;
        }
        PlayTutorial(1);
        hintSystem.enabled = false;
        fusionPopup.OnFinish += CloseFusionPopup;
        quickShop.SetActive(true);

        fishingSpot = SpotManager.Instance.fishingSpots;
        for (int i = 0; i < fishingSpot.Count; i++)
        {
            fishingSpot[i].CatIn += FinishTutorial1;
        }

        List<Spot> fishingSpots = SpotManager.Instance.fishingSpots;
        for (int i = 0; i < fishingSpots.Count; i++)
        {
            fishingSpots[i].GetComponent<FishingSpotEconomy>().OnCoinChange += OnCollectCoin;
            fishingSpots[i].GetComponent<FishingSpotEconomy>().basket.collectGold += FinishTutorial2;
        }
    }

    private void CloseFusionPopup()
    {
        Tutorial tutorial1 = tutorials.Find(x => x.ID == 1);
        tutorial1.NextStep();
    }


    public void OnCollectCoin(double gold)
    {
        if(isFinish(2))
        {
            return;
        }
        Tutorial tutorial2 = tutorials.Find(x => x.ID == 2);
        // Leaves the last step of tutorial 2 for FinishTutorial2, whose NextStep empties the list
        // and marks the tutorial finished.
        if (tutorial2.steps.Count > 1)
        {
            tutorial2.NextStep();
        }
        // Each coin change before tutorial 2 ends also starts random spawning.
        FindObjectOfType<RandomSpawnSystem>().StartSpawn();
    }
    /// <summary>
    /// Moving a cat into a fishing spot ends tutorial 1, stops following the fusion popup,
    /// re-freezes cats and starts tutorial 2.
    /// </summary>
    public void FinishTutorial1(Cat cat)
    {
        if (isFinish(1))
        {
            return;
        }
        Tutorial tutorial1 = tutorials.Find(x => x.ID == 1);
        tutorial1.FinishTutorial();
        fusionPopup.OnFinish -= CloseFusionPopup;
        SpotManager.Instance.UnlockFishingSpot();
        Cat[] cats = FindObjectsOfType<Cat>();
        for (int i = 0; i < cats.Length; i++)
        {
            cats[i].GetComponent<MoveSystem>().canMove = false;
        }
        PlayTutorial(2);
    }
    public void FinishTutorial2()
    {
        if(isFinish(2))
        {
            return;
        }
        Tutorial tutorial2 = tutorials.Find(x => x.ID == 2);
        tutorial2.NextStep();

        // Setting the flag here also covers the case where NextStep had no step left to remove and
        // so did not finish the tutorial.
        PlayerPrefs.SetInt("Tutorial_" + 2, 1);

        CharacterMovement character = FindObjectOfType<CharacterMovement>();
        character.Invoke("Travel", 0f);

        hintSystem.enabled = true;

        List<Spot> fishingSpots = SpotManager.Instance.fishingSpots;
        for (int i = 0; i < fishingSpots.Count; i++)
        {
            fishingSpots[i].GetComponent<FishingSpotEconomy>().OnCoinChange -= OnCollectCoin;

            fishingSpots[i].GetComponent<FishingSpotEconomy>().basket.collectGold -= FinishTutorial2;
        }

        Cat[] cats = FindObjectsOfType<Cat>();
        for (int i = 0; i < cats.Length; i++)
        {
            cats[i].GetComponent<MoveSystem>().canMove = true;
        }

        Singleton<FacebookTracking>.Instance.SendFbEvent(FacebookTracking.TU1_DONE);
    }

    public void PlayTutorial(int ID)
    {
        // current is set even for a finished tutorial, which is then not played.
        current = tutorials.Find(x => x.ID == ID);
        if(isFinish(ID))
        {
            return;
        }
        current.Play();
    }

    public void PlayTutorial(Tutorial tutorial)
    {
        current = tutorial;
        current.Play();
    }

    public void OnMMEvent(MMFinishMergeCatEvent eventType)
    {
        Tutorial tutorial1 = tutorials.Find(x => x.ID == 1);
        if(isFinish(1))
        {
            return;
        }
        // Until tutorial 1 is finished, each merge unlocks a fishing spot.
        SpotManager.Instance.UnlockFishingSpot();
    }

    public void OnMMEvent(MMBuyCatEvent eventType)
    {
        if(isFinish(1))
        {
            return;
        }
        Tutorial tutorial1 = tutorials.Find(x => x.ID == 1);
        tutorial1.NextStep();
    }

    public void OnMMEvent(MMOpenEggEvent eventType)
    {
        if (isFinish(1))
        {
            return;
        }
        // Every opened egg advances tutorial 1; from the second egg on, cats may move again.
        openEggTimes++;
        Tutorial tutorial1 = tutorials.Find(x => x.ID == 1);
        tutorial1.NextStep();

        if(openEggTimes < 2)
        {
            return;
        }

        if (!isFinish(1))
        {
            Cat[] cats = FindObjectsOfType<Cat>();
            for (int i = 0; i < cats.Length; i++)
            {
                cats[i].GetComponent<MoveSystem>().canMove = true;
            }
        }
    }
    public void OnMMEvent(MMUnlockCatEvent eventType)
    {
        // Tutorial 3 starts when cat level 6 is unlocked, unless it is already done.
        if(eventType.newLevel == 6 && !isFinish(3))
        {
            PlayTutorial(3);
        }
    }

    public void OnMMEvent(MMEndStoryLine eventType)
    {
        if(eventType.id == 1)
        {
            StartTutorial();
        }
    }


    public bool isFinish(int id)
    {
        return PlayerPrefs.GetInt("Tutorial_" + id) == 1;
    }

    private void OnDisable()
    {
        EventRegister.MMEventStopListening<MMFinishMergeCatEvent>(this);
        EventRegister.MMEventStopListening<MMBuyCatEvent>(this);
        EventRegister.MMEventStopListening<MMOpenEggEvent>(this);
        EventRegister.MMEventStopListening<MMUnlockCatEvent>(this);
        EventRegister.MMEventStopListening<MMEndStoryLine>(this);
    }

    /// <summary>
    /// Quitting before tutorial 2 is finished erases all saved data, so the next launch starts
    /// over.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (!isFinish(2))
        {
            PlayerPrefs.DeleteAll();
        }
    }

    /// <summary>
    /// Runs on both focus gain and loss; before tutorial 2 is finished it erases saved data and
    /// reloads GardenScene.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        if (!isFinish(2))
        {
            PlayerPrefs.DeleteAll();
            UnityEngine.SceneManagement.SceneManager.LoadScene("GardenScene");
        }
    }
}

/// <summary>
/// One tutorial: an ID and ordered step objects consumed from the front, where the first entry is
/// the step currently shown.
/// </summary>
[System.Serializable]
public class Tutorial
{
    public int ID;
    public List<GameObject> steps;
    public Action callBack;

    /// <summary>
    /// Shows the first step; expects at least one step in the list.
    /// </summary>
    public void Play()
    {
        steps[0].SetActive(true);
    }

    /// <summary>
    /// Hides and removes the current step, then shows the next one or finishes the tutorial when
    /// none remain; does nothing on an empty list.
    /// </summary>
    public void NextStep()
    {
        if (steps.Count == 0)
        {
            return;
        }
        steps[0].SetActive(false);
        steps.RemoveAt(0);
        if (steps.Count > 0)
        {
            steps[0].SetActive(true);
        }
        else FinishTutorial();
    }

    /// <summary>
    /// Saves the finished flag first, so it is written even with no steps. The callback runs only
    /// when steps remain, which rules out calls made from NextStep.
    /// </summary>
    public void FinishTutorial()
    {
        PlayerPrefs.SetInt("Tutorial_" + ID, 1);
        if (steps.Count == 0)
        {
            return;
        }

        steps[0].SetActive(false);
        if(callBack != null)
        {
            callBack.Invoke();
        }
    }
}
