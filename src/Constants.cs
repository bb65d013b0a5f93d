/// <summary>
/// Fixed game data: level targets, hit rewards, level descriptions and prices.
/// </summary>
public static class Constants
{
	// Level points a career level needs, [episode, level]; levels follow Variables.LevelType.
	public static int[,] targetsPerLevel = { { 30, 30, 20, 30, 30, 20, 45, 25, 40, 30, 20, 30, 50, 20, 20 } };

	// Seconds a car or tractor can be driven; career mode raises it.
	public static float driveTime = 30f;

	// Coins a watched rewarded video gives.
	public const int FREE_COINS = 100;

	// Coins each player costs; player 0 is free.
	public static int[] PLAYER_PRICES = { 0, 500, 1000, 2000 };

	public static string[] LEVEL_DESCRIPTION =
	{
		"Knock down the people in the park.",
		"Take the jeep and smash into things.",
		"Launch yourself from the catapult.",
		"Wreck the fuel machines at the gas station.",
		"Grab the jetpack and fly.",
		"Climb the ladder and cause trouble.",
		"Ram the cars driving on the road.",
		"Smash every prop you can find.",
		"Ride the rocket into the city.",
		"Destroy the parked cars.",
		"Wear the explosive vest and blow it all up.",
		"Drive the tractor through the town.",
		"Wreck the train.",
		"Run riot at the treadmill.",
		"Hit the water tank."
	};

	/// <summary>
	/// Level points and XP for each kind of hit.
	/// </summary>
	public static class Rewards
	{
		public const int missile = 20;
		public const int movingCar = 15;
		public const int staticCar = 10;
		public const int train = 25;
		public const int human = 10;
		public const int fuelMachine = 10;
		public const int fireHydrant = 5;
		public const int container = 5;
		public const int fence = 5;
	}
}
