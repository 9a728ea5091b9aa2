/*
 * Checks StaticData's defaults: sound and music 1, mouse counts 3 and size 0.2. It also checks
 * that Clear restores them, that the setters clamp the counts to 1–15 and the size to 0.2–0.6, and
 * that Init sets loaded. The constructor clears first, so every test starts from the defaults.
 */
using Xunit;

// The engine's state is static, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StaticDataTests
{
    public StaticDataTests()
    {
        StaticData.Clear();
    }

    private static void AssertDefaults()
    {
        Assert.Equal((1f, 1f, 3, 3, 0.2f), (StaticData.Sound, StaticData.Music, StaticData.MouseCount, StaticData.MouseOnScreenCount, StaticData.MouseSize));
    }

    [Fact]
    public void FreshInstallHasDefaultsAndClearBringsThemBack()
    {
        AssertDefaults();
        StaticData.Sound = 0;
        StaticData.MouseSize = 0.4f;
        StaticData.Clear();
        AssertDefaults();
    }

    [Fact]
    public void SettersClampToTheirRanges()
    {
        StaticData.MouseCount = 20;
        StaticData.MouseOnScreenCount = 0;
        StaticData.MouseSize = 0.9f;
        // For example, 20 becomes 15, 0 becomes 1 and 0.9 becomes 0.6.
        Assert.Equal((15, 1, 0.6f), (StaticData.MouseCount, StaticData.MouseOnScreenCount, StaticData.MouseSize));
        StaticData.MouseCount = 0;
        StaticData.MouseOnScreenCount = 20;
        StaticData.MouseSize = 0.1f;
        Assert.Equal((1, 15, 0.2f), (StaticData.MouseCount, StaticData.MouseOnScreenCount, StaticData.MouseSize));
    }

    [Fact]
    public void InitSetsLoaded()
    {
        StaticData.Init();
        Assert.True(StaticData.loaded);
    }
}
