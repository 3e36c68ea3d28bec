namespace LanraVia.Db
{
    /// <summary>Recognises the marks of the map's built-in layers (EnumsConsts.InternalLayer) by their flags.</summary>
    public static class StandardMaps
    {
        /// <summary>True when mark is the built-in layer's mark: an internal layer with the layer's bit.</summary>
        public static bool IsMark(IMark mark, EnumsConsts.InternalLayer layer)
        {
            return mark.Flags.IsFlagSet(int.MinValue | (int)layer);
        }

        /// <summary>True when mark is the map's debug information layer.</summary>
        public static bool IsDebugInfoMark(IMark mark)
        {
            return IsMark(mark, EnumsConsts.InternalLayer.DebugInfo);
        }
    }
}
