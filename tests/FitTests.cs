/*
 * Builds FIT files in memory with FitWriter, writes them to a temp directory and reads them with
 * FitManager. The checks are that a two-lap activity becomes one TrackEx with one segment per lap
 * and decoded sensor values, and that a broken file CRC is only printed to Console while the
 * points are still read. Dispose removes the directory.
 */
using LanraVia.Db;
using QvFit;
using Xunit;

// 002 FIT import (J30). In the "Program" collection because it reads what the import prints (Console).
[Collection("Program")]
public class FitTests : IDisposable
{
    readonly string _dir = Directory.CreateTempSubdirectory("fit").FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    // A FIT file byte by byte: 14-byte header, definition and data messages, file CRC-16.
    class FitWriter
    {
        readonly MemoryStream _d = new MemoryStream();
        readonly Dictionary<int, int[]> _defs = new Dictionary<int, int[]>();
        /// <summary>
        /// The size depends on the low 5 bits of the base type: 0x84 gives 4, so 2 bytes; 0x85 and
        /// 0x86 give 4 bytes; 0x01 and 0x02 give 1 byte.
        /// </summary>
        static int Size(byte type) => (type & 0x1F) switch { 3 or 4 => 2, 5 or 6 => 4, _ => 1 };
        public void Def(int local, ushort global, params (byte num, byte type)[] fields)
        {
            // 0x40 marks a definition message, followed by a reserved byte and architecture 0
            // (little endian).
            _d.WriteByte((byte)(0x40 | local)); _d.WriteByte(0); _d.WriteByte(0);
            Put(_d, global, 2); _d.WriteByte((byte)fields.Length);
            foreach (var (num, type) in fields) { _d.WriteByte(num); _d.WriteByte((byte)Size(type)); _d.WriteByte(type); }
            // Field sizes are remembered per local type so that Data writes each value with the
            // width its definition declared.
            _defs[local] = Array.ConvertAll(fields, f => Size(f.type));
        }
        public void Data(int local, params long[] values)
        {
            _d.WriteByte((byte)local);
            // Values must follow the definition's field order; more values than fields would
            // overrun the size array.
            for (int i = 0; i < values.Length; i++) Put(_d, values[i], _defs[local][i]);
        }
        public byte[] ToArray()
        {
            var f = new MemoryStream();
            // Header: size 14, protocol and profile version, the data length in 4 bytes, ".FIT",
            // then a CRC over these 12 bytes.
            f.WriteByte(14); f.WriteByte(0x20); Put(f, 2132, 2); Put(f, _d.Length, 4);
            f.Write(System.Text.Encoding.ASCII.GetBytes(".FIT")); Put(f, Crc(f.ToArray()), 2);
            // The file CRC covers the header and all data and is written last.
            _d.WriteTo(f); Put(f, Crc(f.ToArray()), 2);
            return f.ToArray();
        }
        /// <summary>
        /// Writes the low byte first (little endian).
        /// </summary>
        static void Put(Stream s, long v, int size) { for (int i = 0; i < size; i++) s.WriteByte((byte)(v >> 8 * i)); }
        static ushort Crc(byte[] b)
        {
            ushort crc = 0;
            // Bitwise CRC-16 with the reflected polynomial 0xA001, starting from 0.
            foreach (var x in b) { crc ^= x; for (int k = 0; k < 8; k++) crc = (ushort)((crc & 1) != 0 ? crc >> 1 ^ 0xA001 : crc >> 1); }
            return crc;
        }
    }

    static readonly DateTime T0 = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// FIT semicircles: degrees × 2^31 / 180.
    /// </summary>
    static long Semi(double deg) => (long)Math.Round(deg * 2147483648.0 / 180);
    /// <summary>
    /// Seconds since the FIT epoch written in this line.
    /// </summary>
    static long Time(DateTime utc) => (long)(utc - new DateTime(1989, 12, 31, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;

    // Two laps of two records each: time, lat, lon, altitude (m*5+2500), heart rate, speed (mm/s), temperature, pressure (Pa).
    static byte[] Activity()
    {
        var w = new FitWriter();
        // Record fields: timestamp 253, lat 0, lon 1, altitude 2, heart rate 3, speed 6,
        // temperature 13 and 91. Message 19 carries a timestamp and field 9.
        w.Def(0, 20, (253, 0x86), (0, 0x85), (1, 0x85), (2, 0x84), (3, 0x02), (6, 0x84), (13, 0x01), (91, 0x86));
        w.Def(1, 19, (253, 0x86), (9, 0x86));
        for (int i = 0; i < 4; i++)
        {
            // Altitude is stored as (400+i)×5+2500, so it decodes to 400+i m; i = 3 gives 403.
            w.Data(0, Time(T0.AddSeconds(10 * i)), Semi(47.5 + 0.001 * i), Semi(8.25), (400 + i) * 5 + 2500, 120 + i, 2500, 21, 95000 + i);
            // A lap message after every second record splits the four records into two laps.
            if (i % 2 == 1) w.Data(1, Time(T0.AddSeconds(10 * i)), 22200);
        }
        return w.ToArray();
    }

    string Write(string name, byte[] bytes)
    {
        string file = Path.Combine(_dir, name);
        File.WriteAllBytes(file, bytes);
        return file;
    }

    [Fact]
    public async Task J30_ReadsActivityWithTwoLapsAsTrackOfTwoSegments()
    {
        var fm = new FitManager();
        await fm.ReadFit(Write("run.fit", Activity()));
        Assert.Null(fm.Error);
        var track = Assert.IsType<TrackEx>(Assert.Single(fm.Marks));
        Assert.Equal("run", track.Mark.Name);
        Assert.Equal(2, track.Track.Count);
        Assert.Equal(4, track.PointsCount);
        // The last point of the second lap is record i = 3: latitude 47.503, 403 m, heart rate
        // 123, pressure 95003, time T0+30 s.
        var p = track.Track[1].Cast<Trackpoint>().Last();
        Assert.Equal(47.503, p.Lat, 6);
        Assert.Equal(8.25, p.Lon, 6);
        Assert.Equal(403, p.Alt, 3);
        Assert.Equal(123, p.HeartBeatsPerMinute);
        Assert.Equal(9.0, p.Speed, 3);          // 2.5 m/s in km/h
        Assert.Equal(21, p.Temperature);
        Assert.Equal(95003f, p.Pressure);
        Assert.Equal(T0.AddSeconds(30), p.Datetime.ToUniversalTime());
        Assert.Contains("Lap 2:", track.Mark.Info);
    }

    [Fact]
    public async Task J30_BrokenCrcIsReportedAndTheTrackStillRead()
    {
        var bytes = Activity();
        // Flipping the last byte breaks the file CRC and nothing else.
        bytes[^1] ^= 0xFF;
        var output = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(output);
        var fm = new FitManager();
        try
        {
            await fm.ReadFit(Write("broken.fit", bytes));
        }
        finally
        {
            // Console output is restored in finally so that a failing read does not leave it
            // redirected for later tests.
            Console.SetOut(stdout);
        }
        Assert.Contains("Integrity Check Failed " + Path.Combine(_dir, "broken.fit"), output.ToString());
        Assert.Null(fm.Error);
        Assert.Equal(4, ((TrackEx)fm.Marks[0]).PointsCount);
    }
}
