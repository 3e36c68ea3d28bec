/*
 * Holds one process-wide clipboard of marks in static fields and pastes it into a category of a
 * view model. InitCopy starts a new clipboard and records the source view model, category and cut
 * mode; AddToClip then fills it, and CanPaste and Paste read it. Pasting either moves marks in
 * place or saves clones, and when cutting it also deletes the originals.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LanraVia.Diagnose;
using LanraVia.Localization;

namespace LanraVia.Db
{
    public class CopyPaste
    {
        /// <summary>
        /// Null until the first InitCopy, and each InitCopy replaces it with a new empty list, so
        /// AddToClip needs InitCopy to run first.
        /// </summary>
        static List<IMarkEx> _clipboardMarks;
        /// <summary>
        /// True when the clipboard came from a cut; Paste then moves or deletes the source marks
        /// and clears the clipboard afterwards.
        /// </summary>
        static bool _cut;
        static ViewModel _sourceViewmodel;
        static Categorie _sourceCat;

        public static List<IMarkEx> MarksInClip => _clipboardMarks;

        public static int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reports 0 before any InitCopy, which lets CanPaste and Paste stop early instead
                // of touching the null list.
                if (_clipboardMarks == null)
                    return 0;
                return _clipboardMarks.Count;
            }
        }


        public static EnumsConsts.eDatatypes Datatype => _sourceCat.Datatype;

        //==================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitCopy(ViewModel source_viewmodel, Categorie source_cat, bool cut)
        {
            _clipboardMarks = new List<IMarkEx>();
            _sourceViewmodel = source_viewmodel;
            _sourceCat = source_cat;
            _cut = cut;
        }

        //==================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CanPaste(EnumsConsts.eDatatypes dest)
        {
            if (Count == 0)
                return false;

            // Only waypoints pasted into a route count as pasteable here; every other pairing
            // returns false, even two equal datatypes.
            return (dest == EnumsConsts.eDatatypes.Route && Datatype == EnumsConsts.eDatatypes.Waypoint);
        }

        //==================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddToClip(IMark mark)
        {
            // Each mark is wrapped together with the view model recorded by the last InitCopy, so
            // every entry belongs to that one source.
            _clipboardMarks.Add(DbHelper.NewMarkEx(mark, _sourceViewmodel, null, null));
        }

        //==================================
        /// <returns>returns new ids of the pasted (inserted) ids</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<int> Paste(ViewModel dest_viewmodel, Categorie dest_cat, out string message)
        {
            bool same = false;
            if (Count == 0)
            {
                message = AppResources.CopyPasteNothing;
                return null;
            }

            // Pasting back into the source category is allowed and marks the copies as duplicates.
            // Any other target must share the source datatype, so a Waypoint clipboard is refused
            // by a Route category here, even though CanPaste accepts that pair.
            if (dest_viewmodel.Equals(_sourceViewmodel) && _sourceCat.Id == dest_cat.Id)
            {
                same = true;
            }
            else if (_sourceCat.Datatype != dest_cat.Datatype)
            {
                message = string.Format(AppResources.CopyPasteOnlyTable, _sourceCat.Datatype.ToString());
                return null;
            }

            try
            {
                List<int> lst = new List<int>();

                foreach (IMarkEx markex in _clipboardMarks)
                {
                    //------------- move within same database
                    if (dest_viewmodel.Equals(_sourceViewmodel) && _sourceCat.Id != dest_cat.Id && _cut)
                    {
                        markex.Mark.IdCat = dest_cat.Id;
                        int id = dest_viewmodel.SaveMark(markex.Mark);
                        lst.Add(id);
                    }
                    else
                    {
                        // Every other case saves a hidden clone under the destination category. A
                        // cut into the very same category also lands here, so it saves a renamed
                        // copy and then deletes the original.
                        var newmarkex = markex.Clone; //clone the source

                        //------------- copy to new database
                        newmarkex.Viewmodel = dest_viewmodel;
                        newmarkex.Mark.IdCat = dest_cat.Id;
                        newmarkex.Mark.Visible = false;
                        if (same)
                            newmarkex.Mark.Name += " duplicate";

                        newmarkex.Save(true);
                        lst.Add(newmarkex.Mark.Id);

                        //------------- cut source
                        if (_cut)
                            _sourceViewmodel.DeleteItem(markex.Mark, DeleteMode.Delete);
                    }
                }


                // The message is built before Clear because Count would read 0 afterwards. A plain
                // copy keeps the clipboard, so the same marks can be pasted again.
                message = string.Format(AppResources.CopyPastePasted, DbHelper.CountRecords(EnumsConsts.eDatatypes.Record, Count));
                if (_cut)
                    Clear();
                return lst;
            }
            catch (Exception e)
            {
                // Marks handled before the exception stay saved or deleted; the caller only gets
                // the exception text and a null list.
                message = e.Message;
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Clear()
        {
            _clipboardMarks.Clear();
        }
    }
}
