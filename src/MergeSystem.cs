/*
 * Animates a merge of two cats and then applies its result. The dragged cat and the target spread
 * one unit to each side of the target, then both close onto it. When the tween finishes, the
 * target is upgraded, and the dragged cat is taken off its spot and hidden under the pool object.
 * If the upgraded level is higher than any unlocked before, a popup, a save, a tracking event and
 * an unlock event follow. An effect, a sound and the assign and finish-merge events close the
 * merge.
 */
using UnityEngine;
using DG.Tweening;

public class MergeSystem : MonoBehaviour, MMEventListener<MMMergeCatEvent> {
    public FusionPopup fusionPopup;

    private void MergeCat(Cat cat1, Cat cat2) {
        MergeAction(cat1, cat2);
    }

    private void MergeAction(Cat cat1, Cat cat2) {
        Vector2 cat2Pos = new Vector2(cat2.transform.position.x, cat2.transform.position.y);

        Sequence s = DOTween.Sequence();
        // 0.25 seconds apart, then 0.1 seconds together; each Join runs alongside the Append
        // before it.
        s.Append(cat1.transform.DOMove(new Vector2(cat2Pos.x - 1, cat2Pos.y), 0.25f));
        s.Join(cat2.transform.DOMove(new Vector2(cat2Pos.x + 1, cat2Pos.y), 0.25f));
        s.Append(cat1.transform.DOMove(new Vector2(cat2Pos.x, cat2Pos.y), 0.1f));
        s.Join(cat2.transform.DOMove(new Vector2(cat2Pos.x, cat2Pos.y), 0.1f));
        s.OnComplete(delegate {
            cat2.UpgradeLevel();
            Spot spot1 = SpotManager.Instance.FindSpotByCat(cat1);
            // The spot is cleared before the cat is hidden so it counts as free for later drops
            // and spawns.
            SpotManager.Instance.FindSpotByCat(cat1).ClearSpot();
            cat1.transform.SetParent(PoolingSystem.Instance.transform);
            cat1.gameObject.SetActive(false);
            // The comparison uses the level after UpgradeLevel.
            if (cat2.GetLevel() > SaveData.HighestCatUnlock()) {
                fusionPopup.gameObject.SetActive(true);
                fusionPopup.Setup(cat1.GetLevel());
                SaveData.UnlockNewCat();
                FacebookTracking.Instance.SendFbEvent(FacebookTracking.UNLOCK_C + "" + cat2.GetLevel());
                MMEventManager.TriggerEvent(new MMUnlockCatEvent(cat2.GetLevel()));
            }

            GameObject mergeCatEffect = PoolingSystem.Instance.CreateNewObjectInPool(PoolID.MergeCat);
            mergeCatEffect.transform.position = cat2.transform.position;
            SoundManager.PlaySFX("mergeSound");
            // Re-announcing the target at its own spot re-snaps it into place and also ends any
            // active hint.
            MMEventManager.TriggerEvent(new MMAssignCatToSpotEvent(cat2, SpotManager.Instance.FindSpotByCat(cat2)));
            MMEventManager.TriggerEvent(new MMFinishMergeCatEvent(cat2));
        });

    }

    #region ListenEvent

    public void OnMMEvent(MMMergeCatEvent eventType) {
        MergeCat(eventType.cat1, eventType.cat2);
    }

    #endregion

    #region startListen

    private void OnEnable() {
        this.MMEventStartListening<MMMergeCatEvent>();
    }

    private void OnDisable() {
        this.MMEventStopListening<MMMergeCatEvent>();
    }

    #endregion
}
