/*
 * Owns the lists of cat spots, restores which spots are unlocked and which cats sit on them from
 * saved data, and unlocks more spots in a set order. OnEnable hides every fishing spot except the
 * predefined ones. Start then reactivates any spot whose ID is in the player's unlocked list and
 * rebuilds saved cats from the pool. The unlock methods record each new spot's ID in the player
 * data, so the next Start restores it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpotManager : Singleton<SpotManager> {
    public List<Spot> spots;
    public List<Spot> fishingSpots;
    public List<Spot> preDefineFishingSpot;
    public List<Spot> orderUnlockFishing;
    PlayerData playerData;


    private void OnEnable() { 
        if (fishingSpots == null) return;
        for (int i = 0; i < fishingSpots.Count; i++) {
            fishingSpots[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < preDefineFishingSpot.Count; i++) {
            preDefineFishingSpot[i].gameObject.SetActive(true);
        }
    }

    private void Start() {
        SpotDataSave dataSave = gameObject.GetService<DataService>().GetSingleData<SpotDataSave>("SLOT_DATA");

        playerData = gameObject.GetService<DataService>().GetSingleData<PlayerData>("PLAYER_DATA");
        if (spots == null) return;
        if (playerData.spotsUnlocked != null) {
            for (int i = 0; i < spots.Count; i++) {
                if (playerData.spotsUnlocked.Contains(spots[i].ID)) {
                    spots[i].gameObject.SetActive(true);
                    if (spots[i].isFishingSpot) {
                        // Fishing spots that are already unlocked leave the unlock queue, so
                        // UnlockFishingSpot continues from the next locked one.
                        orderUnlockFishing.Remove(spots[i]);
                    }
                }
            }
        }

        // Saved cats go straight back on their spots, without the events of a player's move.
        for (int i = 0; i < dataSave.list.Count; i++) {
            Spot spot = spots.Find(x => x.ID == dataSave.list[i].id);
            Cat cat = PoolingSystem.Instance.CreateNewObjectInPool(PoolID.Cat).GetComponent<Cat>();
            cat.isEgg = dataSave.list[i].isEgg;
            cat.SetLevel(dataSave.list[i].catLevel);
            cat.transform.SetParent(spot.transform);
            // The cat's local offset differs by spot kind: (0.2, 0.3) on fishing spots and (0,
            // -0.2) on normal ones.
            cat.transform.localPosition = spot.isFishingSpot ? new Vector3(0.2f, 0.3f) : new Vector3(0f, -0.2f);
            spot.AddCat(cat);
        }
    }

    public void UnlockFishingSpot() {
        // The queue order is the unlock order, so index 0 is the next fishing spot; an empty queue
        // does nothing.
        if (orderUnlockFishing.Count <= 0) return;
        if (playerData.spotsUnlocked == null) playerData.spotsUnlocked = new List<int>();
        orderUnlockFishing[0].gameObject.SetActive(true);
        playerData.spotsUnlocked.Add(orderUnlockFishing[0].ID);
        orderUnlockFishing.RemoveAt(0);
    }


    public void UnlockNormalSpot() {
        // The next normal spot is the first inactive non-fishing spot in list order; when none is
        // left, nothing is recorded.
        Spot nextSpot = spots.Find(spot => !spot.isFishingSpot && !spot.gameObject.activeSelf);
        

        if (playerData.spotsUnlocked == null) playerData.spotsUnlocked = new List<int>();

        if (nextSpot != null) {
            playerData.spotsUnlocked.Add(nextSpot.ID);
            nextSpot.gameObject.SetActive(true);
        }
    }

    public Spot FindNearestSpot(Cat cat) {
        // Returns the first spot in list order within 1.5 units, which is not necessarily the
        // closest; returns null when none is in range.
        Spot minL = spots.Find(x => Vector2.Distance(x.transform.position, cat.transform.position) < 1.5f);
        return minL;
    }

    public Spot FindSpotByCat(Cat cat) {
        return spots.Find(x => x.cat == cat);
    }

    public List<Spot> FindEmptySpots() {

        // Only spots that are active, non-fishing and empty are returned.
        return spots.FindAll(x => x.isEmpty() && !x.isFishingSpot && x.gameObject.activeSelf);
    }
}
