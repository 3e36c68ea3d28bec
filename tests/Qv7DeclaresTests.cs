/*
 * Converts a Qv7 GeoGrid and its GeoDatum with ToQvxGeoGrid and checks that every grid and datum
 * field carries over.
 */
using Qv7.Declares;
using Xunit;

// J49: an old Qv7 grid record with its datum converts to the LanraVia projection types.
public class Qv7DeclaresTests
{
    [Fact]
    public void ToQvxGeoGrid_CarriesTheGridAndItsDatum()
    {
        var datum = new GeoDatum { name = "Potsdam", er = 6377397.155, b = 6356078.963, rf = 299.1528128, dx = 598.1, dy = 73.7, dz = 418.2, rx = 0.202, ry = 0.045, rz = -2.455, m = 6.7, info = "Bessel" };
        var grid = new GeoGrid { name = "GK3", prefix = "R", proj = "tmerc", datum = datum, k = 1, lon_0 = 9, x0 = 3500000, epsg_no = 31467 };

        var g = grid.ToQvxGeoGrid();

        // Y0 is expected as 0 because the grid record sets no y0.
        Assert.Equal(("GK3", "R", "tmerc", 1d, 9d, 3500000d, 0d), (g.Name, g.Prefix, g.Proj, g.K, g.Lon_0, g.X0, g.Y0));
        var d = g.Datum;
        Assert.Equal(("Potsdam", 6377397.155, 6356078.963, 299.1528128, 598.1, 73.7, 418.2), (d.Name, d.Er, d.B, d.Rf, d.Dx, d.Dy, d.Dz));
        Assert.Equal((0.202, 0.045, -2.455, 6.7, "Bessel"), (d.Rx, d.Ry, d.Rz, d.M, d.Info));
    }
}
