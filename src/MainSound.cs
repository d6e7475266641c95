/*
 * Applies the saved sound and music mute settings to SoundManager at start, then runs a looping
 * ambience coroutine and switches the ambience when the camera slides between areas. It listens
 * for SlideCameraEvent only while enabled: entering the Yard restarts the loop at full volume, and
 * entering the Room stops it, plays roomSound and lowers both volumes to 0.7.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MainSound : MonoBehaviour,MMEventListener<SlideCameraEvent>
{
	public AudioClip mountainSound;
	public AudioClip natureSound;
	public AudioClip roomSound;

	public int natureSoundLoopTimes;

	public float delayTimes;

	public AudioSource audioSource;

	void Start()
	{
		if (SaveData.isSoundMute())
		{
			SoundManager.MuteSFX(true);
		}
		else
		{
			SoundManager.MuteSFX(false);
		}

		if (SaveData.isMusicMute())
		{
			SoundManager.MuteMusic(true);
		}
		else
		{
			SoundManager.MuteMusic(false);
		}
		StartCoroutine("PlaySound");
	}
	/// <summary>
	/// One cycle plays mountainSound, waits 92 seconds, then plays natureSound natureSoundLoopTimes
	/// times, 30 seconds apart; with 3 repeats a cycle lasts 182 seconds.
	/// </summary>
	private IEnumerator PlaySound()
	{
		SoundManager.PlayImmediately(mountainSound, false);

		while(true)
		{
			SoundManager.PlayImmediately(mountainSound, false);
			yield return new WaitForSeconds(90);
			yield return new WaitForSeconds(2);
			for (int i = 0; i < natureSoundLoopTimes; i++)
			{
				SoundManager.PlayImmediately(natureSound, false);
				yield return new WaitForSeconds(30);
			}

		}
		
	}

	public void OnMMEvent(SlideCameraEvent eventType)
	{
		if(eventType.area== GameArea.Yard)
		{
			StartCoroutine("PlaySound");
			SoundManager.SetVolumeMusic(1);
			SoundManager.SetVolumeSFX(1);
		}
		else if (eventType.area ==GameArea.Room )
		{
			StopCoroutine("PlaySound");
			SoundManager.PlayImmediately(roomSound, true);
			SoundManager.SetVolumeMusic(0.7f);
			SoundManager.SetVolumeSFX(0.7f);
		}
	}

	void OnEnable()
	{
		EventRegister.MMEventStartListening<SlideCameraEvent>(this);
	}

	void OnDisable()
	{
		EventRegister.MMEventStopListening<SlideCameraEvent>(this);
	}
}
