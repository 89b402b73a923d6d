/*
 * Runs a store screen that shows one host prefab at a time, lets the player cycle through them,
 * and either buys a locked host with diamonds or selects an owned one as the current host. Every
 * change goes through SelectedItemChanged, which refreshes the prefab, price, description and
 * buttons and restarts the idle timer that Update uses to show a help hint once.
 */
using UnityEngine;
using UnityEngine.UI;

public class HostStoreManager : MonoBehaviour {

	public HostPrefab[] items;

	int index;
	public Text price;
	public WelrinorButtonAnimated buyButton;
	public WelrinorButtonAnimated selectButton;
	public GameObject selectedGameObj;
	public Text description;

	float screenTime; bool isShowing;
	float maxTime = 10;

	void Start(){
		// Random.Range with int arguments excludes the upper bound, so the starting index is
		// anywhere from 0 to items.Length - 1.
		index = Random.Range(0,items.Length);
		SelectedItemChanged();
	}

	public void Next(){
		index = (index+1)%items.Length;
		SelectedItemChanged();
	}

	public void Prev(){
		// Adding items.Length keeps the value non-negative before the modulo: with index 0 and
		// four items, (0 - 1 + 4) % 4 gives 3.
		index = (index-1+items.Length)%items.Length;
		SelectedItemChanged();
	}

	void SelectedItemChanged(){
		screenTime = Time.time; isShowing = false;

		foreach(HostPrefab prefab in items)
			prefab.gameObject.SetActive(false);

		items[index].gameObject.SetActive(true);
		items[index].hostAnimator.SetTrigger("Hello");

		price.text = Welrinor.WelrinorStringLib.getNumberString(GetDiamondPrice(),true);
		description.text = GetDescription();

		bool isUnlocked = InventoryManager.Instance.unlockedHost.Contains((int)items[index].host);
		bool isSelected = items[index].host == AppData.Instance.MyHost;

		// Only one of these shows: the selected badge for the current host, the select button for
		// an owned host, or the buy button for a locked one.
		selectedGameObj.SetActive(isSelected);
		selectButton.gameObject.SetActive(!isSelected && isUnlocked);
		buyButton.gameObject.SetActive(!isSelected && !isUnlocked);
	}

	void Update(){
		if(Time.time - screenTime > maxTime && !isShowing)
		{
			isShowing = true;
			if(buyButton.isActiveAndEnabled)
				buyButton.ShowHelp(true);
			if(selectButton.isActiveAndEnabled)
				selectButton.ShowHelp(true);
		}
	}

	public void Buy(){
		BuyFromDiamond(GetDiamondPrice());
	}

	public void Select(){
		AppData.Instance.SetMyHost(items[index].host);
		SelectedItemChanged();
	}

	int GetDiamondPrice(){
		switch(items[index].host){
		case Host.DEEPIKA: return 10;
		case Host.KAREENA: return 10;
		case Host.KATRINA: return 25;
		case Host.SUNNY: return 25;
		default: WelrinorLog.Error("Invalid host in Get price: " + items[index].host);return 0;
		}
	}

	string GetDescription(){
		switch(items[index].host){
		case Host.DEEPIKA: return "Break free with adorable Deepu !!!";
		case Host.KAREENA: return "Beboo will take your heart away !!!";
		case Host.KATRINA: return "Super sexy Kittie will rock your world !!!";
		case Host.SUNNY: return "Pink lips, pink lips, dare you get my pink lips !!!";
		default: WelrinorLog.Error("Invalid host in GetDescription: " + items[index].host);return string.Empty;
		}
	}

	void BuyFromDiamond(int diamondPrice){
		// On a successful diamond charge, the host is unlocked and made current; otherwise a
		// dialog asks for more diamonds.
		if(DiamondManager.Instance.Subtract(diamondPrice) == true)
		{
			InventoryManager.Instance.UnlockHost(items[index].host);
			Select();
			SelectedItemChanged();
		}
		else
		{
			BuyDialog.Instance.AddDiamondDialog(true, "Need more Diamonds");
		}
	}
}
