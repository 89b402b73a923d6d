/*
 * Fills in and animates one dialog instance. Awake deactivates the object, so a new instance stays
 * hidden until Initialize activates it; that activation plays the popup-open sound through
 * OnEnable. Initialize adds a button for each non-empty label, and each button calls ButtonClicked
 * with its label, which raises Closed. The object is destroyed after the fade-out, and its
 * OnDisable plays the popup-close sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

[RequireComponent(typeof(CanvasGroup))]
public class WelrinorDialogUI : MonoBehaviour {
	public GameObject buttonPrefab;

	public Text mainText;
	public Text titleText;
	public Button closeButton;
	public Transform buttonParent;
	public Image icon;
	public GameObject panel;
	public AnimationClip happyLegacyClip;

	private CanvasGroup canvasGroup;


	/// <summary>
	/// Starts as an empty lambda, so Closed can be invoked without a null check even when nothing
	/// subscribes.
	/// </summary>
	public System.Action<string> Closed = (string a) => {};

	// Use this for initialization
	public void Initialize(string title, string text, bool showCloseButton, bool animate, string[] buttonsTextArr=null, Sprite icon=null) {

		gameObject.SetActive (true);

		closeButton.gameObject.SetActive(showCloseButton);
		titleText.text = title;
		mainText.text = text;

		if (icon != null)
			this.icon.sprite = icon;

		if (buttonsTextArr != null && buttonsTextArr.Length > 0) {

			foreach (var btnText in buttonsTextArr) {
					
				if (!string.IsNullOrEmpty(btnText)) {

					var go = (GameObject) GameObject.Instantiate(buttonPrefab);

					go.transform.SetParent(buttonParent, false);
					go.GetComponentInChildren<Text>().text = btnText;
					string buttonTextCopy = btnText.Clone().ToString();
					
					
					
					go.GetComponent<Button>().onClick.AddListener(() => ButtonClicked(buttonTextCopy));

					// The check uses the array length, so only a single-label dialog gets the
					// clip, and only if its button has no Animation yet.
					if (buttonsTextArr.Length == 1 && happyLegacyClip != null && go.GetComponent<Animation>() == null) {
						var anim = go.AddComponent<Animation>(); 
						anim.AddClip(happyLegacyClip, "HappyLegacy");
						anim.clip = anim.GetClip("HappyLegacy");
						anim.playAutomatically = true;
						anim.Play();
					}
				}
			}
		}


		// When both the caller and the user setting allow animation, the dialog fades in over 0.5
		// s and the panel rotates on Z toward 15 degrees with a randomly picked shake or punch
		// ease. Estimated time keeps both tweens running even when Time.timeScale is zero.
		// Otherwise the dialog appears at full opacity at once.
		if (animate && WelrinorSetting.Instance.userSetting.animationOn) {
			LeanTween.value(gameObject, (float v) => {

				canvasGroup.alpha = v;
			}, 0, 1, 0.5f).setUseEstimatedTime(true);

			LeanTween.rotateZ(panel, 15, 1f).setEase(WelrinorRandom.pickRandom(LeanTweenType.easeShake, LeanTweenType.punch)).setUseEstimatedTime(true);
		} else {

			canvasGroup.alpha = 1;
		}
	}

	public void ButtonClicked(string text){
		WelrinorLog.Dbg("WelrinorDialogUI. Button clicked:" + text);
		// Closed fires before the fade, so listeners act at once; the object is destroyed only
		// after the 0.25 s fade-out, and that is when the close sound plays. The buttons stop
		// taking clicks at once, so a second click during the fade does not close it again.
		canvasGroup.interactable = false;
		Closed(text);

		LeanTween.value(canvasGroup.gameObject, (float v) => {

			canvasGroup.alpha = v;
		}, 1, 0, 0.25f).setUseEstimatedTime(true)
			.setOnComplete(() => {

				Destroy(gameObject);
			});
	}

	void Awake()
	{
		canvasGroup = GetComponent<CanvasGroup>();

		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		if (AudioManager.HasInstance)
			AudioManager.Instance.PopupOpen();
	}

	void OnDisable()
	{
		if (AudioManager.HasInstance)
			AudioManager.Instance.PopupClose();
	}
}
