/*
 * Has only an empty Awake, so attaching it changes nothing at runtime.
 */
using UnityEngine;
using Welrinor;

public class DummyResetPP : MonoBehaviour 
{
	void Awake() 
	{
    }
}
