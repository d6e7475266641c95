/*
 * Shows a newly reached cat level: its icon, name, level label and two progress bars set to that
 * level over the level of the collection's last entry. The collection is loaded in Start, or in
 * Setup if Setup runs first.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewCatPopup : MonoBehaviour
{
    public Image resultCat;

    public Image progressRevenue;

    public Image progressSpeed;

    public Text nameText;

    public Text levelText;

    private CatDataCollection catDataCollection;

    int level;
    // Start is called before the first frame update
    void Start()
    {
        catDataCollection = gameObject.GetService<DataService>().GetSingleData<CatDataCollection>("CAT_DATA_COLLECTION");
    }
    public void Setup(int levelFusion)
    {
        level = levelFusion;
        if(catDataCollection == null)    catDataCollection = gameObject.GetService<DataService>().GetSingleData<CatDataCollection>("CAT_DATA_COLLECTION");
        var catData = catDataCollection.list.Find(x => x.level == levelFusion);
        // Level 10 against a last entry of level 40 fills both bars to 0.25.
        progressRevenue.fillAmount = (float)levelFusion / catDataCollection.list[catDataCollection.list.Count - 1].level;
        progressSpeed.fillAmount = (float)levelFusion / catDataCollection.list[catDataCollection.list.Count - 1].level;
        nameText.text = catData.catName;
        levelText.text = "Lv."+catData.level;
        
        resultCat.sprite = catData.catIcon;
        resultCat.SetNativeSize();
    }

}
