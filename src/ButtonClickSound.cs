/*
 * Plays the shared UI_click sound effect through SoundManager.
 */
using UnityEngine;

public class ButtonClickSound : MonoBehaviour
{
    public void PlaySound()
    {
        SoundManager.PlaySFX("UI_click");
    }
}
