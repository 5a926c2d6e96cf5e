/*
 * Tests the loading of the animation-effect table and the types built on its rows. AFCfg reads the
 * test/af_test asset, and the tests check its lookups by animation name and by index. AFCfg2
 * groups the rows by category, AFPool steps through them as a wrapping cursor, and AFCfgMgr
 * registers whole tables under an aniform index. Each test loads the asset again through LoadTest.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class AFTableTests
{
    /// <summary>
    /// The load is asserted here, so any test using this helper stops at once if test/af_test fails
    /// to load.
    /// </summary>
    private static AFCfg LoadTest()
    {
        AFCfg cfg = new AFCfg();
        Assert.True(cfg.Load("test/af_test"));
        return cfg;
    }

    [Fact]
    public void LoadGivesTheRowsByAnimationNameWithListsSplitOnSemicolons()
    {
        AFPrototype tap = LoadTest().GetByAnimationName("tap1");
        Assert.Equal(AFPrototype.TrigType.AnimTrigFX, tap.trigType);
        // The expected arrays hold one entry per semicolon-separated item, kept in file order.
        Assert.Equal(new[] { "fx_a", "fx_b" }, tap.fxNames);
        Assert.Equal(new[] { 0.5f, 0.25f }, tap.fxDelays);
        Assert.Equal(5, tap.layer);
        Assert.True(tap.IsTapAttack());
    }

    [Fact]
    public void RowsTakeTheirTrigTypeDelaysAndLayerByTheRules()
    {
        AFCfg cfg = LoadTest();
        // common1 has at least three effect names, and the test expects three delays with only the
        // first nonzero, so missing delays are filled with 0. Its layer comes back as -1.
        AFPrototype padded = cfg.GetByAnimationName("common1");
        Assert.Equal(AFPrototype.TrigType.FX, padded.trigType);
        Assert.Equal(new[] { 0.5f, 0f, 0f }, padded.fxDelays);
        Assert.Equal(-1, padded.layer);
        Assert.False(padded.IsTapAttack());
        AFPrototype cut = cfg.GetByAnimationName("common2");
        Assert.Equal(AFPrototype.TrigType.Invalid, cut.trigType);
        Assert.Equal(new[] { 1f }, cut.fxDelays);
        Assert.Equal(4, cut.layer);
        // An empty trigger string maps to Invalid, which is the type common2 also ends up with.
        Assert.Equal(AFPrototype.TrigType.Invalid, AFPrototype.StringToFXTrigType(""));
    }

    [Fact]
    public void TheFirstRowOfAnAnimationWinsAndIndexesOutOfRangeGiveNull()
    {
        AFCfg cfg = LoadTest();
        // The count of 3 and fx_c as common1's third name are what this test ties to the
        // first-row-wins rule.
        Assert.Equal(3, cfg.Count);
        Assert.Equal("fx_c", cfg.GetByAnimationName("common1").fxNames[2]);
        Assert.Equal("tap1", cfg.GetByIndex(0).animationName);
        // Valid indexes run from 0 to Count-1. The values 3 and -1 lie just outside on each side
        // and give null.
        Assert.Null(cfg.GetByIndex(3));
        Assert.Null(cfg.GetByIndex(-1));
    }

    [Fact]
    public void AMissingAssetGivesFalseAndAnEmptyTable()
    {
        AFCfg cfg = LoadTest();
        // The load runs on a table that already holds rows. It returns false and leaves the table
        // empty, not holding the old rows.
        Assert.False(cfg.Load("test/missing"));
        Assert.Equal(0, cfg.Count);
        Assert.Null(cfg.GetByAnimationName("tap1"));
        // The manager's Load still returns a table, with zero rows, when the asset is missing.
        Assert.Equal(0, AFCfgMgr.Load("test/missing").Count);
    }

    [Fact]
    public void AFCfg2GroupsByCategoryInFileOrder()
    {
        AFCfg2 groups = new AFCfg2(LoadTest().GetAll());
        // Categories come in the order they first appear, and tap1 is row 0, so TapAttack comes
        // first.
        Assert.Equal(new[] { "TapAttack", "Attack" }, groups.GetCategories());
        Assert.Equal(new[] { "common1", "common2" }, groups.GetByCategory("Attack").Select(p => p.animationName));
        Assert.Null(groups.GetByCategory("Defence"));
    }

    [Fact]
    public void AFPoolStepsAndWrapsBothWays()
    {
        AFPool pool = new AFPool(LoadTest().GetAll());
        // Starting on row 0, ToPrev wraps to the last row, common2. ToNext then wraps forward to
        // tap1 and moves on to common1.
        pool.ToPrev();
        Assert.Equal("common2", pool.Current().animationName);
        pool.ToNext();
        Assert.Equal("tap1", pool.Current().animationName);
        pool.ToNext();
        Assert.Equal("common1", pool.Current().animationName);
        // With no rows, stepping either way does not throw and Current stays null.
        AFPool empty = new AFPool(new List<AFPrototype>());
        empty.ToPrev();
        Assert.Null(empty.Current());
        empty.ToNext();
        Assert.Null(empty.Current());
    }

    [Fact]
    public void AFCfgMgrFindsRowsByAniformIndex()
    {
        // Get needs both the registered index and a name that is in the table. The entry is
        // removed at the end so the static Instance does not carry it into other tests.
        AFCfgMgr.Instance.Add(100, AFCfgMgr.Load("test/af_test"));
        Assert.Equal("tap1", AFCfgMgr.Instance.Get(100, "tap1").animationName);
        Assert.Null(AFCfgMgr.Instance.Get(100, "special"));
        Assert.Null(AFCfgMgr.Instance.Get(101, "tap1"));
        AFCfgMgr.Instance.Remove(100);
    }
}
