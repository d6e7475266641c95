/*
 * Keeps the opening animation across scene loads; PlayEnding jumps straight to its End state and
 * RemoveOpening destroys the object.
 */
using UnityEngine;

public class Opening : MonoBehaviour
{
    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
        DontDestroyOnLoad(this);
    }

    public void PlayEnding()
    {
        animator.CrossFade("End", 0f);
    }

    public void RemoveOpening()
    {
        Destroy(gameObject);
    }
}
