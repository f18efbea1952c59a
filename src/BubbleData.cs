/*
 * Holds min/max ranges, stored as x and y, for bubble motion.
 */
using UnityEngine;

[System.Serializable]
public class BubbleData
{
    public Vector2 rangeSpeed;
    public Vector2 rangeZigzagAmplitude;
    public Vector2 rangeZigzagFrequency;
}
