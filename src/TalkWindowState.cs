/*
 * Holds the step state ShowNextSpeech reads and writes; Reset clears speaker and speech but leaves
 * the action, file and animation fields.
 */
using UnityEngine;

public class TalkWindowState  
{
	public string m_LoadFileName = string.Empty;
	public string m_SetAniName = string.Empty;
	public string m_CurTalkPassActionString = "mouseclick";
	public int m_CurTalkPassActionRequireCnt = 0;

	public int m_CharIndex = 0;
	public int m_CharSide = 0;
	public int m_CharState = 0;
	public string m_CharName;

	public string m_Speech;

	public void Reset()
	{
		m_CharIndex = 0;
		m_CharSide = 0;
		m_CharState = 0;
		m_CharName = string.Empty;
		m_Speech = string.Empty;
	}
}
