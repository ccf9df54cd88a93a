/// <summary>
/// Level tables in the form Drive records them: coins and trees as rows {x, y, z}, and each
/// level's platforms as rows {scale, x, y, angle}.
/// </summary>
public class Levels {
	public static double[,] TEMP_COINS = {
		{40, 1, 0},
		{60, 3, 0},
		{80, 5, 0},
	};

	public static double[,] TEMP_TREES = {
		{50, 2, 0},
		{90, 6, 0},
	};

	static double[,] level1 = {
		{1, 25, 0, 0},
		{1, 74, 3, 7},
		{1.1, 126, 6, 0},
	};

	// One level is made by hand; every level plays it.
	public static double[,] getLevel(int level) {
		return level1;
	}
}
