// The game's shared settings, read and written by the scripts.
public static class Constants {
	public static int LevelSelected = 1;
	public static bool SelfDead;
	public static int targetKills;
	public static int timeRemaining;
	public static bool fireEnabled = true;
	public static bool zoom;
	public static float senstivity = 0.5f;
	public static bool gamepause;
	public static bool gamecomplete;
	public static bool gameover;
}
