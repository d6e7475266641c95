/*
 * Shows a brightness camera filter while a cat is being moved. The filter turns off again when the
 * cat is assigned to a spot, merged, or its move finishes. Each of the four events has its own
 * handler, and the subscriptions exist only while the component is enabled.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour, MMEventListener<MMMoveCatEvent>, MMEventListener<MMAssignCatToSpotEvent>, MMEventListener<MMMergeCatEvent>, MMEventListener<MMFinishMoveCatEvent>
{
    public CameraFilterPack_Colors_Brightness cameraEffect;

    public void OnMMEvent(MMMoveCatEvent eventType) {
        cameraEffect.enabled = true;
    }

    public void OnMMEvent(MMAssignCatToSpotEvent eventType) {
        cameraEffect.enabled = false;
    }

    public void OnMMEvent(MMMergeCatEvent eventType) {
        cameraEffect.enabled = false;
    }

    public void OnMMEvent(MMFinishMoveCatEvent eventType) {
        cameraEffect.enabled = false;
    }

    /// <summary>
    /// OnDisable must remove these same four subscriptions, or a disabled component would keep
    /// getting the events.
    /// </summary>
    void OnEnable() {
        this.MMEventStartListening<MMFinishMoveCatEvent>();
        this.MMEventStartListening<MMMergeCatEvent>();
        this.MMEventStartListening<MMMoveCatEvent>();
        this.MMEventStartListening<MMAssignCatToSpotEvent>();
    }

    void OnDisable() {
        this.MMEventStopListening<MMFinishMoveCatEvent>();
        this.MMEventStopListening<MMMergeCatEvent>();
        this.MMEventStopListening<MMMoveCatEvent>();
        this.MMEventStopListening<MMAssignCatToSpotEvent>();
    }
}
