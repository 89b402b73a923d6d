/*
 * On start, fires the optional spawner; any trigger contact with a Balloon-tagged collider that
 * has a Balloon component is reported to the game controller as a tap.
 */
using UnityEngine;

using Welrinor;

public class Bomb : MonoBehaviour
{
	public PrefabSpawner spawner;
	void Start ()
	{
		if(spawner != null)
			spawner.Spawn();
	}

	void OnTriggerEnter2D (Collider2D other) {
		if(other.tag == "Balloon")
		{
			Balloon b = other.GetComponent<Balloon>();
			if(b != null)
			{
				BalloonGameController.Instance.BalloonTapped(b);	
			}
		}
	}
}
