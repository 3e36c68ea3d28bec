/*
 * Tests the float and integer geometry types of Pe: point in polygon, bounds, the circle through
 * three points, the ellipse from a covariance, and rotated rectangles.
 */
using Pe;
using Xunit;

// J48: the 2-D geometry kit of src/Pe.
public class PeGeometryTests
{
    [Fact]
    public void PolygonContainsPointAndBounds()
    {
        var square = new List<FloatPoint> { new(0, 0), new(4, 0), new(4, 4), new(0, 4) };
        Assert.True(square.ContainsPoint(2, 2));
        Assert.False(square.ContainsPoint(5, 2));
        // With only two points, (1,0) lies on the single edge and is not counted as inside.
        Assert.False(square.Take(2).ToList().ContainsPoint(1, 0));
        FloatRect b = square.GetBounds();
        Assert.Equal((0f, 0f, 4f, 4f), (b.X, b.Y, b.GetRight(), b.GetBottom()));
        Assert.True(square.IsAxisAlignedRectangle());

        var triangle = new List<IntPoint> { new(0, 0), new(10, 0), new(0, 10) };
        Assert.True(triangle.ContainsPoint(2, 2));
        Assert.False(triangle.ContainsPoint(8, 8));
        IntRect ib = triangle.GetBounds();
        Assert.Equal((0, 0, 10, 10), (ib.X, ib.GetTop(), ib.GetRight(), ib.GetBottom()));
        Assert.False(triangle.IsAxisAlignedRectangle());
        // An empty list gives bounds whose right edge is 0.
        Assert.Equal(0, new List<IntPoint>().GetBounds().GetRight());
    }

    [Fact]
    public void CircleThroughThreePoints()
    {
        var unit = new FloatCircle(new FloatPoint(1, 0), new FloatPoint(0, 1), new FloatPoint(-1, 0));
        Assert.Equal((0f, 0f, 1f), (unit.X, unit.Y, unit.Radius));
        // Worked check: (5,7), (7,3) and (2,-2) are offset (3,4), (5,-0) and (0,-5) from (2,3),
        // all 5 away.
        var c = new FloatCircle(new FloatPoint(5, 7), new FloatPoint(7, 3), new FloatPoint(2, -2));
        Assert.Equal(2, c.X, 4);
        Assert.Equal(3, c.Y, 4);
        Assert.Equal(5, c.Radius, 4);
    }

    [Fact]
    public void EllipseFromCovariance()
    {
        // The arguments read as xx, xy, yy. Variances 4 and 1 give standard deviations 2 and 1,
        // and the sizes 8 and 4 are four times those. The angle is 0 because the larger variance
        // lies along x.
        FloatEllipse e = FloatEllipse.FromCovariance(4, 0, 1, new FloatPoint(1, 2), out bool valid);
        Assert.True(valid);
        Assert.Equal((8f, 4f, 0f), (e.Size.GetWidth(), e.Size.GetHeight(), e.Angle));
        DrawingEllipse drawn = (DrawingEllipse)e;
        Assert.Equal(new FloatPoint(1, 2), drawn.Center);
        // With the larger variance on y the angle becomes 90.
        Assert.Equal(90f, FloatEllipse.FromCovariance(1, 0, 4, default, out _).Angle);
        // The matrix [[1,1],[1,1]] is singular, with one eigenvalue 0, so valid is false.
        FloatEllipse.FromCovariance(1, 1, 1, default, out valid);
        Assert.False(valid);
        // A 3x2 array is not a square 2x2 matrix and is rejected.
        Assert.Throws<ArgumentException>(() => FloatEllipse.FromCovarianceMatrix(new double[3, 2]));
    }

    [Fact]
    public void RotatedRectangleCornersAndBounds()
    {
        // Converting the 4x2 rectangle gives centre (2,1). Turning it 90 degrees about that centre
        // makes it 2 wide and 4 high, so the bounds are x 1..3 and y -1..3.
        RotatedRect r = new FloatRect(0, 0, 4, 2);
        Assert.Equal(new FloatPoint(2, 1), r.Center);
        r.Angle = 90;
        FloatRect b = r.GetBounds();
        Assert.Equal(1, b.X, 4);
        Assert.Equal(-1, b.Y, 4);
        Assert.Equal(3, b.GetRight(), 4);
        Assert.Equal(3, b.GetBottom(), 4);
        Assert.False(r.IsEmpty);
        // A default RotatedRect has no size and counts as empty.
        Assert.True(default(RotatedRect).IsEmpty);
    }
}
