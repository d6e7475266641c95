/*
 * Empty marker interface; TrackingService uses it as the key type for its callbacks.
 */
using UnityEngine;

public interface ITracking {
}
