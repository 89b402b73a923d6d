/*
 * Plays one clip on the attached AudioSource, respecting the user's sound setting.
 */
using UnityEngine;

using Welrinor;

[RequireComponent(typeof(AudioSource))]
public class FxAudio : MonoBehaviour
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
		// Cuts off earlier sound even when the new clip stays silent.
		source.Stop();

		if (WelrinorSetting.HasInstance && WelrinorSetting.Instance.userSetting.soundOn && clip != null)
		{
			source.PlayOneShot(clip);
		}
	}
}
