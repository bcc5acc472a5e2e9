/*
 * Empty component whose only member is a parameterless public constructor.
 */
using UnityEngine;

public class PlayerAutoPilot : MonoBehaviour {

	public PlayerAutoPilot()
	{
	}
}
