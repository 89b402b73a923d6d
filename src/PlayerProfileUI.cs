/*
 * Profile panel that fills in a player's rank, clan, level, badge, currency and account age. The
 * name and avatar are loaded through PhotoUIBase at high resolution.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Welrinor;

public class PlayerProfileUI : PhotoUIBase
{
   public Image playerAvtaarImage;
   public Image hostIcon;
   public Text playerNameText;
   public Text playerBadgeText;
   public Text rankText;
   public Text lifeText;
   public Text clanText;
   public Text levelText;
   public Text goldText;
   public Text diamondText;

   SetAspectRatio setRatio;

   void Start()
   {
      base.Start();
      if (playerAvtaarImage != null)
      {
         setRatio = playerAvtaarImage.GetComponent<SetAspectRatio>();
      }
   }

   public void InitializeUI(WelrinorUser user, bool canEdit = false)
   {
      if (playerAvtaarImage != null)
      {
         // Fetched here as well so the aspect helper is available even if InitializeUI runs before
         // Start.
         setRatio = playerAvtaarImage.GetComponent<SetAspectRatio>();
      }
      Initialize(user, true);

      playerNameText.text = user.Name;

      int rank = 0;
      if (user != null && user.UserFromCloudData != null)
      {
         rank = user.UserFromCloudData.Rank;
      }

      // A rank of 0, whether stored or from missing cloud data, falls back to the local
      // ScoreManager rank.
      if (rank == 0)
      {
         rank = ScoreManager.Instance.GetRank();
      }

      rankText.text = WelrinorStringLib.getNumberString(rank, true);
      clanText.text = AppData.Instance.GetHeroName((Celebrity)user.Celebrity).ToUpper();

      levelText.text = WelrinorStringLib.getNumberString(user.Level, true);
      hostIcon.overrideSprite = AppData.Instance.GetHostButtonSprite((Host)user.Host);
      playerBadgeText.text = AppData.Instance.GetBadgeText(user.Level);
      goldText.text = WelrinorStringLib.getNumberString(user.Gold, true);
      diamondText.text = WelrinorStringLib.getNumberString(user.Diamond, true);

      if (user.UpdatedAt != null)
      {
         // Account age in whole days since creation; 3.8 days shows as 3.
         lifeText.text = WelrinorStringLib.GetDaysString((long)((DateTime.UtcNow.Subtract((DateTime)user.CreatedAt)).TotalDays));
      }

   }



   protected override void SetPlayerAvtaar(Texture2D image)
   {
      base.SetPlayerAvtaar(image);
      if (this != null && image != null)
      {
         playerAvtaarImage.sprite = WelrinorUILib.spriteFromTexture2d(image);

         if (setRatio != null)
         {
            // Re-fits the image frame to the new sprite's proportions.
            setRatio.QueueRefresh();
         }
      }
      else
      {
         WelrinorLog.Warn("Null avtaar for user: ");
      }
   }

   protected override void SetName(string name)
   {
      base.SetName(name);
      if (this != null && playerNameText != null)
      {
         // Empty names leave the current text in place.
         if (!string.IsNullOrEmpty(name))
         {
            playerNameText.text = name;
         }
      }
   }

}
