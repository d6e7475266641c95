/*
 * Tweens the main camera's x to the room or yard transform over one second and raises
 * SlideCameraEvent at once, which MainSound uses to switch the ambience.
 */
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;

public class SlideCamera : MonoBehaviour
{
    public Transform room;
    public Transform yard;

    public void GotoRoom()
    {
        CameraCache.Main.transform.DOMoveX(room.transform.position.x, 1);
        MMEventManager.TriggerEvent(new SlideCameraEvent(GameArea.Room));
    }
    public void GotoYard()
    {
        CameraCache.Main.transform.DOMoveX(yard.transform.position.x, 1);
        MMEventManager.TriggerEvent(new SlideCameraEvent(GameArea.Yard));
    }
}
