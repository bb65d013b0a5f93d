using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cross-fades whole sets of UI texts and images.
/// </summary>
public class FadeInOut : SingletonForScripts<FadeInOut>
{
	public void CrossFade(Text[] texts, Image[] images, float alpha, float duration)
	{
		foreach (Text text in texts)
		{
			text.CrossFadeAlpha(alpha, duration, true);
		}
		foreach (Image image in images)
		{
			image.CrossFadeAlpha(alpha, duration, true);
		}
	}
}
