/*
 * Forwards clicks of the Button on the same object to the listeners of this component's
 * buttonEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class ButtonClick : MonoBehaviour
{
    bool isAnimate;
    private Animator animator;

    public UnityEvent buttonEvent;
    
    void Start ()
    {
        animator = GetComponent<Animator>();
        GetComponent<Button>().onClick.AddListener(Action);
    }

    private void Action()
    {
        buttonEvent.Invoke();
    }
}
