using UnityEngine;

/// <summary>
/// Holds a GiftUI reference for inspector testing; no behaviour.
/// </summary>
public class DummyGiftTest : MonoBehaviour
{

    public GiftUI giftUI;

	// Use this for initialization
	void Start () 
    {
	}


}
