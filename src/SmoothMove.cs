/*
 * Empty component; adding it to an object changes no behaviour.
 */
using UnityEngine;

public class SmoothMove : MonoBehaviour {
}
