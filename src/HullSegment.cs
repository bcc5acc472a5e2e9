/*
 * Serializable data for one hull segment: its mesh object, an engine flag and debris health.
 */
using UnityEngine;

[System.Serializable]
public class HullSegment
{
    public GameObject meshObject;
    public bool isEngine = false;
    public int debrisHealth = 10;
}
