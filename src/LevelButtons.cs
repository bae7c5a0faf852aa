using UnityEngine;

public class LevelButtons {

	/// <summary>
	/// "" when the stage is locked, "Play" when it is unlocked without a best time, else the best time.
	/// </summary>
	public static string GetCompletedLevelTime (string level, string suffix) {
		if (PlayerPrefs.GetInt(level + suffix) != 1) {
			return "";
		}
		if (!PlayerPrefs.HasKey(level + suffix + "time")) {
			return "Play";
		}
		return "" + PlayerPrefs.GetInt(level + suffix + "time");
	}
}
