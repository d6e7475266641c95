/*
 * Carries out spot assignments and swaps announced as events. An assignment frees the cat's
 * current spot, registers the cat with the target, tweens it there in 0.1 seconds, drops an effect
 * half a unit below the spot and parents the cat to the spot. A swap is handled as two
 * assignments.
 */
using UnityEngine;
using DG.Tweening;

public class MoveToSpotSystem : MonoBehaviour, MMEventListener<MMAssignCatToSpotEvent>, MMEventListener<MMSwapCatEvent> {
    public void OnMMEvent(MMAssignCatToSpotEvent eventType) {
        Spot spot1 = SpotManager.Instance.FindSpotByCat(eventType.cat);
        // A cat with no spot yet, such as a new egg, gives no spot and skips the clear.
        if (spot1) {
            spot1.ClearSpot();
        }
        eventType.spot.AddCat(eventType.cat);

        if (!eventType.spot.isFishingSpot) {
            eventType.cat.transform.DOMove(eventType.spot.transform.position, 0.1f).
            OnComplete(() => {
                // Parenting below runs before this tween finishes, so the offset is local to the
                // spot: (0, -0.2) for normal spots and (0.2, 0.3) for fishing spots.
                eventType.cat.transform.localPosition = new Vector3(0f, -0.2f);
            });
        } else {
            eventType.cat.transform.DOMove(eventType.spot.transform.position, 0.1f).
           OnComplete(() => {
               eventType.cat.transform.localPosition = new Vector3(0.2f, 0.3f);
           });
        }

        GameObject dropCatEffect = PoolingSystem.Instance.CreateNewObjectInPool(PoolID.DropCat);
        dropCatEffect.transform.position = eventType.spot.transform.position - new Vector3(0, 0.5f, 0);

        // Parented right away, while the tween still runs in world space.
        eventType.cat.transform.SetParent(eventType.spot.transform);
    }

    /// <summary>
    /// Each pet goes to the other's spot.
    /// </summary>
    public void OnMMEvent(MMSwapCatEvent eventType) {
        // Both spots are found before any change, because the first assignment clears the first
        // cat's spot.
        Spot spot1 = SpotManager.Instance.FindSpotByCat(eventType.cat1);
        Spot spot2 = SpotManager.Instance.FindSpotByCat(eventType.cat2);
        // The target spot is emptied so the first cat can be added to it.
        spot2.ClearSpot();
        MMEventManager.TriggerEvent(new MMAssignCatToSpotEvent(eventType.cat1, spot2));
        MMEventManager.TriggerEvent(new MMAssignCatToSpotEvent(eventType.cat2, spot1));
    }

    private void OnEnable() {
        this.MMEventStartListening<MMAssignCatToSpotEvent>();
        this.MMEventStartListening<MMSwapCatEvent>();
    }

    private void OnDisable() {
        this.MMEventStopListening<MMAssignCatToSpotEvent>();
        this.MMEventStopListening<MMSwapCatEvent>();
    }
}
