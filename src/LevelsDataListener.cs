/*
 * Picks the object the career-level preview camera will show. In Awake it takes the world position
 * of the child named "PreviewPoint" and collects every collider within 5 units of it. It then
 * chooses a tag from the current level type and hands the first collider carrying that tag to the
 * LevelsPreview singleton as its previewTarget. This runs in Awake, ahead of LevelsPreview's
 * StartPreview, which is invoked one second after its Start and only moves the camera when
 * previewTarget is not null.
 */
using UnityEngine;

public class LevelsDataListener : MonoBehaviour {

    /// <summary>
    /// Captured once in Awake, so later movement of the PreviewPoint child does not change which
    /// colliders are searched.
    /// </summary>
    Vector3 previewPointPoistion;

    Collider[] allColliders;
    void Awake()
    {
        previewPointPoistion = transform.FindChild("PreviewPoint").position;
        AssignPreviewPoint();
    }
    void Start () {
    }
    void AssignPreviewPoint()
    {
        // Only colliders whose bounds reach within 5 world units of the preview point can become
        // the target; anything farther away is never considered, whatever its tag.
        allColliders = Physics.OverlapSphere(previewPointPoistion, 5);
        switch (Variables.currentLevelType)
        {
            case Variables.LevelType.Humans:
                {
                    SetPreviewObject("HumanAI");
                }
                break;
            case Variables.LevelType.CarDrive:
                {
                    SetPreviewObject("Jeep");
                }
                break;
            case Variables.LevelType.Catapult:
                {
                    SetPreviewObject("Catapult");
                }
                break;
            case Variables.LevelType.GasStation:
                {
                    SetPreviewObject("Fuel_Machine");
                }
                break;
            case Variables.LevelType.Jetpack:
                {
                    SetPreviewObject("JetpackBooster");
                }
                break;
            case Variables.LevelType.Ladder:
                {
                    SetPreviewObject("Ladder");
                }
                break;
            case Variables.LevelType.MovingCarDestroy:
                {
                    SetPreviewObject("MovingCar");
                }
                break;
            // PropsDestruction and Treadmill assign nothing, so previewTarget keeps whatever value
            // it already had.
            case Variables.LevelType.PropsDestruction:
                break;
            case Variables.LevelType.Rocket:
                {
                    SetPreviewObject("RocketBooster");
                }
                break;
            case Variables.LevelType.StaticCarDestroy:
                {
                    SetPreviewObject("Car");
                }
                break;
            case Variables.LevelType.SucideJacket:
                {
                    SetPreviewObject("SucideBooster");
                }
                break;
            case Variables.LevelType.TractorDrive:
                {
                    SetPreviewObject("Tractor");
                }
                break;
            case Variables.LevelType.TrainWreck:
                {
                    SetPreviewObject("Train");
                }
                break;
            case Variables.LevelType.Treadmill:
                break;
            case Variables.LevelType.WaterTarget:
                {
                    SetPreviewObject("WaterTank");
                }
                break;
        }
    }

    void SetPreviewObject(string tag)
    {
        // The first collider in the returned array with a matching tag wins and the loop stops. If
        // none match, previewTarget is left unchanged rather than cleared.
        foreach (Collider col in allColliders)
        {
            if (col.CompareTag(tag))
            {
                SingeltonBase<LevelsPreview>.Instance.previewTarget = col.transform;
                break;
            }
        }
    }
}
