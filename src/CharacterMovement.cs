using UnityEngine;

/// <summary>
/// Walks from startPoint to stopPoint and waits there; Reset sends it back to rest for restTime
/// seconds before the next walk.
/// </summary>
public class CharacterMovement : MonoBehaviour {
    public Transform startPoint;
    public Transform stopPoint;
    public float speed;
    public float restTime;
    public CharacterState state;

    private void Start() {
        if (Singleton<TutorialManager>.Instance.isFinish(2)) {
            Travel();
        } else {
            state = CharacterState.Rest;
        }
    }

    private void Update() {
        if (state != CharacterState.Travel) return;
        transform.position = Vector3.MoveTowards(transform.position, stopPoint.position, speed * Time.deltaTime);
        if (transform.position == stopPoint.position) {
            state = CharacterState.Idle;
        }
    }

    public void Travel() {
        transform.position = startPoint.position;
        state = CharacterState.Travel;
    }

    public void Reset() {
        transform.position = startPoint.position;
        state = CharacterState.Rest;
        Invoke("Travel", restTime);
    }
}
