/*
 * Click switches the app theme to RED_SWEET from GREEN_LEAVES, and to GREEN_LEAVES from any other
 * theme.
 */
using UnityEngine;
using Welrinor;
using Parse;

public class dummybutton : MonoBehaviour {

	public void Click(){
		if(AppData.Instance.MyTheme == Theme.GREEN_LEAVES){
			AppData.Instance.SetMyTheme(Theme.RED_SWEET);
		}else{
			AppData.Instance.SetMyTheme(Theme.GREEN_LEAVES);
		}
	}
	
}
