/*
 * Shows one weighted-random effect object in each listed scene and keeps all the others off.
 * GetEffect draws by weightage once per scene number and caches the draw in levelEffects, so
 * revisiting a scene shows the same effect. When the user setting turns animation off, Awake
 * destroys the whole object.
 */
using UnityEngine;
using System.Collections.Generic;
using Welrinor;

public class EnvironmentEffects : WelrinorSingletonSafe<EnvironmentEffects> {

	[SerializeField]
	public Effect[] effects;
	private Dictionary<int, Effect> levelEffects = new Dictionary<int, Effect>();
	private List<int> environmentLevels = new List<int>(){Constants.Levels.BALLOON_POPPER, Constants.Levels.BEDROOM, Constants.Levels.CARD_MATCHER, Constants.Levels.QUIZ, Constants.Levels.THREE_CARD_FIND};
	
	public enum EffectName {
		NONE=0,
		RAIN,
		SNOW,
		AMBER,
		FOG,
		BAT
		
	};
	
	[System.Serializable]
	public class Effect
	{
		public EffectName name;	
		public GameObject obj;	
		public int weightage;
	};
	

	private new void Awake() {
		base.Awake();

		if(WelrinorSetting.Instance.userSetting.animationOn == false) {
			Destroy(this.gameObject);
		}
	}

	private void Start () {
		// The scene already open at startup goes through the same handling as later loads.
		OnLevelWasLoaded(Application.loadedLevel);
	}
	
	
	
	public void OnLevelWasLoaded(int level)
	{

		// Turning all effects off first leaves at most one on, and none in unlisted scenes.
		foreach(Effect e in effects)
		{
			e.obj.SetActive(false);
		}
		
		
		if (environmentLevels.Contains(level))
		{
			Effect currEffect = GetEffect(level);
			
			WelrinorLog.Info(" Showing environment: " + currEffect.name, null);
			currEffect.obj.SetActive(true);
		}
		
	}
	
	
	private Effect GetEffect(int level)
	{
		if (levelEffects.ContainsKey(level) ==false)
		{
			int wSum = 0;
			
			for (int i = 0; i < effects.Length; i++)
			{
				wSum += effects[i].weightage;
			}
			
			// Example: weights 3 and 1 give wSum 4. A rand of 0 to 2 selects the first entry, and
			// a rand of 3 selects the second.
			int rand = UnityEngine.Random.Range(0, wSum);
			
			for (int i = 0; i < effects.Length; i++)
			{
				rand -= effects[i].weightage;
				
				if (rand < 0)
				{
					levelEffects[level] = effects[i];
					break;
				}
			}
			
			// This runs when no entry drove rand below zero. For example, with all weights at 0,
			// Range(0, 0) returns 0 and nothing is chosen.
			if (levelEffects.ContainsKey(level) == false)
			{
				WelrinorLog.Error("This should never occur", null);
				levelEffects.Add(level, WelrinorRandom.pickRandom(effects));
			}
		}
		
		return levelEffects[level];
	}
}
