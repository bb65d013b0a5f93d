/*
 * Drives a camera fly-over of the level's target in career mode. Free and killer modes destroy the
 * preview canvas in Awake. In career mode, StartPreview runs one second after Start and hides the
 * HUD. When a target exists, it also disables SmoothFollow so that LateUpdate can pin the camera
 * to the target. FadeEffect starts a fade, and one second later SwitchToGamePlay restores
 * following and the HUD.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class LevelsPreview : SingeltonBase<LevelsPreview>
{
    [HideInInspector]
    public bool isPreviewStarted;
    [HideInInspector]
    public Transform previewTarget;
    public GameObject previewCanvas;

    Transform mainCamera;
    SmoothFollow smoothFollow;

    Vector3 distanceOffset;

    void Awake()
    {
        if (Variables.currentModeType == Variables.ModeType.FREEMODE || Variables.currentModeType == Variables.ModeType.KILLERMODE)
        {
            Destroy(previewCanvas);
            return;
        }
        if (Variables.currentModeType == Variables.ModeType.CAREERMODE)
        {
            isPreviewStarted = false;
            // The camera and SmoothFollow are looked up only in career mode. LateUpdate and
            // SetCameraAndTarget depend on the CareerMode flag and isPreviewStarted to avoid
            // touching them otherwise.
            mainCamera = Camera.main.transform;
            smoothFollow = mainCamera.GetComponent<SmoothFollow>();
        }
    }
    void Start()
    {
        if (Variables.currentModeType == Variables.ModeType.FREEMODE)
        {
            return;
        }
        if (Variables.currentModeType == Variables.ModeType.CAREERMODE)
        {
            Invoke("StartPreview", 1f);
        }
    }
    void StartPreview()
    {
        // Levels whose type names no target, or with none near the preview point, leave the
        // camera with the goat.
        isPreviewStarted = previewTarget != null;
        // The HUD is hidden even when there is no target. Only SwitchToGamePlay, reached through
        // FadeEffect, shows it again.
        SingletonForScripts<Refrences>.Instance.ShowHudAndControls(false, 0f);
        if (isPreviewStarted)
        {
            SetCameraAndTarget();
        }
    }
    void SetCameraAndTarget()
    {
        smoothFollow.enabled = false;
        // Offsets are world-space, so they do not rotate with the target. For example, a Jeep at
        // (10, 0, 10) puts the camera at (10, 20, -20).
        if (previewTarget.CompareTag("WaterTank"))
        {
            distanceOffset = new Vector3(0, 35, -40);
        }
        else if (previewTarget.CompareTag("Jeep"))
        {
            distanceOffset = new Vector3(0, 20, -30);
        }
        else
        {
            distanceOffset = new Vector3(0, 5, -20);
        }
    }

    void LateUpdate()
    {
        if (!SingletonForScripts<Refrences>.Instance.CareerMode)
        {
            return;
        }
        if (isPreviewStarted)
        {
            // Recomputed every frame, so a moving target stays framed at the same offset.
            mainCamera.position = previewTarget.position + distanceOffset;
            mainCamera.LookAt(previewTarget.position);
        }
    }
    public void FadeEffect()
    {
        SingeltonBase<EventHandler>.Instance.FadeInOutEffectForFadingImage();
        // SwitchToGamePlay runs one second later, so the camera stays on the target while the fade
        // plays.
        Invoke("SwitchToGamePlay", 1f);
    }
    void SwitchToGamePlay()
    {
        isPreviewStarted = false;
        if (smoothFollow)
        {
            smoothFollow.enabled = true;
        }
        SingletonForScripts<Refrences>.Instance.ShowHudAndControls(true, 1f);
    }
}
