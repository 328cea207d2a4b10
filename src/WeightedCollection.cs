/*
 * Combines several named ProgressTracker entries into one overall percentage, weighting each entry
 * by its maximum value.
 */
using System;
using System.Collections.Generic;

internal sealed class WeightedCollection
{
    private Dictionary<string, ProgressTracker> entries = new Dictionary<string, ProgressTracker>();

    public WeightedCollection()
    {
    }

    public Dictionary<string, ProgressTracker> GetEntries()
    {
        return this.entries;
    }

    public float GetWeightedPercent()
    {
        float f1 = 0f;
        float f2 = 0f;
        foreach (ProgressTracker progress in this.entries.Values)
        {
            if (progress != null)
            {
                f1 += progress.GetMaximumValue();
                // The current value is treated as a percentage of each entry. Example: weights 100
                // and 300 at 50% and 100% give (50 + 300) / 400, which is 87.5.
                f2 += progress.GetMaximumValue() * progress.GetCurrentValue() / 100;
            }
        }
        // No entries, only null entries, or a total weight of zero or less yield 0 instead of a
        // division by zero.
        if (f1 <= 0)
        {
            return 0f;
        }
        return (float)Math.Min(100f, f2 * 100 / f1);
    }

    public ProgressTracker this[string key]
    {
        get
        {
            // Reading a missing key throws KeyNotFoundException; assigning adds the key or
            // replaces its value.
            return this.entries[key];
        }
        set
        {
            (this.entries)[key] = value;
        }
    }

    public void ClearEntries()
    {
        this.GetEntries().Clear();
    }

    public void ResetWeights()
    {
        // Zeroes progress but keeps the keys and weights.
        foreach (ProgressTracker progress in this.entries.Values)
        {
            if (progress != null)
            {
                progress.SetCurrentValue(0);
            }
        }
    }
}
