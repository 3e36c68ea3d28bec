using System.Runtime.CompilerServices;
using System.Text;

namespace LanraVia
{
    public class Credits
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CreditList()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Additional credits and copyrights:");
            sb.AppendLine("- Eto C# UI-SDK");
            sb.AppendLine("      © 2011-2018 Alex Sample. All Rights Reserved");
            sb.AppendLine("      © 2012-2013 Robin Example. All Rights Reserved");
            sb.AppendLine("- Itinero routing © Chris Placeholder https://www.itinero.tech");
            sb.AppendLine("- Graphopper routing, © Graphopper GmbH https://www.graphhopper.com");
            sb.AppendLine("- Mapdata © OpenStreetMaps https://www.openstreetmap.org");
            sb.AppendLine("- Geocoding © Nominatim https://nominatim.openstreetmap.org");
            sb.AppendLine("- Weather © OpenWeatherMap https://openweathermap.org");
            // AppendLine ends every line with Environment.NewLine, so the returned text ends with
            // a line break too.
            return sb.ToString();
        }
    }
}
