/*
 * Holds the types for resolving duplicate records. Solve takes a selection, a handler delegate and
 * an out error string, and returns true with error set to empty on every path. Solution carries a
 * chosen eAction, an optional new name and a flag to stop further prompts.
 */
using System;
using System.Runtime.CompilerServices;

namespace LanraVia.Db
{
    public class DuplicateConflicts
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Solve(Selection selection, HandleDuplicateDelegate duplicateshandler, out string error)
        {
            error = string.Empty;

            if (selection.IsBasicDatabaseMarkNew)
            {
                var destviewmodel = selection.DestViewmodel;
                foreach (IMarkEx item in selection)
                {

                }
                return true;
            }
            return true;
        }

        public class Solution
        {
            public eAction Action { get; set; }
            public string NewName { get; set; }
            public bool DontAksAnymore { get; set; } = false;
        }

        public enum eAction
        {
            IgnoreAllConflicts,
            OverwriteExistingWithNewRecord,
            KeepExistingDiscardNewRecord,
            IgnoreExistingSaveAnyway,
            RenameNewRecord,
            Cancel
        }
    }
}
