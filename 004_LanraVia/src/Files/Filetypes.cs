using System;
using System.IO;
using LanraVia.Navi;

namespace LanraVia.Files
{
    /// <summary>The kinds of files the program opens, told by their file extension.</summary>
    public static class Filetypes
    {
        /// <summary>True when the file's extension is one of the kind's extensions.</summary>
        public static bool MatchContent(string file, Subtype subtype)
        {
            var ext = Path.GetExtension(file ?? "").TrimStart('.');
            if (subtype.HasFlag(Subtype.Database) && LanraVia.Db.DbHelper.IsDbFile(file ?? ""))
                return true;
            return subtype.HasFlag(Subtype.Routing) && (ext.Equals(RouterDbProviderQmr.Extension, StringComparison.OrdinalIgnoreCase) || ext.Equals(RouterDbProviderTelogisCse.Extension, StringComparison.OrdinalIgnoreCase));
        }
    }
}
