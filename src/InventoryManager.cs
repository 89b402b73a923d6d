/*
 * Singleton that keeps the ids of unlocked hosts and vehicles as enum values cast to int. Awake
 * loads both lists from ObscuredPrefs as XML, and each new unlock appends to its list, saves both
 * lists and raises InventoryChanged.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Welrinor;
using CodeStage.AntiCheat.ObscuredTypes;

public class InventoryManager : WelrinorSingleton<InventoryManager> {

	/// <summary>
	/// Starts as an empty delegate, so SaveNow can invoke it without a null check.
	/// </summary>
	public static Action InventoryChanged = () => {};


	public const string PP_KEY_HOST = "HostPurchase";
	public List<int> unlockedHost = new List<int>();

	public const string PP_KEY_VEHICLE = "VehiclePurchase";
	public List<int> unlockedVehicles = new List<int>();
	
	void Awake(){
		base.Awake();
		Read();
	}

	void Read(){
		if(ObscuredPrefs.HasKey(PP_KEY_HOST)){
			unlockedHost = WelrinorXmlSerializer.Deserialize<List<int>>(ObscuredPrefs.GetString(PP_KEY_HOST));
		}

		if(ObscuredPrefs.HasKey(PP_KEY_VEHICLE)){
			unlockedVehicles = WelrinorXmlSerializer.Deserialize<List<int>>(ObscuredPrefs.GetString(PP_KEY_VEHICLE));
		}
	}

	public void SaveNow(){
		ObscuredPrefs.SetString(PP_KEY_HOST, WelrinorXmlSerializer.Serialize(unlockedHost));
		ObscuredPrefs.SetString(PP_KEY_VEHICLE, WelrinorXmlSerializer.Serialize(unlockedVehicles));
		InventoryChanged.Invoke();
	}

	public void UnlockHost(Host toUnlock){
		// A host already in the list is ignored, so no duplicate is stored and nothing is saved or
		// raised.
		if(unlockedHost.Contains((int)toUnlock) == false){
			unlockedHost.Add((int)toUnlock);
			SaveNow();
		}
	}

	public void UnlockVehicle(Vehicle toUnlock){
		if(unlockedVehicles.Contains((int)toUnlock) == false){
			unlockedVehicles.Add((int)toUnlock);
			SaveNow();
		}
	}
}
