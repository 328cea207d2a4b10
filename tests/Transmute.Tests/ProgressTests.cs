using Xunit;

public class ProgressTests
{
    [Fact]
    public void WeightedPercentCountsEachEntryByItsMaximum()
    {
        WeightedCollection progress = new WeightedCollection();
        progress["import"] = new ProgressTracker(100f, 50f);
        progress["export"] = new ProgressTracker(300f, 100f);
        progress["skipped"] = null;
        Assert.Equal(87.5f, progress.GetWeightedPercent());

        progress.ResetWeights();
        Assert.Equal(0f, progress.GetWeightedPercent());
        Assert.Equal(300f, progress["export"].GetMaximumValue());
    }
}
