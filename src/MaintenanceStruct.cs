using UnityEngine;

public class MaintenanceStruct
{
	//array로 줌.
	//현재 서버 상태.  0 입장불가. 1 입장가능.
	public int ServerState;

	/// <summary>
	/// Kept as text, with no parsing shown here.
	/// </summary>
	public string LimitEnterBundleVersion;

	//maintenance message
	public string[] MaintenanceMessage = new string[3];
}
