/*
 * Runs the recycle bin that a cat can be dropped on. While a cat is being moved the bin grows to
 * 1.5 times its size over half a second, and once the cat is assigned to a spot or its move
 * finishes, the growth is stopped and the scale restored. DestroyCat parents the cat under the
 * pooling system's transform, deactivates it and spawns the recycle effect at the bin's position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Recycle : MonoBehaviour, MMEventListener<MMMoveCatEvent>, MMEventListener<MMAssignCatToSpotEvent>, MMEventListener<MMFinishMoveCatEvent>
{
    private Animator _animator;
    public GameObject recycleEffect;

    // Start is called before the first frame update
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
    }

    private void OnEnable()
    {
        // Subscriptions are paired with the removals in OnDisable, so a disabled bin does not
        // react to cat moves.
        this.MMEventStartListening<MMMoveCatEvent>();
        this.MMEventStartListening<MMAssignCatToSpotEvent>();
        this.MMEventStartListening<MMFinishMoveCatEvent>();
    }

    public void DestroyCat(Cat _cat)
    {
        _cat.transform.SetParent(Singleton<PoolingSystem>.Instance.transform);
        _cat.gameObject.SetActive(false);
        GameObject go = Instantiate(recycleEffect);
        go.transform.SetXY(transform.position.x, transform.position.y);
    }

    public void OnMMEvent(MMMoveCatEvent eventType)
    {
        transform.DOScale(new Vector2(1.5f, 1.5f), 0.5f);
    }

    public void OnMMEvent(MMAssignCatToSpotEvent eventType)
    {
        // DOKill stops a grow tween that is still running, otherwise it would keep overwriting the
        // restored scale.
        transform.DOKill();
        transform.localScale = new Vector2(1f, 1f);
    }

    public void OnMMEvent(MMFinishMoveCatEvent eventType)
    {
        transform.DOKill();
        transform.localScale = new Vector2(1f, 1f);
    }

    private void OnDisable()
    {
        this.MMEventStopListening<MMMoveCatEvent>();
        this.MMEventStopListening<MMFinishMoveCatEvent>();
        this.MMEventStopListening<MMAssignCatToSpotEvent>();
    }
}
