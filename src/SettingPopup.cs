/*
 * Toggles sound effects and music on or off and keeps the two button sprites matching the saved
 * state. Each toggle reads the saved flag, applies the opposite to both SoundManager and SaveData,
 * then redraws the sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPopup : MonoBehaviour
{
    public Sprite soundOn;

    public Sprite soundOff;

    public Sprite musicOn;

    public Sprite musicOff;

    public Image soundBtn;

    public Image musicBtn;

    private void Start()
    {
        // Syncs the sprites with the saved settings when the popup first starts.
        CheckImageBtn();
    }
    public void ChangeSoundOption()
    {
        // The saved flag is the source of truth: if it says muted, sound is unmuted, and the
        // reverse.
        if(SaveData.isSoundMute())
        {
            SoundManager.MuteSFX(false);
            SaveData.MuteSound(false);
        }
        else
        {
            SoundManager.MuteSFX(true);
            SaveData.MuteSound(true);
        }
        CheckImageBtn();
    }
    public void ChangeMusicOption()
    {
        if(SaveData.isMusicMute())
        {
            SoundManager.MuteMusic(false);
            SaveData.MuteMusic(false);
        }
        else
        {
            SoundManager.MuteMusic(true);
            SaveData.MuteMusic(true);
        }
        CheckImageBtn();
    }

    /// <summary>
    /// Reads the saved flags only, so it stays correct whichever way the settings were changed.
    /// </summary>
    public void CheckImageBtn()
    {
        if(SaveData.isSoundMute())
        {
            soundBtn.sprite = soundOff;
        }
        else
        {
            soundBtn.sprite = soundOn;
        }
        if(SaveData.isMusicMute())
        {
            musicBtn.sprite = musicOff;
        }
        else
        {
            musicBtn.sprite = musicOn;
        }
    }
}
