/*
 * Shows a cat's profile card and lets the player page through cat levels. Setup loads the shared
 * data lazily and shows the given cat; Next and Prev step currentLevel by one and redraw. Levels
 * above the highest unlocked cat are shown as a locked card with a placeholder name and lock image
 * instead of the Spine animation. Both progress bars are set from the level relative to the last
 * entry's level.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class InfoPopup : MonoBehaviour
{
    public Text catName;

    public Text catLevel;

    public Image revenueProgress;

    public Image fishingRateProgress;

    public Image lockImage;

    public SkeletonGraphic iconAnimation;

    /// <summary>
    /// Both data references are loaded together on the first Setup; Next and Prev rely on Setup
    /// having run first.
    /// </summary>
    private TemplateList templateList;

    private CatDataCollection catDataCollection;

    /// <summary>
    /// The level on screen; Next and Prev move it and look the cat up by level.
    /// </summary>
    int currentLevel;

    public void Setup(CatData catData)
    {
        if(templateList == null)    
        {
            templateList = gameObject.GetService<DataService>().GetSingleData<TemplateList>("TEMPLATE");
            catDataCollection = gameObject.GetService<DataService>().GetSingleData<CatDataCollection>("CAT_DATA_COLLECTION");
        }

        currentLevel = catData.level;
        // A level is locked when it is above SaveData.HighestCatUnlock(): with cat 6 unlocked,
        // level 7 shows the lock image and placeholder name.
        if(currentLevel > SaveData.HighestCatUnlock())
        {
            catName.text = "WHO?";
            catLevel.text = "" + catData.level;
            iconAnimation.gameObject.SetActive(false);
            lockImage.gameObject.SetActive(true);
            // Fill is level over the last entry's level: level 7 against a last entry of level 28
            // fills 0.25.
            revenueProgress.fillAmount = (float)catData.level / catDataCollection.list[catDataCollection.list.Count-1].level ;
            fishingRateProgress.fillAmount = (float)catData.level / catDataCollection.list[catDataCollection.list.Count-1].level ;
        }
        else
        {
            catName.text = "" + catData.catName;
            catLevel.text = "" + catData.level;
            lockImage.gameObject.SetActive(false);
            iconAnimation.gameObject.SetActive(true);
            // The skeleton asset is swapped and Initialize(true) rebuilds the graphic so the new
            // cat's animation shows.
            iconAnimation.skeletonDataAsset = catData.OnSpotAnim;
            iconAnimation.Initialize(true);
            revenueProgress.fillAmount = (float)catData.level / catDataCollection.list[catDataCollection.list.Count-1].level ;
            fishingRateProgress.fillAmount = (float)catData.level / catDataCollection.list[catDataCollection.list.Count-1].level ;
        }
        
        
    }

    public void Next()
    {
        // Stops advancing once currentLevel reaches list.Count - 1.
        if(currentLevel >= catDataCollection.list.Count - 1)
            return;
        currentLevel++;
        // The cat is found by its level value, not by list index.
        var catData = catDataCollection.list.Find(x => x.level == currentLevel);
        if(currentLevel > SaveData.HighestCatUnlock())
        {
            catName.text = "WHO?";
            catLevel.text = "" + catData.level;
            iconAnimation.gameObject.SetActive(false);
            lockImage.gameObject.SetActive(true);
            revenueProgress.fillAmount = (float)catData.level / catDataCollection.list[catDataCollection.list.Count-1].level ;
            fishingRateProgress.fillAmount = (float)catData.level / catDataCollection.list[catDataCollection.list.Count-1].level ;
        }
        else
        {
            catName.text = "" + catData.catName;
            catLevel.text = "" + catData.level;
            lockImage.gameObject.SetActive(false);
            iconAnimation.gameObject.SetActive(true);
            iconAnimation.skeletonDataAsset = catData.OnSpotAnim;
            iconAnimation.Initialize(true);
            revenueProgress.fillAmount = (float)catData.level / catDataCollection.list[catDataCollection.list.Count-1].level ;
            fishingRateProgress.fillAmount = (float)catData.level / catDataCollection.list[catDataCollection.list.Count-1].level ;
        }

    }

    public void Prev()
    {
        // Level 1 is the lowest the card goes back to.
        if(currentLevel == 1)
            return;
        currentLevel--;
        var catData = catDataCollection.list.Find(x => x.level == currentLevel);
        if(currentLevel > SaveData.HighestCatUnlock())
        {
            catName.text = "WHO?";
            catLevel.text = "" + catData.level;
            iconAnimation.gameObject.SetActive(false);
            lockImage.gameObject.SetActive(true);
            revenueProgress.fillAmount = (float)catData.level / catDataCollection.list[catDataCollection.list.Count-1].level ;
            fishingRateProgress.fillAmount = (float)catData.level / catDataCollection.list[catDataCollection.list.Count-1].level ;
        }
        else
        {
            catName.text = "" + catData.catName;
            catLevel.text = "" + catData.level;
            lockImage.gameObject.SetActive(false);
            iconAnimation.gameObject.SetActive(true);
            iconAnimation.skeletonDataAsset = catData.OnSpotAnim;
            iconAnimation.Initialize(true);
            revenueProgress.fillAmount = (float)catData.level / catDataCollection.list[catDataCollection.list.Count-1].level ;
            fishingRateProgress.fillAmount = (float)catData.level / catDataCollection.list[catDataCollection.list.Count-1].level ;
        }
    }
}
