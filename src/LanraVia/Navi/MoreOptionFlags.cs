using System;

namespace LanraVia.Navi
{
    /// <summary>Further options of a routing profile (Profile.MoreOptions).</summary>
    [Flags]
    public enum MoreOptionFlags
    {
        None = 0,
        /// <summary>Put the stations in the shortest order before calculating.</summary>
        OptionOptimize = 1,
        /// <summary>The route follows a track (navigation along a track, not stored).</summary>
        TempFollowTrack = 2,
        /// <summary>Read the whole .qmr routing package into memory (also for its contracted profiles) instead of streaming it.</summary>
        OptionLoadRouterDbInMemory = 4,
        /// <summary>Route without turn restrictions (named by the licence rules, Pe.uh7.Xri).</summary>
        NoTurnRestrictions = 8,
    }
}
