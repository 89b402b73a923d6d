/*
 * Plays a clip on the attached AudioSource after stopping the previous one; nothing new plays
 * unless the settings exist and sound is on.
 */
using UnityEngine;

using Welrinor;

[RequireComponent(typeof(AudioSource))]
public class GameAudio : MonoBehaviour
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
		source.Stop();

		if (WelrinorSetting.HasInstance && WelrinorSetting.Instance.userSetting.soundOn && clip != null)
		{
			source.PlayOneShot(clip);
		}
	}
}
