/*
 * Reads the first-two-levels preference, which is 0 when it was never set.
 */
using UnityEngine;

public class PreferenceManager {
	public const string GamePlayFirstTwoLevels = "GamePlayFirstTwoLevels";

	public static int getGamePlayFirstTwoLevels () {
		return PlayerPrefs.GetInt (GamePlayFirstTwoLevels);
	}
}
