/// <summary>
/// Level numbers and tags shared by the scripts; Selected_Level is set by whoever starts a level.
/// </summary>
public static class Constants {
	public static int Selected_Level = 1;
	public const int superMoveTutorial = 5;
	public const int MagicMoveTutorial = 7;
	public const int goToSleepLevel = 10;
	public const string TANK3D_TAG_PLAYER = "Player";
}
