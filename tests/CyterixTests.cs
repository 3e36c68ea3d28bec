using LanraVia.Cyterix;
using SQLite;
using Xunit;

// J16: a Mapsforge render theme imported into a vector map (.cyterix) and applied to the map's items; the vector
// line blob format.
public class CyterixTests
{
    const string Theme = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<rendertheme xmlns=""http://mapsforge.org/renderTheme"" version=""5"" map-background=""#f8f8f8"">
  <rule e=""way"" k=""highway"" v=""primary|secondary"">
    <line stroke=""#ff0000"" stroke-width=""1.5"" stroke-dasharray=""3,0"" />
  </rule>
  <rule e=""way"" k=""landuse"" v=""forest""><area fill=""#8000ff00"" /></rule>
  <rule e=""node"" k=""amenity"" v=""bar"">
    <caption k=""name"" font-size=""12"" fill=""#000000"" />
    <symbol src=""assets:symbols/bar.svg"" />
  </rule>
</rendertheme>";

    [Fact]
    public void J16_ThemeImportedIntoVectorMap_StylesTheItemsByTheirTags()
    {
        var dir = Directory.CreateTempSubdirectory("cyterix").FullName;
        var icon = new byte[] { 1, 2, 3 };
        File.WriteAllBytes(Path.Combine(dir, "bar.png"), icon);
        File.WriteAllText(Path.Combine(dir, "mytheme.xml"), Theme);
        var conn = new SQLiteConnectionEx(Path.Combine(dir, "map.cyterix"), false);
        conn.CreateTable<StyleTags>();
        conn.InsertAll(new[] { new StyleTags { Id = 1, Tags = "highway=primary,layer=1" }, new StyleTags { Id = 2, Tags = "amenity=bar" },
            new StyleTags { Id = 3, Tags = "landuse=forest" }, new StyleTags { Id = 4, Tags = "amenity=charging_station" } });
        var map = new VectorMap(conn);
        Assert.True(map.OpenForRead().Result);

        var file = Path.Combine(dir, "mytheme.xml");
        new RenderThemeEx(file, File.ReadAllText(file), name => File.ReadAllBytes(Path.Combine(dir, name))).Save(map);
        // A theme that does not parse is refused and leaves the stored one alone.
        Assert.ThrowsAny<Exception>(() => new RenderThemeEx(file, "<rendertheme><rule", n => null).Save(map));

        var stored = conn.Query<RenderTheme>("SELECT * FROM RenderTheme", false).Single();
        Assert.Equal("mytheme", stored.Name);
        var rt = new RenderThemeEx(conn.Query<StyleTags>("SELECT * FROM StyleTags", false).ToList());
        rt.SetRenderTheme(stored);
        Assert.Equal(unchecked((int)0xFFF8F8F8), rt.BackColor);

        // Line: stroke with the theme's width x 2.8, dash 0 made 1, draw order lifted 100 by layer=1.
        var road = rt.GetStyleRender(new Line { StyleId = 1 }).Styles.Single();
        Assert.Equal((unchecked((int)0xFFFF0000), 4.2f, 10101), (road.Color, road.Size, road.Draworder));
        Assert.Equal(new[] { 3, 1 }, road.Dashes);
        var forest = rt.GetStyleRender(new Line { StyleId = 3 }).Styles.Single();
        Assert.Equal((unchecked((int)0x8000FF00), 1, 1002), (forest.Color, forest.Flagstyle, forest.Draworder));

        // Point: its icon from the stored icons, the caption below it; as a waypoint it carries the icon.
        var bar = new Poi { StyleId = 2, Label = "name=Zum Loewen", Info = "amenity=bar", Lat = 48, Lon = 11 };
        Assert.Equal(icon, rt.GetStyleIconPoi(bar));
        var caption = rt.GetStyleRender(bar).Styles.Single(s => s.Flagstyle == 2);
        Assert.Equal(("name", 29988), (caption.K, caption.Draworder));
        var wp = bar.ToWP("http://127.0.0.1/bar", rt);
        Assert.Equal(("Zum Loewen", Convert.ToBase64String(icon), 1), (wp.Name, wp.Symbol, wp.Flagstyle));
        Assert.EndsWith("More information online: http://127.0.0.1/bar", wp.Info);

        // A style id the map does not know gets the visible default, flagged unknown.
        var unknown = rt.GetStyleRender(new Line { StyleId = 77 });
        Assert.True(unknown.Unknown);
        Assert.Equal(new[] { 1, 1 }, unknown.Styles.Single().Dashes);

        // POI filters: styles containing a keyword; the charging group has its keyword.
        Assert.Equal(new[] { 2 }, Pois.GetStylePoiFilter("amenity=bar", map));
        Assert.Equal(new[] { 4 }, Pois.GetStylePoiFilter(Pois.PoiGroup.E_Charging, map));
    }

    [Fact]
    public void J16_ListLatLon_PackedAndUnpacked_WithRingSeparators()
    {
        var rings = new ListLatLon
        {
            new LatLon { Lat = 48.5f, Lon = 11.25f }, new LatLon { Lat = 48.75f, Lon = 11.5f }, LatLon.Empty,
            new LatLon { Lat = 47f, Lon = 10f }
        };
        var bytes = rings.ToBytesArray();
        Assert.Equal(32, bytes.Length);

        var back = ListLatLon.CreateFromBytes(bytes);
        Assert.Equal(new[] { 48.5f, 48.75f, 47f }, back.Select(p => p.Lat));
        Assert.Equal(new[] { 11.25f, 11.5f, 10f }, back.Select(p => p.Lon));
        Assert.Equal(new[] { 0, 2, 3 }, back.OuterInnerIdx);
        Assert.Equal(new[] { 11.25f, 11.5f }, new Line { Coords = new ListLatLon { rings[0], rings[1] }.ToBytesArray() }.LatLons.Select(p => p.Lon));
        Assert.Empty(ListLatLon.CreateFromBytes(null));
    }
}
