/*
 * Base for UI that shows a player's name and avatar. It resolves them from Facebook, Google Play
 * or Game Center, depending on which id the user has, and calls subclass overrides with the
 * results. Start subscribes to login, game-service and Facebook data events so the display
 * refreshes when that data arrives. OnDestroy removes those handlers and frees the last avatar
 * texture.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class PhotoUIBase : MonoBehaviour
{
   /// <summary>
   /// The only avatar texture this component frees; it is replaced whenever a non-null image
   /// arrives.
   /// </summary>
   private Texture2D prevTexture2D;

   virtual protected void SetName(string name){}

   /// <summary>
   /// Subclasses should call this base version so the previous texture is destroyed and the new one
   /// is tracked; null images leave the tracked texture unchanged.
   /// </summary>
   virtual protected void SetPlayerAvtaar(Texture2D image)
   {
      if (image != null)
      {
         if (prevTexture2D != null)
         {
            Destroy(prevTexture2D);
         }
         prevTexture2D = image;
      }
   }

   protected bool hd = false;

   protected void Start()
   {
      ParseLoginManager.ParseLoginCompleted += SetPlayerDetails;
      UM_GameServiceManager.OnPlayerConnected += SetPlayerDetails;
      SPFacebook.instance.OnUserDataRequestCompleteAction += FbUserDataLoaded;
      SPFacebook.instance.OnFriendsDataRequestCompleteAction += FbUserDataLoaded;
   }

   /// <summary>
   /// Sets the user and immediately tries to fill in the details; the event handlers retry later if
   /// platform data is not yet loaded.
   /// </summary>
   protected void Initialize(WelrinorUser user, bool hd = false)
   {
      this.user = user;
      this.hd = hd;
      SetPlayerDetails();
   }

   public WelrinorUser user;


   protected void OnDestroy()
   {
      if (prevTexture2D != null)
      {
         Destroy(prevTexture2D);
      }
      ParseLoginManager.ParseLoginCompleted -= SetPlayerDetails;
      UM_GameServiceManager.OnPlayerConnected -= SetPlayerDetails;

      // Only detaches the Facebook handlers if the Facebook singleton still exists.
      if(SPFacebook.HasInstance)
      {
         SPFacebook.instance.OnUserDataRequestCompleteAction -= FbUserDataLoaded;
         SPFacebook.instance.OnFriendsDataRequestCompleteAction -= FbUserDataLoaded;
      }
   }

   void FbUserDataLoaded(FBResult result)
   {
      SetPlayerDetails();
   }

   void SetPlayerDetails()
   {
      if (user != null)
      {
         SetNameImage(user, SetName, SetPlayerAvtaar, hd);
      }
   }


   /// <summary>
   /// Tries Facebook, then Google Play, then Game Center, using the first id that is present. hd
   /// selects the large image, while the default uses the small one.
   /// </summary>
   public void SetNameImage(WelrinorUser user, System.Action<string> setName, System.Action<Texture2D> setImage, bool hd = false)
   {

      if (!string.IsNullOrEmpty(user.FacebookId))
      {
         FacebookUserInfo fbfriend = null;
         // The signed-in Facebook user is read from userInfo; any other id is looked up among
         // loaded friends.
         if (SPFacebook.instance.UserId == user.FacebookId)
         {
            fbfriend = SPFacebook.instance.userInfo;
         }
         else
         {
            fbfriend = SPFacebook.instance.GetFriendById(user.FacebookId);
         }

         if (fbfriend != null)
         {
            if (setName != null)
            {
               setName(fbfriend.name);
            }

            if (setImage != null)
            {
               DownloadImage.Instance.Download(fbfriend.GetProfileUrl(hd ? FacebookProfileImageSize.LARGE : FacebookProfileImageSize.VERY_SMALL), (image) =>
               {
                  setImage(image);
               });
            }
         }
         else
         {
            // With no friend data, the picture is fetched from a URL built from the Facebook id
            // alone, and the name is not set here.
            DownloadImage.Instance.Download(WelrinorSPFacebook.GetProfileUrl(user.FacebookId, hd ? FacebookProfileImageSize.LARGE : FacebookProfileImageSize.VERY_SMALL), (image) =>
            {
               setImage(image);
            });
         }
      }
      else if (!string.IsNullOrEmpty(user.GoogleId))
      {
         GooglePlayerTemplate googleTemplate = SA_Singleton<GooglePlayManager>.instance.GetPlayerById(user.GoogleId);
         if (googleTemplate != null)
         {
            if (setName != null)
            {
               setName(googleTemplate.name);
            }

            if (setImage != null)
            {
               DownloadImage.Instance.Download(hd ? googleTemplate.hiResImageUrl : googleTemplate.iconImageUrl, (image) =>
               {
                  setImage(image);
               });
            }
         }
      }
      else if (!string.IsNullOrEmpty(user.GameCenterId))
      {
         GameCenterPlayerTemplate gameCenterTemplate = GameCenterManager.GetPlayerById(user.GameCenterId);
         if (gameCenterTemplate != null)
         {
            if (setName != null)
            {
               setName(gameCenterTemplate.DisplayName);
            }

            if (setImage != null)
            {
               // Game Center supplies the avatar texture directly, so no download happens.
               setImage(gameCenterTemplate.Avatar);
            }
         }
      }

      // Runs after the platform lookups, so a stored user name replaces any platform name set
      // above.
      if (!string.IsNullOrEmpty(user.Name))
      {
         setName(user.Name);
      }
   }
}
