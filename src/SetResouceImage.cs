/*
 * Loads a sprite from Resources at folderPath, optionally followed by a hero name, and hides the
 * Image when nothing loads. It loads at Start and again whenever the celebrity or theme is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

	[RequireComponent(typeof(Image))]
	public class SetResouceImage : MonoBehaviour
	{
	Celebrity myCelebrity;
	Image img;

	/// <summary>
	/// The hero name is appended with no separator, so this should end with a slash when
	/// appendHeroName is on.
	/// </summary>
	public string folderPath = "/";
	public bool appendHeroName = true;


	void Awake ()
	{
		img = GetComponent<Image> ();
		if(img == null) {
			WelrinorLog.Error("invalid---");
		}
	}

	void Start ()
		{
			SetImage ();
		}

	public void SetMyCelebrity(Celebrity myCelebrity)
	{
		this.myCelebrity = myCelebrity;
		SetImage ();
	}

	public void SetMyTheme(Theme myTheme)
	{
		SetImage ();
	}

	void SetImage ()
	{
		var path = folderPath;
		if (appendHeroName) {
			// For example, folderPath "clan/" with the AAMIR value gives "clan/aamir".
			path += GetHeroResourceName (myCelebrity);
		}
		if (img != null) {
			img.sprite = Resources.Load<Sprite> (path);
			// A path that loads nothing disables the Image instead of showing an empty sprite.
			img.enabled = img.sprite != null;
		}
	}

	string GetHeroResourceName(Celebrity myCelebrity = Celebrity.NONE)
	{
		// NONE, which is also myCelebrity's unset value, falls back to AppData's current
		// celebrity. An unlisted value returns empty, so folderPath is loaded alone.
		if(myCelebrity == Celebrity.NONE) {
			myCelebrity = AppData.Instance.MyCelebrity;
		}

		switch (myCelebrity) {
		case Celebrity.AAMIR:
			return "aamir";
		case Celebrity.SALMAN:
			return "salman";
		case Celebrity.SHAHRUKH:
			return "shahrukh";
		default:
			return string.Empty;
		}
	}

}
