/*
 * Shows a level preview panel that blocks the menu while open. In career mode it types the level
 * description one character at a time after one second; in free mode it cross-fades its child
 * texts and images. The skip button re-enables the menu, logs the level start, fades the panel out
 * and destroys it, and may start tutorials on career levels 0 and 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Preview canvas.
/// </summary>
public class PreviewCanvas : MonoBehaviour {

	/// <summary>
	/// The Images.
	/// </summary>
	private Image[] Images;

	/// <summary>
	/// The text.
	/// </summary>
	private Text[] Text;

	/// <summary>
	/// The character array.
	/// </summary>
	private char[] characterArray;

	/// <summary>
	/// The tutorial.
	/// </summary>
	private TutorialManager Tutorial;

	/// <summary>
	/// The descriptiontext.
	/// </summary>
	public Text descriptiontext;

	private void Start()
	{
		Tutorial = GameObject.FindWithTag ("Hud").GetComponent<TutorialManager> ();

		// The menu stays unavailable until SkipButton sets this back to true.
		MenuManager.Avaliable = false;

		Images = GetComponentsInChildren<Image>();
		Text = GetComponentsInChildren<Text>();

		if (SingletonForScripts<Refrences>.Instance.CareerMode || Variables.currentModeType == Variables.ModeType.FREEMODE)	{
			if (Variables.currentModeType == Variables.ModeType.CAREERMODE)	{
				Invoke("TypeDesciption", 1);
			}
			else if(Variables.currentModeType == Variables.ModeType.FREEMODE)	{
				SingletonForScripts<FadeInOut>.Instance.CrossFade(Text,Images, 0, 0);
			}
		}
	}

	/// <summary>
	/// Skips the button.
	/// </summary>
	public void SkipButton()
	{
		// The level is logged one-based, so currentLevel 0 logs "GamePlay:LevelStart1".
		SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelStart" + (UserPrefs.currentLevel + 1));

		MenuManager.Avaliable = true;
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
		SingeltonBase<AdsManager>.Instance.RequestForMopubAd();
		SingeltonBase<LevelsPreview>.Instance.FadeEffect ();
		SingletonForScripts<FadeInOut>.Instance.CrossFade(Text,Images, 0,0.5f);

		// The 0.6 second delay outlasts the 0.5 second cross-fade above, so the fade can finish
		// before the panel is removed.
		Destroy(gameObject,0.6f);
		if (SingletonForScripts<Refrences>.Instance.CareerMode)	{
			if (UserPrefs.currentLevel == 0)	{
				Tutorial.TutorialSetup ();
			}
			if (UserPrefs.currentLevel == 1 && !UserPrefs.cameratutorial1 )	{
				Tutorial.CameraSetupTutorial ();
			}
		}
	}

	/// <summary>
	/// Types the desciption.
	/// </summary>
	private void TypeDesciption()
	{
		descriptiontext.text = string.Empty;
		// currentLevel indexes the description table directly, so it must be in range of
		// Constants.LEVEL_DESCRIPTION.
		characterArray = Constants.LEVEL_DESCRIPTION [UserPrefs.currentLevel].ToCharArray ();
		StartCoroutine (TypeText ());
	}

	/// <summary>
	/// Types the text.
	/// </summary>
	/// <returns>The text.</returns>
	IEnumerator TypeText()
	{
		// Each character waits at least 0.01 seconds, so a 200-character description takes about
		// two seconds or more.
		for (int i = 0; i < characterArray.Length; i++) {
			yield return new WaitForSeconds (.01f);
			descriptiontext.text += characterArray [i];
		}
	}
}
