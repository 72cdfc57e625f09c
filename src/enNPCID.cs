/// <summary>
/// NPC ids of the notice talk (see NPCTYPE).
/// </summary>
public static class enNPCID
{
	public const int UPGRADE_NPC = (int)NPCTYPE.BLACKSMITH;
}
