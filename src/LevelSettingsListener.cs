/*
 * Backs the level settings panel buttons, branching on the GameObject name. SoundToggle and
 * MusicToggle flip the saved sound or music preference, swap the button sprite and mute or unmute,
 * while btn_Cancel closes the panel back to the main menu. On Start each instance collects the
 * panel's Images and Texts for two CrossFade calls, finds both toggle buttons by tag and gets the
 * ReferenceScript that supplies the sprites.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelSettingsListener : MonoBehaviour {

    GameObject btnMusic, btnSound;
    ReferenceScript references;
    Image[] Images;
    Text[] Text;


    void Start()
    {
        Images = transform.parent.GetComponentsInChildren<Image>();
        Text = transform.parent.GetComponentsInChildren<Text>();
        FadeInOut.Instance.CrossFade(Text, Images, 0f, 0f);
        FadeInOut.Instance.CrossFade(Text, Images, 1f, 0.5f);
        btnMusic = GameObject.FindWithTag("btnMusic");
        btnSound = GameObject.FindWithTag("btnSound");

		// If no Referrer exists in the scene, one is spawned from Resources, so references is set
		// before any GetSprite call.
		if(GameObject.FindWithTag("Referrer")==null)
		{
			GameObject resObj=(GameObject)Instantiate(Resources.Load("Referrer"));
			references=resObj.GetComponent<ReferenceScript>();
		}
		else
		{
        	references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
		}
		// Only the Cancel button's instance syncs both toggle sprites and the mute state to the
		// saved preferences, so this runs once per panel.
		if (gameObject.name.Equals("btn_Cancel"))
        {
            SubMenuManager.Instance.EnableBackground();
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            GameManager.Instance.ChangeState(GameManager.SoundState.NONE);

            if (!UserPrefs.isSound)
            {
                btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-off");
				SoundManager.Instance.MuteSound();  
            }
            else
            {
				btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-on");
				SoundManager.Instance.UnMuteSound();  
			}

            if (!UserPrefs.isMusic)
            {
				btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-off");
				SoundManager.Instance.MuteMusic();  
			}
            else
            {
				btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-on");
				SoundManager.Instance.UnMuteMusic();
			}
        }
	}

    public void BtnOnClick()
    {
        if (name.Equals("SoundToggle"))
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SetSound();
        }
        else if (name.Equals("MusicToggle"))
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SetMusic();
        }
        else if (name.Equals("btn_Cancel"))
        {
            Close();
        }
    }


    /// <summary>
    /// Flips isSound, keeps the sprite and mute state in step with it, then saves; this runs on
    /// each SoundToggle click.
    /// </summary>
    public void SetSound()
    {
        if (UserPrefs.isSound)
        {
            UserPrefs.isSound = false;
            btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-off");
            SoundManager.Instance.MuteSound();
        }
        else
        {
            UserPrefs.isSound = true;
            btnSound.GetComponent<Image>().sprite = references.GetSprite("sound-on");
            SoundManager.Instance.UnMuteSound();
        }
        UserPrefs.Save();
    }
    /// <summary>
    /// Same pattern as SetSound, for music, using the button found by the btnMusic tag.
    /// </summary>
    public void SetMusic()
    {
        if (UserPrefs.isMusic)
        {
            UserPrefs.isMusic = false;
            btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-off");
            SoundManager.Instance.MuteMusic();
        }
        else
        {
            UserPrefs.isMusic = true;
            btnMusic.GetComponent<Image>().sprite = references.GetSprite("music-on");
            SoundManager.Instance.UnMuteMusic();
        }
        UserPrefs.Save();
    }

    public void Close()
    {
        // Removes the whole panel by its LevelSettings tag, then changes to MAINMENU with a click
        // sound.
        Destroy(GameObject.FindWithTag("LevelSettings"));

        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
    }
}
