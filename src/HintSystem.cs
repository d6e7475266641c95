/*
 * Shows a looping hint that glides from an idle, hatched cat to a free fishing spot, to prompt the
 * player's next move. Update counts the cooldown down while hints are allowed, and each time it
 * runs out it picks a cat and a spot and restarts the tween. Assigning a cat to a spot or merging
 * cats hides the hint and turns hints off, and so does sliding the camera to the room area.
 * Sliding to any other area turns hints back on with a fresh 10-second wait.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class HintSystem : MonoBehaviour, MMEventListener<MMAssignCatToSpotEvent>, MMEventListener<MMMergeCatEvent>, MMEventListener<SlideCameraEvent>
{
    /// <summary>
    /// The first wait comes from the inspector value; after that, every reset sets it to 10
    /// seconds.
    /// </summary>
    public float timeCooldown;
    public GameObject hintObject;

    /// <summary>
    /// Cleared by SkillHint; only a camera slide to a non-room area sets it back to true.
    /// </summary>
    private bool canHint = true;

    private void Update()
    {
        if (!canHint) return;
        timeCooldown -= Time.deltaTime;

        if (timeCooldown <= 0)
        {
            timeCooldown = 10f;

            var catTransform = GetRandomCat();
            var spotTransform = GetEmptyFishingSpot();

            // When no cat or no spot qualifies, nothing is shown, but the cooldown has already
            // been reset, so the next try comes 10 seconds later.
            if (catTransform != null && spotTransform != null)
            {
                hintObject.SetActive(true);
                hintObject.transform.position = catTransform.transform.position;

                // SetLoops(-1) repeats forever, so the last hint's tween is killed first. SkillHint
                // kills the tween, completing it, before hiding the object.
                hintObject.transform.DOKill();
                hintObject.transform.DOMove(spotTransform.transform.position, 1f).SetLoops(-1);
            }
        }
    }

    private Cat GetRandomCat()
    {
        List<Cat> cats = new List<Cat>(FindObjectsOfType<Cat>());
        if (cats.Count > 0)
        {
            // Returns the first cat in the found list that is neither fishing nor an egg, or null
            // when none qualifies.
            return cats.Find(x => !x.isFishing && !x.isEgg);
        }

        return null;
    }

    private Spot GetEmptyFishingSpot()
    {
        List<Spot> spots = SpotManager.Instance.fishingSpots;

        // The spot must be empty and its object active; the first match in list order wins.
        var spot = spots.Find(x => x.isEmpty() && x.gameObject.activeSelf);

        return spot;
    }

    private void SkillHint()
    {
        timeCooldown = 10f;
        hintObject.transform.DOKill(true);
        hintObject.SetActive(false);
        // Update returns early from now on, so no new hint appears until a qualifying camera
        // slide.
        canHint = false;
    }

    #region ListenEvent

    public void OnMMEvent(MMAssignCatToSpotEvent eventType)
    {
        SkillHint();
    }

    public void OnMMEvent(MMMergeCatEvent eventType)
    {
        SkillHint();
    }

    public void OnMMEvent(SlideCameraEvent eventType)
    {
        if(eventType.area == GameArea.Room)
        {
            SkillHint();
        } 
        else
        {
            timeCooldown = 10f;
            canHint = true;
        }
    }

    #endregion

    #region startListen

    private void OnEnable()
    {
        this.MMEventStartListening<MMAssignCatToSpotEvent>();
        this.MMEventStartListening<MMMergeCatEvent>();
        this.MMEventStartListening<SlideCameraEvent>();
    }

    private void OnDisable()
    {
        this.MMEventStopListening<MMAssignCatToSpotEvent>();
        this.MMEventStopListening<MMMergeCatEvent>();
        this.MMEventStopListening<SlideCameraEvent>();
    }

    #endregion
}
