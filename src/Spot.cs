/*
 * A slot holding at most one cat, which shows that cat's level on a number label. CatIn and CatOut
 * tell listeners when a cat arrives or leaves. AddCat and ClearSpot add and remove the level
 * subscription as a pair, so the label follows upgrades only for the current cat. numberText is
 * found in OnEnable, so the spot must have been enabled before AddCat is called.
 */
using UnityEngine;
using System;
using TMPro;

public class Spot : MonoBehaviour, MMEventListener<MMMoveCatEvent>, MMEventListener<MMFinishMoveCatEvent>, IData {
    public int ID;
    public Cat cat;
    public bool isFishingSpot;
    public int layerOrder;
    public GameObject catNumber;

    public Action<Cat> CatIn;
    public Action<Cat> CatOut;
    private TextMeshPro numberText;

    /// <summary>
    /// Needs a cat to be present. CatOut fires before cat is cleared, so listeners still receive
    /// the cat that is leaving.
    /// </summary>
    public void ClearSpot() {
        cat.OnUpdateLevel -= UpgradeCat;
        if (CatOut != null) {
            CatOut(cat);
        }
        cat = null;
        this.catNumber.SetActive(false);
       
    }

    public void AddCat(Cat _cat) {
        cat = _cat;

        cat.OnUpdateLevel += UpgradeCat;
        numberText.text =  "" + cat.GetLevel();
        this.catNumber.SetActive(true);
       
        // A fishing spot sends the cat fishing; any other spot puts it in its normal spot state.
        if (isFishingSpot) {
            cat.GoFishing();
        }
        else {
            cat.GoSpot();
        }
     

        if (CatIn != null) {
            CatIn(cat);
        }
    }

    public void UpgradeCat() {
        numberText.text = "" + cat.GetLevel();
    }

    public void OnMMEvent(MMMoveCatEvent eventType) {
        if (isEmpty()) return;
        if (eventType.cat.isEgg || cat.isEgg) return;
    }

    public bool isEmpty() {
        return cat == null;
    }

    public void OnMMEvent(MMFinishMoveCatEvent eventType) {
    }

    void OnEnable() {
        numberText = catNumber.GetComponentInChildren<TextMeshPro>();
        this.MMEventStartListening<MMMoveCatEvent>();
        this.MMEventStartListening<MMFinishMoveCatEvent>();
    }

    void OnDisable() {
        this.MMEventStopListening<MMMoveCatEvent>();
        this.MMEventStopListening<MMFinishMoveCatEvent>();
    }
}
