/*
 * Shows tutorial panels as a chain with delays: TutorialSetup shows the joystick panel after 1
 * second, dismissing it schedules the attack panel after 0.8 seconds, and dismissing that
 * schedules the jump panel after 0.6 seconds. Each dismissal works only in career mode on level 0;
 * it hides its panel and saves a UserPrefs flag so that panel is not shown again. The camera panel
 * is scheduled on its own.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public GameObject JoytickTutorial;
    public GameObject Jump;
    public GameObject Attack;
    public GameObject Cameratutorial;
    bool JustOnce;


    void Start()
    {

    }

    void Update()
    {
    }

    public void CameraSetupTutorial()
    {
        if (!UserPrefs.cameratutorial1)
        {
            // Invoke looks the method up by its string name, so renaming the target method breaks
            // this call without a compile error.
            Invoke("waitCameraSetupTutorial", 1f);
        }
    }

    public void waitCameraSetupTutorial()
    {
        Cameratutorial.SetActive(true);
    }

    public void TutorialSetup()
    {
        if (SingletonForScripts<Refrences>.Instance.CareerMode && UserPrefs.currentLevel == 0
            && !UserPrefs.joysticktutorial)
        {
            Invoke("JoytickTutorialCallEnable", 1f);
        }
    }

    public void JoytickTutorialCallEnable()
    {
        JoytickTutorial.SetActive(true);
    }

    public void JoytickTutorialCallDisable()
    {
        if (SingletonForScripts<Refrences>.Instance.CareerMode && UserPrefs.currentLevel == 0)
        {
            JoytickTutorial.SetActive(false);

            // Saved at once, so the flag persists even if the game closes before the next panel
            // appears.
            UserPrefs.joysticktutorial = true;
            UserPrefs.Save();

            Invoke("AttackTutorialCallEnable", 0.8f);
        }
    }

    public void JumpTutorialCallEnable()
    {
        if (!UserPrefs.jumptutorial)
        {
            Jump.SetActive(true);
        }
    }

    public void JumpTutorialCallDisable()
    {
        if (SingletonForScripts<Refrences>.Instance.CareerMode && UserPrefs.currentLevel == 0)
        {
            Jump.SetActive(false);

            UserPrefs.jumptutorial = true;
            UserPrefs.Save();
        }
    }

    public void AttackTutorialCallEnable()
    {
        if (!UserPrefs.attacktutorial)
        {
            Attack.SetActive(true);
        }
    }

    public void AttackTutorialCallDisable()
    {
        if (SingletonForScripts<Refrences>.Instance.CareerMode && UserPrefs.currentLevel == 0)
        {
            Attack.SetActive(false);

            UserPrefs.attacktutorial = true;
            UserPrefs.Save();

            Invoke("JumpTutorialCallEnable", 0.6f);
        }
    }  
}
