/*
 * Runs a texture-selection menu. On load it finds the menu player, shows an ad badge for each
 * texture not marked unlocked in UserPrefs.playerTextures, and applies the material at
 * Variables.selectedTextureIndex. An unlocked pick is stored and applied at once, while a locked
 * pick opens the ad menu, from which VideoAddButton requests a rewarded ad. The camera circles the
 * player each physics step.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerChoiceHandler : MonoBehaviour
{
    /// <summary>
    /// Indexed in step with UserPrefs.playerTextures, so it needs at least as many entries as that
    /// array.
    /// </summary>
    public Image[] videoAdImages; // To enable and disable based on some conditions
    public Button[] textureButtons;

    public Material[] allMaterials; // Array of materials in hierarchy
    public GameObject textureVideoAdMenu;
    [HideInInspector]
    public int tempIndex; // Required for in case of rewarded video if pressed back
    Transform player;
    SkinnedMeshRenderer playerRenderer;
    Transform mainCamera;

    private void Awake()
    {
        player = GameObject.FindWithTag("MenuPlayers").transform;
        playerRenderer = player.GetComponentInChildren<SkinnedMeshRenderer>();
        mainCamera = Camera.main.transform;

        textureVideoAdMenu.SetActive(false);

        UpdateTextureButtons();
    }
    private void Start()
    {
        // Relies on playerRenderer having been found in Awake, which Unity runs before Start.
        playerRenderer.material = allMaterials[Variables.selectedTextureIndex];
    }

    private void FixedUpdate()
    {
        // Turning toward the player and then sliding sideways in camera space makes the camera
        // circle it at about 0.5 units per second.
        mainCamera.LookAt(player.position);
        mainCamera.Translate(Vector3.right * 0.5f * Time.deltaTime);
    }

    public void UpdateTextureButtons()
    {
        for (int i = 0; i < UserPrefs.playerTextures.Length; i++)
        {
            // True means unlocked, so the badge hides; for {true, false}, badge 0 hides and badge
            // 1 shows.
            if (UserPrefs.playerTextures[i])
            {
                videoAdImages[i].enabled = false;
                Debug.Log("ENABLED FALSE");
            }
            else
            {
                videoAdImages[i].enabled = true;
                Debug.Log("ENABLED TRUE");
            }
        }
    }
    public void AssignTextureAfterRewardedAd()
    {
        textureVideoAdMenu.SetActive(false);
        playerRenderer.material = allMaterials[Variables.selectedTextureIndex];
    }


    public void Textures(int index)
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        tempIndex = index;
        // A locked pick leaves Variables.selectedTextureIndex unchanged; only tempIndex keeps the
        // requested index.
        if (UserPrefs.playerTextures[index])
        {
            Variables.selectedTextureIndex = index;
            playerRenderer.material = allMaterials[index];
        }
        else
        {
            textureVideoAdMenu.SetActive(true);
        }
    }
    public void VideoAddButton()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        MenuManager.Avaliable = true;
        GameManager.Instance.SetVideoAdVariables();
        Variables.isTextureUnlockBtnSource = true;
        GAManager.Instance.LogDesignEvent("Rewarded Ad:Request");
        UnityAdsHelper.ShowAd("rewardedVideo");
    }

    public void CancalButton()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        textureVideoAdMenu.SetActive(false);
    }
}
