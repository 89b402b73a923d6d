/*
 * Animates a progress bar, a mana text and a level text toward ManaManager's values whenever
 * ManaChanged fires, and subscribes only while enabled. currentManaValue and currentLevel hold
 * what is displayed. A level gain fills the bar to the old level's cap, plays the level-up effect,
 * restarts from zero and repeats until the display catches up.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;


public class ManaUI : MonoBehaviour {
  const float SCORE_ANIM_TIME = 1;
  public Image progressBar;
  public Text progressValue;
  public Text levelValue;
  public Animator manaAnim;
  public PrefabSpawner starUISpawner;

  private long currentManaValue;
  private long currentLevel;

  void OnEnable () {
    currentManaValue = ManaManager.Instance.Mana;
    currentLevel = ManaManager.Instance.Level;
    ManaManager.ManaChanged += HandleManaChanged;
    // The values were just copied, so this call takes the else branch and shows the current state.
    HandleManaChanged();
  }

  void OnDisable () {
    ManaManager.ManaChanged -= HandleManaChanged;
  }

  void HandleManaChanged()
  {
    long levelDifference = ManaManager.Instance.Level - currentLevel;
    // Each pass divides the time by the levels still behind: going from level 3 to 5, the fills
    // take 0.5 s and then 1 s, and the final tween takes 1 s.
    if (levelDifference > 0) {
      //level up, animate progress
      long maxLevelMana =  LevelMana.GetNum (currentLevel);
      LeanTween.value (progressValue.gameObject, (float val) => {
        progressValue.text = WelrinorStringLib.getNumberString((long)val, true);
        progressBar.fillAmount = val / maxLevelMana;
      }, currentManaValue, maxLevelMana, (SCORE_ANIM_TIME / levelDifference)).setEase (LeanTweenType.linear).setOnComplete (() => {
        LevelHasChanged ();
        levelValue.text = WelrinorStringLib.getNumberString(++currentLevel, true);
        currentManaValue = 0;
        HandleManaChanged ();
      });
    } else {
      LeanTween.value (progressValue.gameObject, (float val) => {
        progressValue.text = WelrinorStringLib.getNumberString((long)val, true);
        progressBar.fillAmount = val / ManaManager.Instance.MaxManaLevel;
      }, currentManaValue, ManaManager.Instance.Mana, SCORE_ANIM_TIME).setEase (LeanTweenType.linear);

      levelValue.text = WelrinorStringLib.getNumberString (ManaManager.Instance.Level, true);
      currentLevel = ManaManager.Instance.Level;
      currentManaValue = ManaManager.Instance.Mana;
    }
  }

  void LevelHasChanged()
  {
    manaAnim.SetTrigger("LevelUp");
    starUISpawner.Spawn ();
  }
}
