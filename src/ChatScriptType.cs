/// <summary>
/// NPC ids of the notice talk (see NPCTYPE).
/// </summary>
public static class ChatScriptType
{
	public const int GOTCHA = (int)NPCTYPE.YABAWE;
}
