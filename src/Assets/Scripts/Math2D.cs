using UnityEngine;

public static class Math2D
{
    /// <summary>
    /// The distance between two values
    /// </summary>
    public static float GetRange(float a, float b)
    {
        return Mathf.Abs(a - b);
    }

    /// <summary>
    /// Maps a value from one range to another, linearly
    /// </summary>
    public static float Map(float value, float fromLow, float fromHigh, float toLow, float toHigh)
    {
        return toLow + (value - fromLow) * (toHigh - toLow) / (fromHigh - fromLow);
    }
}
