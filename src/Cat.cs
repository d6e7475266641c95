using System;
using UnityEngine;

/// <summary>
/// A pet on the board. An egg shows eggSprite and hatches on tap; a hatched cat shows the icon of
/// its level.
/// </summary>
public class Cat : MonoBehaviour {
    public bool isEgg;
    public bool isFishing;
    public Sprite eggSprite;

    public Action OnUpdateLevel;

    private int level;
    private SpriteRenderer spriteRenderer;
    private SpinePlayInFrame spinePlayInFrame;

    private void Awake() {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spinePlayInFrame = GetComponent<SpinePlayInFrame>();
        // SpinePlayInFrame.Update reads its track entry, so it is set up before the first frame.
        spinePlayInFrame.RefreshAnimationData();
    }

    public void SetLevel(int _level) {
        level = _level;
        RefreshSprite();
    }

    public int GetLevel() {
        return level;
    }

    public void UpgradeLevel() {
        level++;
        RefreshSprite();
        if (OnUpdateLevel != null) {
            OnUpdateLevel();
        }
    }

    public void GoFishing() {
        isFishing = true;
        spinePlayInFrame.PlayIdleFishing();
    }

    public void GoSpot() {
        isFishing = false;
        // The skeleton has a single animation; off the water the cat loops its idle part too.
        spinePlayInFrame.PlayIdleFishing();
    }

    public CatData GetData() {
        return gameObject.GetService<DataService>().GetSingleData<CatDataCollection>(DataKey.CAT_DATA_COLLECTION).list[level];
    }

    /// <summary>
    /// Runs after MoveSystem.OnMouseUp, so the tap that hatches an egg does not open the info
    /// popup. It ignores MoveSystem.canMove, so eggs hatch while cats are frozen.
    /// </summary>
    private void OnMouseUpAsButton() {
        if (!isEgg) return;
        isEgg = false;
        RefreshSprite();
        MMEventManager.TriggerEvent(new MMOpenEggEvent(this));
    }

    private void RefreshSprite() {
        spriteRenderer.sprite = isEgg ? eggSprite : GetData().catIcon;
    }
}
