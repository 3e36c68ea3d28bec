using System;

namespace LanraVia
{
    /// <summary>Navigation display options, combined as flags.</summary>
    [Flags]
    public enum eNaviOptions
    {
        MAP_3D = 1 << 0,
        FOLLOW_ME = 1 << 1,
        SHOW_WPFLIST2D = 1 << 2,
        SHOW_WPFLIST3D = 1 << 3
    }
}
