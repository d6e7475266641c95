/*
 * Splits one looping Spine animation at pivot times its duration: idle replays the first part, and
 * a catch plays from there to the end, where Complete resets it to idle. RefreshAnimationData must
 * run before Update or the play methods, since it sets trackEntry and duration.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class SpinePlayInFrame : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;
	private TrackEntry trackEntry;
	private float duration;
	private float countdown;
	private bool isCatching;
    private float pivot = 0.5f;

    void Update()
    {
		if (isCatching)
		{
			return;
		}

        // With a duration of 2 and a pivot of 0.5, idle rewinds at 1 second.
        if (trackEntry.TrackTime >= (duration * pivot))
        {
            trackEntry.TrackTime = 0;
        }
    }

	public void PlayIdleFishing()
	{
		isCatching = false;
		trackEntry.TrackTime = 0;
	}

	public void PlayCatchFish()
	{
		isCatching = true;
		trackEntry.TrackTime = (duration * pivot);
		trackEntry.Complete -= HandleFinish;
		trackEntry.Complete += HandleFinish;
	}

	public void RefreshAnimationData()
	{
		trackEntry = skeletonAnimation.AnimationState.SetAnimation(0, "animation", true);
		duration = trackEntry.Animation.Duration;
	}

	private void HandleFinish(TrackEntry trackEntry)
	{
		trackEntry.TrackTime = 0;
		isCatching = false;
	}

    public void SetPivotTime( float config)
	{
        pivot = config;
	}
}
