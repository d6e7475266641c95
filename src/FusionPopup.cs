/*
 * Runs the merge popup that shows two copies of one cat level and the next-level cat they fuse
 * into, plus that cat's name, level and progress bars. Enabling resets the popup to its fusion
 * stage with the info panel and buttons hidden. FusionFinish then swaps to the info stage, and a
 * coroutine reveals the share and close buttons in short steps. Disabling the popup invokes
 * OnFinish, so callers learn when it closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class FusionPopup : MonoBehaviour
{
    public Image cat1;

    public Image cat2;

    public Image resultCat;

    public DG.Tweening.Ease easeType;

    public GameObject fusionFinish;

    public GameObject shareButton;

    public GameObject closeButton;

    /// <summary>
    /// Invoked from OnDisable each time the popup is turned off, if any listener is set.
    /// </summary>
    public Action OnFinish;

    public Image progressRevenue;

    public Image progressSpeed;

    public Text nameText;

    public Text levelText;

    public GameObject infoPanel;

    private CatDataCollection catDataCollection;

    /// <summary>
    /// The input level of the merge; the result cat is level + 1.
    /// </summary>
    int level;
    private void OnEnable()
    {
        SoundManager.PlaySFX("MergeFirstTime");
        fusionFinish.SetActive(true);
        infoPanel.SetActive(false);
        closeButton.gameObject.SetActive(false);
        shareButton.SetActive(false);
    }
    private void OnDisable()
    {
        if(OnFinish != null)
            OnFinish();
    }
    // Start is called before the first frame update
    void Start()
    {
        catDataCollection = gameObject.GetService<DataService>().GetSingleData<CatDataCollection>("CAT_DATA_COLLECTION");
    }
    public void Setup(int levelFusion)
    {
        level = levelFusion;
        // Setup may be called before Start has run, so the collection is loaded here too.
        if(catDataCollection == null)    catDataCollection = gameObject.GetService<DataService>().GetSingleData<CatDataCollection>("CAT_DATA_COLLECTION");
        var catData = catDataCollection.list.Find(x => x.level == levelFusion);
        var nextCat = catDataCollection.list.Find(x => x.level == levelFusion+1);
        cat1.sprite = catData.catIcon;
        cat1.SetNativeSize();
        cat2.sprite = catData.catIcon;
        cat2.SetNativeSize();
        // Both bars use input level over the level of the collection's last entry: level 5 with a
        // last entry of level 20 fills 0.25.
        progressRevenue.fillAmount = (float)levelFusion / catDataCollection.list[catDataCollection.list.Count - 1].level;
        progressSpeed.fillAmount = (float)levelFusion / catDataCollection.list[catDataCollection.list.Count - 1].level;
        nameText.text = nextCat.catName;
        levelText.text = "Lv."+nextCat.level;

        resultCat.sprite = nextCat.catIcon;
        resultCat.SetNativeSize();

    }

    public void FusionFinish()
    {
        fusionFinish.SetActive(false);
        StartCoroutine(ShowInfoButton());
    }

    IEnumerator ShowInfoButton()
    {
        infoPanel.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        // Share appears only when the resulting level is 4 or more: merging level 3 cats shows it,
        // merging level 2 cats does not.
        if(level+1 >= 4)
        {
            shareButton.SetActive(true);
            yield return new WaitForSeconds(0.05f);
        }
        else
        {
            shareButton.SetActive(false);
        }
        closeButton.SetActive(true);

    }

    public void Share()
    {
        // Looks up the entry for the stored input level and shares its gifURL through the Facebook
        // SDK.
        var catData = catDataCollection.list.Find(x => x.level == level);

        FB.ShareLink(
            new System.Uri(catData.gifURL),
            "title",
            "caption",
            null,
            null);
    }

}
