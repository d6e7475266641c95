/*
 * Drops an egg onto an empty spot every 60 seconds, starting once tutorial step 2 is finished. The
 * egg's level comes from how many of the player's shopping counts have reached 8. A count of 7 or
 * more gives that count minus 5, and lower counts give level 1. The egg is placed high above the
 * spot and then announced as an assignment and a purchase, so other systems move it down and
 * handle it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomSpawnSystem : MonoBehaviour, MMEventListener<MMMoveCatEvent>, MMEventListener<MMMergeCatEvent>, MMEventListener<MMFinishMoveCatEvent> {
    private const string IEspawnString = "IESpawn";
    private IEnumerator spawn;
    /// <summary>
    /// In seconds, used for each wait of the loop.
    /// </summary>
    private int delayTime = 60;
    private CatDataCollection catDataCollection;
    private PlayerData playerData;

    private void Start() {
        catDataCollection = gameObject.GetService<DataService>().GetSingleData<CatDataCollection>("CAT_DATA_COLLECTION");
        playerData = gameObject.GetService<DataService>().GetSingleData<PlayerData>("PLAYER_DATA");
        if (TutorialManager.Instance.isFinish(2))
            StartSpawn();
    }

    public void StartSpawn() {
        Debug.Log("spawn");
        spawn = IESpawn();
        // Stopping by name first keeps repeated StartSpawn calls from running two loops.
        StopCoroutine(IEspawnString);
        StartCoroutine(IEspawnString);
    }

    IEnumerator IESpawn() {
        while (true) {
            // The wait comes before the spawn, so the first egg appears 60 seconds after starting.
            yield return new WaitForSeconds(delayTime);

            // For example, nine counts at 8 or more give 10 here, then level 4 below; six counts
            // give 7, which stays level 1.
            int unlockedCat = playerData.catShoppingTimes.FindAll(x => x >= 8).Count + 1;

            int levelCat = 1;
            if ((unlockedCat - 6) > 1) {
                levelCat = unlockedCat - 6;
            }

            List<Spot> spots = SpotManager.Instance.FindEmptySpots();
            if (spots != null) {
                if (spots.Count > 0) {
                    // Only the first empty spot is used, and at most one egg spawns per cycle.
                    Cat egg = PoolingSystem.Instance.CreateNewObjectInPool(PoolID.Cat).GetComponent<Cat>();
                    egg.isEgg = true;
                    egg.isFishing = false;
                    egg.SetLevel(levelCat);
                    // Starting 7 units above lets the assignment's tween drop the egg into place.
                    egg.transform.position = spots[0].transform.position + new Vector3(0, 7f);
                    MMEventManager.TriggerEvent(new MMAssignCatToSpotEvent(egg, spots[0]));
                    MMEventManager.TriggerEvent(new MMBuyCatEvent(egg));
                }
            }
        }
    }

    #region ListenEvent

    public void OnMMEvent(MMMergeCatEvent eventType) {

    }

    public void OnMMEvent(MMMoveCatEvent eventType) {

    }

    public void OnMMEvent(MMFinishMoveCatEvent eventType) {

    }

    #endregion

    #region startListen

    private void OnEnable() {
        this.MMEventStartListening<MMMoveCatEvent>();
        this.MMEventStartListening<MMFinishMoveCatEvent>();
    }

    private void OnDisable() {
        this.MMEventStopListening<MMMoveCatEvent>();
        this.MMEventStopListening<MMFinishMoveCatEvent>();
    }

    #endregion
}
