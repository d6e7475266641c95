/*
 * Whenever this object is enabled, its Animator switches at once to the named state, and
 * DisableObject lets an animation event or caller deactivate the object.
 */
using UnityEngine;

public class AutoPlayAnimation : MonoBehaviour
{
    public string animationName;
    private Animator _animator;

    private void OnEnable() {
        if (_animator == null) {
            _animator = GetComponent<Animator>();
        }
        _animator.CrossFade(animationName, 0f, -1);
    }

    public void DisableObject() {
        this.gameObject.SetActive(false);
    }
}
