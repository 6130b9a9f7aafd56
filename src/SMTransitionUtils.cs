/*
 * Static helpers for transition timing and sizing: Progress maps elapsed time to a 0 to 1
 * fraction, SmoothProgress eases that fraction, and ToAbsoluteSize turns fractions into whole
 * sizes.
 */
using UnityEngine;

public class SMTransitionUtils
{
 
    public static float SmoothProgress(float startOffset, float duration, float time)
    {
        return Mathf.SmoothStep(0f, 1f, Progress(startOffset, duration, time));
    }

    public static float Progress(float startOffset, float duration, float time)
    {
        // Example: startOffset 1, duration 2 and time 2 give 1 / 2 = 0.5; times before the offset
        // give 0.
        return Mathf.Clamp(time - startOffset, 0f, duration) / duration;
    }

    public static int ToAbsoluteSize(float value, int maxSize)
    {
        // Values up to 1 count as fractions, so 0.5 with maxSize 800 becomes 400; larger values
        // are clamped to maxSize.
        if (value <= 1) value *= maxSize;
        return (int)Mathf.Clamp(Mathf.Floor(value), 0f, maxSize);
    }
}
