/// <summary>
/// NGUI_ID numbers of the battle stage (6000-6099).
/// </summary>
public enum NGUIID
{
	GameRoomRoot = 6000,
	BGUIPanel = 6001,
	PauseButton = 6002,
	Play2XButton = 6003,
	PlaySpeedX1 = 6004,
	PlaySpeedX2 = 6005,
	PlaySpeedX4 = 6006
}
