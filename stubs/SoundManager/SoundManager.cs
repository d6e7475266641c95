// Stand-in for Sound Manager Pro's static SoundManager. There is no audio device: it keeps the
// mute and volume state and the music and sound effect played last, for the screen print.
using UnityEngine;

public static class SoundManager
{
    private static bool sfxMuted;
    private static bool musicMuted;
    private static float musicVolume = 1;
    private static float sfxVolume = 1;
    private static string music;
    private static string lastSFX;

    public static void PlaySFX(string clipName) { lastSFX = clipName; }

    public static void PlayImmediately(AudioClip song, bool loop) { music = song == null ? null : song.name; }

    public static void MuteSFX(bool mute) { sfxMuted = mute; }

    public static void MuteMusic(bool mute) { musicMuted = mute; }

    public static void SetVolumeMusic(float volume) { musicVolume = volume; }

    public static void SetVolumeSFX(float volume) { sfxVolume = volume; }

    internal static string Describe()
    {
        return "music " + (music ?? "-") + (musicMuted ? " (muted)" : "") + " at " + musicVolume
            + ", sound " + (lastSFX ?? "-") + (sfxMuted ? " (muted)" : "") + " at " + sfxVolume;
    }

    internal static void Reset()
    {
        sfxMuted = musicMuted = false;
        musicVolume = sfxVolume = 1;
        music = lastSFX = null;
    }
}
