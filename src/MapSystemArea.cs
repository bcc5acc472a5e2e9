/*
 * Serializable record of a map area: its name, map and line objects, and status flags.
 */
using UnityEngine;

[System.Serializable]
public class MapSystemArea {

	public string areaName = "Insert name";
	public GameObject mapObject;
	public GameObject lineObject;
	public bool currentArea = false;
	public bool nextArea = false;
	public bool discovered = false;
}
