using UnityEngine;

// Conversation strings, organised by enums to keep it tidy
public enum DialogueType
{
	D_Timeout,
	D_TapSkip,
	/// <summary>
	/// Values follow declaration order from 0, so adding members in the middle shifts any stored
	/// numbers.
	/// </summary>
	D_ObjectiveTriggered
}
