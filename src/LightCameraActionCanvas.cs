/*
 * Plays a timed intro sequence and then loads the main scene. Deactivating this object triggers
 * `OnDisable`, which cancels its delays and loads the level, so both paths through `Start` end
 * there. The DEV path deactivates at once and skips the show.
 */
using Welrinor;
using System;
using UnityEngine;

public class LightCameraActionCanvas : MonoBehaviour
{
	public GameObject prefab;

	public TweenSize curtain;

	public GameObject background;

	public AudioSource source;

	public LightCameraActionCanvas()
	{
	}

	private void Awake()
	{
		this.source.enabled = false;
		this.curtain.Initialize();
	}

	private void Start()
	{
		if (AppConfig.DEV)
		{
			gameObject.SetActive(false);
			LoginManager.Instance.Connect();
			return;
		}
		LoginManager.Instance.Connect();
		this.background.gameObject.SetActive(false);
		// Each nested delay counts from this 2 s callback. Applause starts at 6.5 s, the curtain
		// at 8 s, the prefab is removed at 10 s and the object is deactivated at 11.5 s.
		LeanTween.delayedCall(gameObject, 2f, delegate()
		{
			GameObject spawnedObj = PrefabInitializer.SpawnPrefab(this.prefab, transform);
			LeanTween.delayedCall(gameObject, 4.5f, delegate()
			{
				this.Applause(true);
			});
			LeanTween.delayedCall(gameObject, 6f, delegate()
			{
				this.curtain.ShowAnimated();
				this.background.gameObject.SetActive(true);
			});
			LeanTween.delayedCall(gameObject, 8f, delegate()
			{
				UnityEngine.Object.Destroy(spawnedObj);
			});
			LeanTween.delayedCall(gameObject, 9.5f, delegate()
			{
				gameObject.SetActive(false);
			});
		});
	}

	private void OnDisable()
	{
		LeanTween.cancel(gameObject);
		Application.LoadLevel(Constants.Levels.BOLLYWOOD);
	}

	public void Applause(bool value)
	{
		// Applause stays off when the user has sound disabled, even if it is requested.
		this.source.enabled = (value && WelrinorSetting.Instance.userSetting.soundOn);
	}
}
