using System;

namespace LanraVia.Portal
{
    /// <summary>Which fields a database search compares with the search text.</summary>
    [Flags]
    public enum eSearchDbFieldsFlags
    {
        Name = 1,
        Info = 2,
        Style = 4,
        Ways = 8,
        SqlWhere = 16,
        NoOnlinemaps = 32,
        Address = 64,
        SearchPoi = 128,

        SearchAddress = Address,
    }
}
