/*
 * Accepts a message type and text and discards both, so calls have no effect.
 */
using UnityEngine;


public static class DebugMessageManager
{	
	public static void DebugMessage(DEBUGMESSAGETYPE _MessageType, string _Message)
	{
	}
}
