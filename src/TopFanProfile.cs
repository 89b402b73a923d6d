/*
 * Shows a clan ranking's top fan name and photo. Tapping it opens that fan's profile and sends an
 * analytics event. A ranking hides the photo until the base class delivers an avatar through
 * SetPlayerAvtaar, which shows it again. A null ranking clears the fan and shows the photo
 * container instead.
 */
using UnityEngine;
using Welrinor;
using UnityEngine.UI;
using GoogleAnalytics;

public class TopFanProfile : PhotoUIBase 
{
	public Text topFanName;
	public Image topFanPhoto;
	private Texture2D prevText;
	private WelrinorUser topUser;
	public FriendProfileUI friendUI;

	public void Initialize(SelectClanUI.Ranking rank)
	{
		// this == null is true for a destroyed Unity object, so late calls on a destroyed profile
		// take this early path.
		if(rank == null || this == null)
		{
			topUser = null;
			SetPhotoVisibility(true);
			return;
		}

		SetPhotoVisibility(false);
		SetName(rank.TopFanName);
		topUser = rank.TopFan;
		if(rank.TopFan != null)
			Initialize(rank.TopFan);
	}

	/// <summary>
	/// The photo container (the photo's grandparent) and the name container (the name's parent) are
	/// always shown opposite each other.
	/// </summary>
	private void SetPhotoVisibility(bool value)
	{
		if(this != null)
		{
			topFanPhoto.transform.parent.parent.gameObject.SetActive(value);
			topFanName.transform.parent.gameObject.SetActive(!value);
		}
	}

	public void TopFanClicked()
	{
		if(topUser != null)
		{
			friendUI.Initialize(topUser);
			// The last argument reports 1 when the photo container is visible and 0 when the name
			// is shown instead.
			Client.SendEventHit("Button", "TopFan", 
				topUser.ObjectId, topFanPhoto.transform.parent.parent.gameObject.activeInHierarchy ? 1 : 0);
		}
	}

	protected override void SetName(string name)
	{
		base.SetName(name);
		if(!string.IsNullOrEmpty(name))
		{
			topFanName.text = name;	
		}
	}

	protected override void SetPlayerAvtaar(Texture2D image)
	{
		base.SetPlayerAvtaar(image);
		if(image != null && this != null)
		{	
			topFanPhoto.sprite = image.spriteFromTexture2d();
			SetPhotoVisibility(true);
		}
	}
}
