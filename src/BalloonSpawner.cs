/*
 * Spawns balloons at random local points inside spawnTransform, inset 50 units from its left and
 * right edges. After a one-second delay, a new wave of five balloons, each 0.5 to 0.8 seconds
 * apart, starts every 1.2 to 2 seconds until StopSpawning clears the flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class BalloonSpawner : MonoBehaviour {

	const float WAVE_SIZE		=	5f;
	const float EDGE_MARGIN		=	50f;
	public GameObject balloonPrefab;
	public RectTransform	spawnTransform;

	float xMin;
	float xMax;
	float yMin;
	float yMax;

	bool spawningActive;

	public void StartSpawning ()
	{
		Vector3[] corners = new Vector3[4];

		spawnTransform.GetLocalCorners(corners);
		xMin = corners[0].x + EDGE_MARGIN;
		xMax = corners[2].x - EDGE_MARGIN;
		yMin = corners[0].y;
		yMax = corners[1].y;

		// Set before the first second's wait, so a stop within it holds.
		spawningActive = true;
		StartCoroutine(StartSpawningCoroutine());
	}

	public void StopSpawning ()
	{
		spawningActive = false;
	}

	void Spawn ()
	{
		Vector3 spawnPosition = new Vector3(UnityEngine.Random.Range (xMin, xMax), UnityEngine.Random.Range (yMin, yMax), 0f);

		GameObject go = (GameObject) UnityEngine.Object.Instantiate (balloonPrefab);
		go.transform.position = spawnPosition;
		// With false, the position set above becomes the local position under spawnTransform,
		// which matches the local-corner bounds.
		go.transform.SetParent (spawnTransform, false);
		go.GetComponent<Balloon>().Initialize ();
	}

	IEnumerator SpawnWave ()
	{
		for (int i = 0; i < WAVE_SIZE; ++i) {
			if (!spawningActive)
				yield break;

			Spawn ();
			yield return new WaitForSeconds (UnityEngine.Random.Range (0.5f, 0.8f));
		}
	}

	IEnumerator StartSpawningCoroutine ()
	{
		yield return new WaitForSeconds (1f);

		while (spawningActive) {
			// A wave can take up to 4 seconds, so waves overlap; each checks the flag before every
			// balloon.
			StartCoroutine (SpawnWave ());
			yield return new WaitForSeconds (UnityEngine.Random.Range (1.2f, 2f));
		}
	}
}
