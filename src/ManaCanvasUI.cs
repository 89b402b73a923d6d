/*
 * Profile panel that fills its texts and spawns two objective rows each time it is enabled, then
 * destroys those rows when disabled so re-enabling does not stack duplicates. Awake registers the
 * instance on HeadingCanvas. The values come from ParseManager's user, ScoreManager, AppData and
 * ManaManager's level.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class ManaCanvasUI : CanvasUISingletonSafe<ManaCanvasUI> {
  public Transform gridParent;
  public ObjectiveItem itemPrefab;
  public Text nameText;
  public Text badge;
  public Text rank;
  public Text level;

  public Sprite rankSprite;

  void Awake () {
    base.Awake ();
    HeadingCanvas.Instance.manaCanvasUI = this;
  }

  void OnEnable () {
    Refresh ();
  }

  void OnDisable () {
    Clean ();
  }

  void Refresh () {
    // Without a signed-in user the panel shows Guest and rank 0.
    string name = "Guest";
    int rankValue = 0;

    if (ParseManager.Instance.HasUser) {
      name = ParseManager.Instance.User.Name;
      if (ParseManager.Instance.User.UserFromCloudData != null) {
        rankValue = ParseManager.Instance.User.UserFromCloudData.Rank;
        // A stored rank of 0 falls back to ScoreManager's rank; if the user has no cloud data, the
        // rank stays 0 with no fallback.
        if (rankValue == 0)
          rankValue = ScoreManager.Instance.GetRank ();
      }
        
    }
    nameText.text = name;
    rank.text = "Rank: " + rankValue;
    badge.text = AppData.Instance.GetMyBadgeText ();
    level.text = "Fame: " + WelrinorStringLib.getNumberString (ManaManager.Instance.Level, true);

    //fetch next objective
    Objective objective = AppData.Instance.GetNextBadgeObjective ();
    SpawnObjective (AppData.Instance.GetHeroSprite (Celebrity.NONE, AppData.HeroSpriteType.CLAN_ICON), objective.Message, "Reach Level " + objective.Level);
    SpawnObjective (rankSprite, "Rank: " + WelrinorStringLib.getNumberString (rankValue, true), "Become " + AppData.Instance.GetHeroName (Celebrity.NONE, true) + " biggest fan");
  }

  ObjectiveItem SpawnObjective (Sprite sp, string message, string required) {
    var cloned = (ObjectiveItem)Instantiate (itemPrefab);
    // Passing false keeps the prefab's local layout under the grid parent instead of its world
    // position.
    cloned.gameObject.transform.SetParent (gridParent, false);
    cloned.Initialize (sp, message, required);
    return cloned;
  }

  void Clean () {
    if (gridParent != null) {
      // Inactive rows are included so every spawned row is removed.
      ObjectiveItem[] objectiveItems = gridParent.GetComponentsInChildren<ObjectiveItem> (true);
      if (objectiveItems != null) {
        foreach (var item in objectiveItems) {
          Destroy (item.gameObject);
        }
      }
    }
  }

  public class Objective {
    public string Message;
    public int Level;

    public Objective (string message, int level) {
      Message = message;
      Level = level;
    }
  }
}
