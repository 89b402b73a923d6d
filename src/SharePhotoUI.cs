/*
 * Share panel. ShowShare displays the photo and caption, presets each target toggle from that
 * service's state or a saved preference, clears the result icons and tweens the panel in.
 * PostClicked starts each checked target whose last result allows it. It attaches a one-shot
 * completion handler that removes itself and sets the YES or NO icon. Every post, the gallery save
 * and ShareClicked all use the photo held in prevTexture.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	public class SharePhotoUI : WelrinorSingletonSafe<SharePhotoUI>
	{
		public PlaneTweener tweener;
		public Image img;

		public InputField input;
		public WelrinorToggle fbToggle;
		public WelrinorToggle twitterToggle;
		public WelrinorToggle saveButtonToggle;

		public YesNoImage fbResult;
		public YesNoImage twitterResult;
		public YesNoImage saveResult;

		/// <summary>
		/// The panel owns this texture. It is destroyed when the next photo is shown or on Close.
		/// </summary>
		Texture2D prevTexture;
		string saveToGalleryKey = "SaveToGallery";

		public void ShowShare (string text, Texture2D photo, Action onComplete = null)
		{
			// The sprite is built from the new photo before the old texture is destroyed, and the
			// new photo then becomes prevTexture.
			img.sprite = Welrinor.WelrinorUILib.spriteFromTexture2d (photo);
			if (prevTexture != null) {
				Destroy (prevTexture);
			}
			prevTexture = photo;
			input.text = text;

			fbToggle.SetToggle (SPFacebook.instance.CanPost);
			twitterToggle.SetToggle (SPTwitter.instance.IsAuthed);
			// The gallery save is checked by default until the user's choice is stored.
			saveButtonToggle.SetToggle (WelrinorPlayerPrefs.GetBool(saveToGalleryKey, true));

			fbResult.Set (YesNoImage.YesNoValue.NONE);
			twitterResult.Set (YesNoImage.YesNoValue.NONE);
			saveResult.Set (YesNoImage.YesNoValue.NONE);

			tweener.Show (onComplete);
		}

		public void Close ()
		{
			tweener.Close (null);
			if (prevTexture != null) {
				Destroy (prevTexture);
			}
		}

		/// <summary>
		/// Returns true once a post has started. False means posting is not possible yet, so the
		/// caller re-authenticates and tries once more.
		/// </summary>
		bool PostToFacebook ()
		{
			if (SPFacebook.instance.CanPost) {
				SPFacebook.instance.OnPostingCompleteAction += FacebookPostingCompleted;
				fbResult.Set (YesNoImage.YesNoValue.PROGRESS);
				SPFacebook.instance.PostImage (input.text, prevTexture);
				return true;
			}
			return false;
		}

		public void PostClicked ()
		{
			if (fbToggle.value) {
				// CanPost blocks a second post while one is in progress or after one has
				// succeeded.
				if (CanPost (fbResult)) {
					if (!PostToFacebook ()) {
						// After login, one more attempt is made. If posting is still not possible,
						// nothing further happens.
						FacebookManager.Instance.LoginReAuth (() => {
							PostToFacebook ();
						});
					}
				}
			}

			if (twitterToggle.value) {
				if (CanPost (twitterResult)) {
					SPTwitter.instance.OnPostingCompleteAction += TwitterPostingCompleted;
					twitterResult.Set (YesNoImage.YesNoValue.PROGRESS);
					SPTwitter.instance.PostWithAuthCheck (input.text, prevTexture);
				}
			}

			if (saveButtonToggle.value) {
				if (CanPost (saveResult)) {
					UM_Camera.instance.OnImageSaved +=	ImageSavedCompleted;
					saveResult.Set (YesNoImage.YesNoValue.PROGRESS);
					UM_Camera.instance.SaveImageToGalalry (prevTexture);
				}
			}
			// The save choice is remembered even when the save itself was skipped.
			WelrinorPlayerPrefs.SetBool (saveToGalleryKey, saveButtonToggle.value);
		}

		void FacebookPostingCompleted (FBResult res)
		{
			// Unsubscribing first makes the handler run once per post. The this == null check
			// catches a panel whose Unity object is already destroyed.
			SPFacebook.instance.OnPostingCompleteAction -= FacebookPostingCompleted;
			if (this == null || fbResult == null || res == null) {
				return;
			}

			// A null or empty error counts as success.
			if (string.IsNullOrEmpty (res.Error)) {
				fbResult.Set (YesNoImage.YesNoValue.YES);
			}
			else {
				fbResult.Set (YesNoImage.YesNoValue.NO);
			}
		}

		void TwitterPostingCompleted (TWResult res)
		{
			SPTwitter.instance.OnPostingCompleteAction -= TwitterPostingCompleted;
			if (this == null || twitterResult == null || res == null) {
				return;
			}

			if (res.IsSucceeded) {
				twitterResult.Set (YesNoImage.YesNoValue.YES);
			} else {
				twitterResult.Set (YesNoImage.YesNoValue.NO);
			}
		}

		void ImageSavedCompleted (UM_ImageSaveResult res)
		{
			UM_Camera.instance.OnImageSaved -= ImageSavedCompleted;
			if (this == null || saveResult == null || res == null) {
				return;
			}

			if (res.IsSucceeded) {
				saveResult.Set (YesNoImage.YesNoValue.YES);
			} else {
				saveResult.Set (YesNoImage.YesNoValue.NO);
			}
		}

		public void ShareClicked ()
		{
			WelrinorLog.Dbg ("SharePhotoUI : ShareClicked");
			UM_ShareUtility.ShareMedia ("Bollywood Games", input.text, prevTexture);
		}

		bool CanPost (YesNoImage result)
		{
			// NONE or NO allows a new attempt. PROGRESS or YES blocks it.
			return result.value == YesNoImage.YesNoValue.NONE || result.value == YesNoImage.YesNoValue.NO;
		}
	}
