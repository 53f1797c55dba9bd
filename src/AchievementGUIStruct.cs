/*
 * Holds one achievement progress slider row: label, description and range.
 */
using UnityEngine;

public class AchievementGUIStruct
{
    public string Name = string.Empty;
    public string description = string.Empty;

    public float min;

    public float max = 100f;

    public float val = 50f;
}
