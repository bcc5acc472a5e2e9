/*
 * Computes the experience needed for a level from a geometric curve.
 */
using UnityEngine;

[System.Serializable]
public class Leveling
{
    int level1exp = 100;
    float expScaling = 1.35f;

    public virtual int ExperienceNeeded(int level)
    {
        float levelTemp = level;
        // For level 1 this is 100*1.35 + 100*1/2 = 185, which floors to 185.
        float e = (level1exp * Mathf.Pow(expScaling, (levelTemp))) + (level1exp * Mathf.Pow(expScaling, (levelTemp - 1)) / 2);
        return Mathf.FloorToInt(e);
    }
}
