using Xunit;

public class ResourceTests
{
    [Fact]
    public void Resources7KeysLookUpThroughTheEmbeddedResources()
    {
        // r6180 is the backup reminder's key; r1413 (CoordinateBox) has no value in the first commit.
        Assert.Null(QvLoc.Resources.Resources7.r6180);
        Assert.Null(QvLoc.Resources.Resources7.r1413);
        Assert.NotNull(QvLoc.Resources.Resources7.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.InvariantCulture, true, false));
    }
}
