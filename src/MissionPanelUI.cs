/*
 * Drives one mission row: description, progress bar and count, reward amount and icon, and a claim
 * button or done mark. Setup binds the row to a mission definition and its saved progress, then
 * Refresh chooses among three states. Claiming pays gold or gems, marks the saved data claimed and
 * plays a coin effect at the button. Gold rewards scale with a highest-cat snapshot kept in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
public class MissionPanelUI : MonoBehaviour
{
    public Text description;

    public Text progressCountText;

    public Text rewardText;

    public Image rewardIcon;

    public GameObject completeIcon;

    public ProcessBarCustom processBarCustom;

    public Sprite diamonIcon;

    public Sprite goldIcon;

    public Button claimButton;

    /// <summary>
    /// Loaded in Start and needed by AddDiamond.
    /// </summary>
    PlayerData playerData;

    MissionData data;

    Mission mission;

    TemplateList templateList;

    private CatDataCollection catDataCollection;

    /// <summary>
    /// Snapshot read from PlayerPrefs in Setup; it picks the cat entry that scales gold rewards.
    /// </summary>
    int highestCat;
    
    private void OnEnable()
    {
        // Refreshes only once Setup has bound data, since OnEnable can run before that.
        if(data != null)
        {
            Refresh();
        }

    }

    private void Start() {
        playerData = gameObject.GetService<DataService>().GetSingleData<PlayerData>("PLAYER_DATA");
        catDataCollection = gameObject.GetService<DataService>().GetSingleData<CatDataCollection>("CAT_DATA_COLLECTION");
    }

    public void Setup(Mission _mission, MissionData _data)
    {
        if(templateList == null)    templateList = gameObject.GetService<DataService>().GetSingleData<TemplateList>("TEMPLATE");
        if(catDataCollection == null)    
        {
            catDataCollection = gameObject.GetService<DataService>().GetSingleData<CatDataCollection>("CAT_DATA_COLLECTION");
        }

        // When a new mission day begins, the current highest cat is saved, so gold rewards stay
        // fixed for the rest of that day; with no snapshot saved yet, 1 is used.
        if(SaveData.IsDifferenceDayMission())
        {
            PlayerPrefs.SetInt("TempHighCat",SaveData.HighestCatUnlock());
        }
        highestCat = PlayerPrefs.GetInt("TempHighCat",1);
        data  = _data;
        mission = _mission;
        description.text = mission.description;
        if(_mission.rewardType == RewardType.Gold)
        {
            // Gold rewards show the scaled amount from GetGoldReward, formatted; gem rewards show
            // the raw value.
            rewardText.text = "" + templateList.ParseToString(GetGoldReward(mission.rewardValue));
        }
        else
        {
            rewardText.text = "" + mission.rewardValue;
        }
        if(mission.rewardType == RewardType.Diamonds) 
        {
            rewardIcon.sprite = diamonIcon;
            claimButton.onClick.AddListener(() => {AddDiamond(mission.rewardValue);});
        }
        if(mission.rewardType == RewardType.Gold)
        {
            rewardIcon.sprite = goldIcon;
            claimButton.onClick.AddListener(() => {AddGold(mission.rewardValue);});
        } 
        Refresh();
        rewardIcon.SetNativeSize();
    }
    private void Refresh()
    {
        // The bar gets the fraction done: process 3 of target 10 fills 0.3.
        progressCountText.text = data.process + "/" + mission.target;
        processBarCustom.SetCurrentProcess((float)data.process / mission.target);
        // Complete requires reaching the target with progress above zero; claimed rows show the
        // done mark, unclaimed ones the claim button, and rows not done show neither.
        if(data.process >= mission.target && data.process > 0)
        {
            if(data.isClaimed)
            {
                completeIcon.SetActive(true);
                claimButton.gameObject.SetActive(false);
            }
            else
            {
                completeIcon.SetActive(false);
                claimButton.gameObject.SetActive(true);
            }
        }
        else
        {
            completeIcon.SetActive(false);
            claimButton.gameObject.SetActive(false);
        }
    }

    private void AddGold(int value)
    {
        Singleton<GoldController>.Instance.AddGold(GetGoldReward(value));
        // Setting isClaimed on the shared data object is what Refresh and MissionPopup sorting
        // read later.
        data.isClaimed = true;
        // A pooled coin effect is placed at the button's x and y and turned -90 degrees around x.
        GameObject coin = Singleton<PoolingSystem>.Instance.CreateNewObjectInPool(PoolID.CollectCoin);
        coin.transform.SetXY(claimButton.transform.position.x,claimButton.transform.position.y);
        coin.transform.eulerAngles = new Vector2(-90,0);
        completeIcon.SetActive(true);
        claimButton.gameObject.SetActive(false);
    }

    private void AddDiamond(int value)
    {
        playerData.Gem += value;
        MMEventManager.TriggerEvent(new MMGemChangeEvent(playerData.Gem));
        data.isClaimed = true;
        GameObject coin = Singleton<PoolingSystem>.Instance.CreateNewObjectInPool(PoolID.CollectCoin);
        coin.transform.SetXY(claimButton.transform.position.x,claimButton.transform.position.y);
        coin.transform.eulerAngles = new Vector2(-90,0);
        completeIcon.SetActive(true);
        claimButton.gameObject.SetActive(false);
    }

    private int GetGoldReward(int value)
    {
        // Scales by the gold capacity of the entry at index highestCat, with a floor of 20000:
        // value 5 at capacity 1000 gives 5000, raised to 20000; at capacity 10000 it gives 50000.
        double temp =  value * catDataCollection.list[highestCat].GetGoldCapacity();
        if(temp < 20000)
        {
            return 20000;
        }
        return (int)temp;
    }

    /// <summary>
    /// Unlike Refresh, this does not also require progress above zero.
    /// </summary>
    public bool isFinished()
    {
        return data.process >= mission.target;
    }
    public bool isClaimed()
    {
        return data.isClaimed;
    }

}
