using System;
using LanraVia.Live.InReach;
using LanraVia.Live.QVTG;
using LanraVia.Live.Spot;

namespace LanraVia.Live
{
    /// <summary>Creates the live tracker that serves a live waypoint's Source ("Spot,..", "InReach,..", "QV_TrackingGateway,..").</summary>
    public static class LiveLocationFactory
    {
        static GlobalstarSpot _spot;
        static InReach.InReach _inReach;

        /// <summary>The service named by the first field of the source; false when it names none.</summary>
        public static bool TryGetServer(string source, out eLiveLocationServer server)
        {
            server = eLiveLocationServer.Spot;
            var first = source?.Split(',')[0];
            return !string.IsNullOrEmpty(first) && Enum.TryParse(first, false, out server) && Enum.IsDefined(typeof(eLiveLocationServer), server);
        }

        /// <summary>The tracker of the given service: one for all SPOT and inReach feeds (they keep their last answers and
        /// wait times), one per user for the gateway.</summary>
        public static ILiveLocation Create(eLiveLocationServer server, string source)
        {
            switch (server)
            {
                case eLiveLocationServer.Spot: return _spot ?? (_spot = new GlobalstarSpot());
                case eLiveLocationServer.InReach: return _inReach ?? (_inReach = new InReach.InReach());
                case eLiveLocationServer.QV_TrackingGateway: return TrackingGateway.GetInstance(source);
            }
            return null;
        }

        /// <summary>The tracker for a live waypoint's source, or null when the source names no service.</summary>
        public static ILiveLocation Create(string source)
        {
            return TryGetServer(source, out var server) ? Create(server, source) : null;
        }
    }
}
