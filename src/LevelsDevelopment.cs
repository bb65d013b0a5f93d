/*
 * Spawns the data prefabs for the current level at the world origin when the scene starts. Free
 * mode sets currentLevel to -1 and spawns freeModeData. Career mode spawns the prefab indexed by
 * currentLevel plus levelsModeData. Other combinations of the CareerMode flag and mode type spawn
 * nothing.
 */
using UnityEngine;

public class LevelsDevelopment : MonoBehaviour
{
    public GameObject[] allLevelsData;
    public GameObject freeModeData;
    public GameObject levelsModeData;
    [HideInInspector] public GameObject currentLevelData;

    void Awake()
    {

    }
    void Start()
    {
        GetData();
    }

    void Update()
    {

    }
    void GetData()
    {
        if (!SingletonForScripts<Refrences>.Instance.CareerMode && Variables.currentModeType == Variables.ModeType.FREEMODE)
        {
            UserPrefs.currentLevel = -1;
            currentLevelData = Instantiate(freeModeData, Vector3.zero, Quaternion.identity) as GameObject;
        }
        else if (SingletonForScripts<Refrences>.Instance.CareerMode && Variables.currentModeType == Variables.ModeType.CAREERMODE)
        {
            // UserPrefs.currentLevel must lie between 0 and allLevelsData.Length - 1, otherwise
            // the array access throws.
            currentLevelData = Instantiate(allLevelsData[UserPrefs.currentLevel], Vector3.zero, Quaternion.identity) as GameObject;
            Instantiate(levelsModeData, Vector3.zero, Quaternion.identity);
        }
    }
}
