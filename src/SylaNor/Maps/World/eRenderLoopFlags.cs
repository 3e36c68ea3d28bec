using System;

namespace SylaNor.Maps.World
{
    /// <summary>What the map's render loop has to do on its next pass.</summary>
    [Flags]
    public enum eRenderLoopFlags
    {
        /// <summary>A layer's images changed.</summary>
        LayerDirty = 1,
        /// <summary>Not at once: the pass may wait for more changes.</summary>
        Delayed = 2,
        Render = 4,
        MeshDirty = 8,
        RedrawAllTiles = 16,
        ScaleFactorChanged = 32,
        DashSettingsChanged = 64,
        UpdateVisibleTiles = 128,
    }
}
