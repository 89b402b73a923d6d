/*
 * Loops one background clip on the object's AudioSource while the user's sound setting is on, and
 * Stop ends it.
 */
using UnityEngine;
using Welrinor;

/// <summary>
/// Like GameBgAudio, but the clip loops until Stop.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class LoopBgAudio : MonoBehaviour
{
	private AudioSource source;

	void Awake()
	{
		source = GetComponent<AudioSource>();
	}

	public void Play(AudioClip clip)
	{
		// Stopping first means that a null clip or sound turned off still silences the clip
		// already playing.
		Stop();
		if (WelrinorSetting.HasInstance && WelrinorSetting.Instance.userSetting.soundOn && clip != null)
		{
			source.clip = clip;
			source.loop = true;
			source.Play();
		}
	}

	public void Stop()
	{
		source.Stop();
	}
}
