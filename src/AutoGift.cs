using UnityEngine;

/// <summary>
/// Holds an Animator reference only; its Start and Update do nothing.
/// </summary>
public class AutoGift : MonoBehaviour
{
    public Animator auto;

	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
}
