/*
 * Lets the player drag a cat and decides on release what happens to it, with one instance on each
 * cat object. A press records where and when it started and announces the move. A drag follows the
 * pointer once it leaves a 0.25-unit dead zone; eggs can't be dragged. A release is settled in
 * this order: pointer over UI, short tap, drop near the recycle bin, then the nearest spot. Each
 * outcome is sent as events (assign, swap, merge) that other systems carry out, and each settled
 * release ends with a finish-move event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveSystem : MonoBehaviour {
    public LayerMask railMask;
    public Recycle recycle;
    /// <summary>
    /// When false, press, drag and release are all ignored.
    /// </summary>
    public bool canMove = true;

    private List<RaycastResult> results = new List<RaycastResult>();
    private bool isMoving;
    /// <summary>
    /// The Cat on this same object.
    /// </summary>
    private Cat movingCat;
    private SpriteRenderer _spriteRender;
    private SmoothMove smoothMove;

    /// <summary>
    /// The press point and time let release tell a tap from a drag.
    /// </summary>
    private Vector3 touchPosition;
    private float touchTime;

    public delegate void FinishMove(Cat catLevel);
    public FinishMove OnFinishMove;

    private void Start() {
        movingCat = GetComponent<Cat>();
        _spriteRender = GetComponent<SpriteRenderer>();
        smoothMove = GetComponent<SmoothMove>();
        // Looked up once here; OnMouseUp searches again if it is still null.
        recycle = FindObjectOfType<Recycle>();
    }

    private void OnMouseDown() {
        if (!canMove) return;
        // A press over UI leaves the previous press point and time in place.
        if (IsPointerOverUIObject()) {
            return;
        }
        touchPosition = CameraCache.Main.ScreenToWorldPoint(Input.mousePosition);
        touchTime = Time.time;

        // This second check runs after the press point and time are recorded, so they are kept
        // even though no move is announced.
        if (EventSystem.current.IsPointerOverGameObject())
            return;

        isMoving = true;

        MMEventManager.TriggerEvent(new MMMoveCatEvent(movingCat));
    }

    private void OnMouseDrag() {
        if (!canMove) return;
        // Eggs can't be dragged, but their release is still handled and sends them back to their
        // spot.
        if (movingCat.isEgg) {
            return;
        }

        if (IsPointerOverUIObject()) {
            return;
        }

        var v3MousePosition = CameraCache.Main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 v2MousePosition2D = new Vector2(v3MousePosition.x, v3MousePosition.y);

        // The Vector3 press point is compared as a Vector2, so depth is ignored; small jitter does
        // not move the cat.
        if (Vector2.Distance(v2MousePosition2D, touchPosition) < 0.25f)
            return;

        Vector3 v3TagertPos = CameraCache.Main.ScreenToWorldPoint(Input.mousePosition);
        // Building from a Vector2 sets z to 0.
        transform.position = new Vector2(v3TagertPos.x, v3TagertPos.y);
    }

    private void OnMouseUp() {
        if (!canMove) return;
        if (movingCat == null) return;
        if (recycle == null) {
            recycle = FindObjectOfType<Recycle>();
        }

        // Releasing over UI only allows recycling or a return home; for example, a cat within 1.5
        // units of the bin is recycled.
        if (IsPointerOverUIObject()) {
            if (Vector2.Distance(movingCat.transform.position, recycle.transform.position) < 1.5f) {
                Spot spot = SpotManager.Instance.FindSpotByCat(movingCat);
                spot.ClearSpot();
                recycle.DestroyCat(movingCat);
                MMEventManager.TriggerEvent(new MMFinishMoveCatEvent());
            } else {
                MMEventManager.TriggerEvent(new MMAssignCatToSpotEvent(movingCat, SpotManager.Instance.FindSpotByCat(movingCat)));
                MMEventManager.TriggerEvent(new MMFinishMoveCatEvent());
            }

            return;
        }
        var v3MousePosition = CameraCache.Main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 v2MousePosition2D = new Vector2(v3MousePosition.x, v3MousePosition.y);
        var touchTime = Time.time;

        // A tap stays within 0.25 units and 0.25 seconds; a press at 3.0 s released at 3.2 s in
        // place returns the cat home and, once tutorial step 2 is done, opens its info popup for
        // hatched cats.
        if (Vector2.Distance(v2MousePosition2D, touchPosition) < 0.25f && Mathf.Abs(touchTime - this.touchTime) <= 0.25f) {
            MMEventManager.TriggerEvent(new MMAssignCatToSpotEvent(movingCat, SpotManager.Instance.FindSpotByCat(movingCat)));
            MMEventManager.TriggerEvent(new MMFinishMoveCatEvent());
            if (!movingCat.isEgg && TutorialManager.Instance.isFinish(2))
                MainGameUI.Instance.ShowInfoPopup(movingCat.GetData());

            return;
        }
        // Distance is measured from the cat, which has followed the drag, not from the pointer.
        if (Vector2.Distance(movingCat.transform.position, recycle.transform.position) < 1.5f) {
            Spot spot = SpotManager.Instance.FindSpotByCat(movingCat);
            spot.ClearSpot();
            recycle.DestroyCat(movingCat);
            MMEventManager.TriggerEvent(new MMFinishMoveCatEvent());
            return;
        }

        Spot nearestSpot = SpotManager.Instance.FindNearestSpot(movingCat);
        // With no spot, or an inactive one, the cat goes back to its own spot.
        if (nearestSpot == null || (nearestSpot != null && !nearestSpot.gameObject.activeSelf)) {
            MMEventManager.TriggerEvent(new MMAssignCatToSpotEvent(movingCat, SpotManager.Instance.FindSpotByCat(movingCat)));
            MMEventManager.TriggerEvent(new MMFinishMoveCatEvent());
            return;
        }

        if (nearestSpot.isEmpty()) {
            // An egg can't be placed on a fishing spot; it returns home instead.
            if(nearestSpot.isFishingSpot && movingCat.isEgg) {
                MMEventManager.TriggerEvent(new MMAssignCatToSpotEvent(movingCat, SpotManager.Instance.FindSpotByCat(movingCat)));
            } else {
                MMEventManager.TriggerEvent(new MMAssignCatToSpotEvent(movingCat, nearestSpot));
            }
        } else {
            Cat OtherCat = nearestSpot.cat;
            // Any drop involving an egg sends the moving cat back home.
            if (movingCat.isEgg || OtherCat.isEgg) {
                MMEventManager.TriggerEvent(new MMAssignCatToSpotEvent(movingCat, SpotManager.Instance.FindSpotByCat(movingCat)));
            } else if (movingCat == OtherCat) {
                MMEventManager.TriggerEvent(new MMAssignCatToSpotEvent(movingCat, SpotManager.Instance.FindSpotByCat(movingCat)));
            } else if ((OtherCat.GetLevel() != movingCat.GetLevel() && movingCat.GetLevel() > 0) || (OtherCat.GetLevel() == 30 && movingCat.GetLevel() == 30)) {
                MMEventManager.TriggerEvent(new MMSwapCatEvent(movingCat, OtherCat));
            } else {
                // The moving cat is passed first, so it is the one hidden, and the cat on the spot
                // is upgraded.
                MMEventManager.TriggerEvent(new MMMergeCatEvent(movingCat, OtherCat));
            }
        }
        MMEventManager.TriggerEvent(new MMFinishMoveCatEvent());
        isMoving = false;
    }

    private bool IsPointerOverUIObject() {
        // Raycasts every UI raycaster at the mouse position; the results list is reused, so it is
        // cleared first.
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        results.Clear();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }
}
