using SylaNor.Maps.Scene.RTree;
using Xunit;

// J53: label boxes placed on the map are tested against the ones placed before.
public class RTreeOverlapTests
{
    [Fact]
    public void IsOverlap_FindsAnOverlappingLabelAndStoresOneThatIsFree()
    {
        var r = new RTreeOverlap();
        Assert.False(r.IsOverlap(10, 10, 4, 2, "a", RTreeOverlap.eCheckMode.None));   // 8..12 x 9..11, stored
        Assert.True(r.IsOverlap(13, 10, 4, 2, "b", RTreeOverlap.eCheckMode.None));    // 11..15 meets it
        Assert.False(r.IsOverlap(20, 10, 4, 2, "c", RTreeOverlap.eCheckMode.None));   // 18..22 is free
        Assert.True(r.IsOverlap(19, 10, 2, 2, "d", RTreeOverlap.eCheckMode.None));    // so "c" was stored

        // OnlySelf passes over boxes of the same ident, NoSelf over those of other idents.
        Assert.False(r.IsOverlap(20, 10, 1, 1, "c", RTreeOverlap.eCheckMode.OnlySelf, add: false));
        Assert.False(r.IsOverlap(10, 10, 1, 1, "x", RTreeOverlap.eCheckMode.NoSelf, add: false));
    }
}
