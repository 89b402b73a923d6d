/*
 * Start sets gold to 10 and diamonds to 1. AddGold and AddDiamond push 200 gold or 10 diamonds
 * through the heading coin UI's default add.
 */
using UnityEngine;
using Welrinor;


public class dummyglobalcoinsuiTest : MonoBehaviour {

	void AddGold(){
		HeadingCanvas.Instance.globalCoinsUI.AddCoinsDefault (Currency.GOLD, 200, 0, 0,false);
	}

	void AddDiamond(){
		HeadingCanvas.Instance.globalCoinsUI.AddCoinsDefault (Currency.DIAMOND, 10, 2, 0,false);
	}

	void Start(){
		GoldManager.Instance.Set (10);
		DiamondManager.Instance.Set (1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
