/// <summary>
/// Game state shared between scenes for this run (not saved).
/// </summary>
public static class Variables
{
	// CAREERMODE comes first: it is the default mode.
	public enum ModeType { CAREERMODE, FREEMODE, KILLERMODE }

	public enum LevelType { Humans, CarDrive, Catapult, GasStation, Jetpack, Ladder, MovingCarDestroy, PropsDestruction, Rocket, StaticCarDestroy, SucideJacket, TractorDrive, TrainWreck, Treadmill, WaterTarget }

	public enum GameObjectType { FuelMachine, FireHydrant, Container, Fence }

	public static ModeType currentModeType;
	public static LevelType currentLevelType;
	public static int currentMissionCount;
	public static bool isLevelComplete;
	public static bool effectAnimationCompleted = true;
	public static int currentGift;
	public static int selectedTextureIndex;
	// Which button asked for the rewarded video, so the reward matches it.
	public static bool isGiftBtnSource;
	public static bool isTextureUnlockBtnSource;
	public static bool isFreeCoinsBtnSource;
	// True when the store flow was started by the restore button, false for unlock-all.
	public static bool isBtnRestoreSource;
	public static bool neverRateUs;
}
