/*
 * Holds the player's mana and level, persists them through ObscuredPrefs, and raises ManaChanged
 * after load, after Set and after a positive Add. Add rolls surplus mana over into new levels,
 * each needing LevelMana.GetNum(level) mana, and unlocks a badge achievement when a level is
 * gained while connected.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Welrinor;

public class ManaManager : WelrinorSingleton<ManaManager> {

  private const string PP_MANA_KEY = "manaK";
  private const string PP_LEVEL_KEY = "levelK";

  /// <summary>
  /// Starting from an empty delegate lets ManaChanged be invoked with no subscribers.
  /// </summary>
  public static Action ManaChanged = delegate {};

  public int Mana;
  public int Level;
  public int MaxManaLevel;

  void Awake(){
    base.Awake ();
    Mana = ObscuredPrefs.GetInt(PP_MANA_KEY, 0);
    // Missing keys give mana 0 and level 1.
    Level = ObscuredPrefs.GetInt(PP_LEVEL_KEY, 1);
    MaxManaLevel = LevelMana.GetNum (Level);
    ManaChanged ();
  }

  public void Set(int mana, int level) {
    Mana = mana;
    // Level is clamped to at least 1.
    Level = Math.Max(1, level);
    MaxManaLevel = LevelMana.GetNum (Level);
    SaveLocal ();
    ManaChanged ();
  }

  public void Add(int value){
    // Zero or negative amounts are ignored; FameIncreased plays only when no level was gained,
    // since each level-up plays LevelUp instead.
    if (value > 0) {
      Mana += value;
      if (!IncrementLevels ())
        AudioManager.Instance.FameIncreased ();
      SaveLocal ();
      if (ManaChanged != null)
        ManaChanged ();
    }
  }


  #region private methods

  private bool IncrementLevels(){
    int oldLevel = Level;
    IncrementLevelInternal ();

    if (Level > oldLevel) {
      if (LoginManager.Instance.IsConnected) {
        UM_Achievement achievement = UltimateMobileSettings.Instance.GetAchievementById (AppData.Instance.GetMyBadgeText ());
        if (achievement != null && SA_Singleton<UM_GameServiceManager>.instance.GetAchievementProgress (achievement) != 100) {
          SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement (achievement);
        }
      }
      return true;
    } else {
      return false;
    }
  }

  private void IncrementLevelInternal()
  {
    // Example: Mana 130 with a threshold of 100 leaves Mana 30 at the next level; the recursion
    // repeats while the remainder covers the new threshold, so one Add can gain several levels.
    if (Mana >= MaxManaLevel) {
      Mana -= MaxManaLevel;
      Level++;
      AudioManager.Instance.LevelUp ();
      MaxManaLevel = LevelMana.GetNum(Level);
      IncrementLevelInternal ();
    }
  }

  private void SaveLocal()
  {
    ObscuredPrefs.SetInt (PP_MANA_KEY, Mana);
    ObscuredPrefs.SetInt (PP_LEVEL_KEY, Level);
  }

  #endregion
}
