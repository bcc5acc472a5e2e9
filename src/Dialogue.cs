/*
 * Serializable data for one dialogue entry: type, owner, message, last event name, timeout and
 * priority.
 */
using UnityEngine;

[System.Serializable]
public class Dialogue
{
	public DialogueType dialogueType;

	public string owner = string.Empty;
	public string message = string.Empty;
	public string lastDialogueEvent = string.Empty;
	public float timeout = 0;
	public int priority = 0;
}
