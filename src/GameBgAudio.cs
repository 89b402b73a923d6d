/*
 * Plays a background clip on the attached AudioSource; Play calls Stop first, so the previous clip
 * is cut off.
 */
using UnityEngine;

using Welrinor;

[RequireComponent(typeof(AudioSource))]
public class GameBgAudio : MonoBehaviour
{
	private AudioSource source;


	void Awake()
	{
		source = GetComponent<AudioSource>();
	}

	public void Play(AudioClip clip)
	{
		if (source == null)
		{
			return;
		}
		Stop();

		if (WelrinorSetting.HasInstance && WelrinorSetting.Instance.userSetting.soundOn && clip != null)
		{
			source.PlayOneShot(clip);
		}
	}

	public void Stop()
	{
		// Skips calls made before Awake has cached the source.
		if (source == null)
		{
			return;
		}
		source.Stop();
	}	
}
