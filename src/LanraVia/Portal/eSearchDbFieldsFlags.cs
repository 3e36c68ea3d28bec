using System;

namespace LanraVia.Portal
{
    /// <summary>In which fields a database or vector-map search looks, combined as flags.</summary>
    [Flags]
    public enum eSearchDbFieldsFlags
    {
        Name = 1 << 0,
        Info = 1 << 1,
        Style = 1 << 2,
        Ways = 1 << 3,
        Address = 1 << 4,
        NoOnlinemaps = 1 << 5,
        SqlWhere = 1 << 6,
        SearchAddress = 1 << 7,
        SearchPoi = 1 << 8
    }
}
