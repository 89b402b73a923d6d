/*
 * Photo icon bound to the logged-in user from ParseManager, showing that user's avatar as a
 * sprite.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Welrinor;

public class PlayerPhotoIconUI : PhotoUIBase
{
   public Image photoIcon;
   
  void Start()
   {
   base.Start();
   Initialize(ParseManager.Instance.User);
   }

   protected override void SetName(string name)
   {
   base.SetName(name);
   }

   protected override void SetPlayerAvtaar(Texture2D image)
   {
   base.SetPlayerAvtaar(image);
   // this != null uses Unity's destroyed-object check, since the avatar can arrive after the icon
   // is destroyed.
   if (this != null && image != null)
   {
   photoIcon.sprite = WelrinorUILib.spriteFromTexture2d(image);
  }
  else
  {
  WelrinorLog.Warn("Null avtaar for user");
  }
  }
}
