/*
 * In scenes at build index 1 or 2, fades the child Images and Texts through two CrossFade calls.
 * It also shows AdsImage unless the player has ignored ads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

	void Awake ()
	{
		if (Application.loadedLevel == 1 || Application.loadedLevel == 2)
		{       
			Images=GetComponentsInChildren<Image>();
			Text=GetComponentsInChildren<Text>();
			SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 0f, 0f);
			SingletonForScripts<FadeInOut>.Instance.CrossFade(Text, Images, 1f, 0.01f);
		}

		if (UserPrefs.isIgnoreAds)
		{
			AdsImage.enabled = false;
		}
		else
		{
			AdsImage.enabled = true;
		}
	}
	private Image[] Images;
	private Text[] Text;

	public Image AdsImage;
}
