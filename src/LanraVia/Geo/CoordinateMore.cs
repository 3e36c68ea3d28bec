using System.Runtime.CompilerServices;

namespace LanraVia.Geo
{
    /// <summary>
    /// The rarely used part of a Coordinate (Coordinate.More): accuracies in metres and time zone offsets in hours.
    /// </summary>
    public class CoordinateMore
    {
        public double HorizontalAccuracy { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public double VerticalAccuracy { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>Offset of the position's time zone to GMT, hours; 0 when unknown.</summary>
        public double GmtTimezomeOffset { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>Offset of this machine's time zone to GMT, hours.</summary>
        public double CurrentTimezomeOffset { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = System.TimeZoneInfo.Local.GetUtcOffset(System.DateTime.Now).TotalHours;

        /// <summary>The address at the position, when one was looked up (BingCountry, reverse geocoding).</summary>
        public Address Address { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>Slope to the previous position, percent (amount); 0 when unknown.</summary>
        public int Inclination { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>Quality of the GPS fix the position came from.</summary>
        public eGpsFix Fix { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>Name of the GPS receiver the position came from.</summary>
        public string GpsName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CoordinateMore Clone() => (CoordinateMore)MemberwiseClone();
    }
}
