/*
 * Play button for a mini-game that shows a diamond price while the mini-game's count is zero.
 * Clicks are forwarded to a callback supplied through Initialize.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

[RequireComponent (typeof(Button))]
public class PlayNowUI : WelrinorButtonBase
{
   public GameObject diamondObj;
   public Text diamondCount;

   IMiniGameManager miniGameManager = null;
   System.Action onButtonPressed = null;
   public void Initialize(IMiniGameManager miniGameManager, System.Action onButtonPressed)
   {
      this.miniGameManager = miniGameManager;
      this.onButtonPressed = onButtonPressed;
   }

   void Update()
   {
      if (miniGameManager != null)
      {
         // Checked every frame, so the diamond badge appears as soon as GetCount reaches zero.
         diamondObj.SetActive(miniGameManager.GetCount() == 0);
         diamondCount.text = miniGameManager.GetDiamondCost().ToString();
      }
   }

   /// <summary>
   /// Clicks do nothing until Initialize has supplied a callback.
   /// </summary>
   override protected void OnClick()
   {
      if (onButtonPressed != null)
      {
         onButtonPressed();
      }
   }
}
