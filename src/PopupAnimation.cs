/*
 * Plays an Animator state whenever the popup is enabled and another when AnimationDisable is
 * called.
 */
using UnityEngine;

public class PopupAnimation : MonoBehaviour
{
    public string EnableAnimation;
    public string DisableAniamtion;

    Animator _animator;
    private void OnEnable() 
    {
        if(_animator == null)
        {
            _animator = GetComponent<Animator>();
        }
        // Cross-fades with zero duration, so it jumps straight to the state; layer -1 selects the
        // first layer that has it.
        _animator.CrossFade(EnableAnimation,0,-1);
    }

    public void AnimationDisable()
    {
        _animator.CrossFade(DisableAniamtion,0,-1);
    }

    /// <summary>
    /// Hides the whole popup GameObject.
    /// </summary>
    private void DisableObject()
    {
        gameObject.SetActive(false);
    }
}
