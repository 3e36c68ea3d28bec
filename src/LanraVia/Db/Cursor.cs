/*
 * Walks an IEnumerable one step at a time with a single enumerator and keeps a 1-based position,
 * where 0 means no item has been read yet. Moving backwards or past the end rebuilds the
 * enumerator from Source and walks forward again. Field reads and writes go through reflection on
 * the current item, and writes are persisted through the subclass's Save. Deletes go to the
 * ViewModel and then rebuild the enumerator. CursorPoint binds the walk to a parent mark and
 * CursorMark binds it to a category, and each routes saves and id lookups to the matching
 * ViewModel calls.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Collections.Generic;

namespace LanraVia.Db
{
    /// <summary>
    /// Subclasses supply Save and a constructor that sets Viewmodel and Source and then calls
    /// ReCreate, so that SetPosition has an enumerator to move.
    /// </summary>
    public abstract class Cursor : IDisposable
    {
        ViewModel VM;

        public IEnumerable Source;
        internal IEnumerator Iter = null;
        /// <summary>
        /// current_position counts the MoveNext calls made on Iter since it was created. mCount
        /// caches Count, and 0 there means "not counted yet".
        /// </summary>
        internal int current_position = 0, mCount = 0;


        public abstract int Save(object item);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Destroy(ref Cursor cursor)
        {
            if (cursor != null)
            {
                cursor.Dispose();
                cursor = null;
            }
        }

        public ViewModel Viewmodel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return VM; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { VM = value; }
        }

        public int CurrentPosition
        {
            // index in enumerable, 1 bases
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return current_position;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetPosition(int cursor_position) // move cursor_position , 1 bases
        {
            // Iter is null after Dispose, and also after SetFieldValue until ReCreate runs, so the
            // cursor cannot move. It breaks into an attached debugger and reports false.
            if (Iter == null)
            {
                if (Debugger.IsAttached)
                    Debugger.Break();
                return false;
            }

            if (cursor_position == CurrentPosition)
                return true;

            // An enumerator only moves forward, so a backward move restarts from position 0 and
            // walks up to the target. For example, going from 5 to 2 means a rebuild and then two
            // MoveNext calls.
            if (cursor_position < CurrentPosition)
                ReCreate();

            while (CurrentPosition < cursor_position)
            {
                // When the source runs out before the target, the cursor is rebuilt and walked
                // back to the last item it reached, and the method returns false. For example,
                // with 4 items, at position 3 and asked for 6, it reaches 4, fails, rebuilds and
                // walks to 4 again.
                if (Iter.MoveNext() == false)
                {
                    int last = current_position;
                    ReCreate();
                    while (current_position < last && Iter.MoveNext())
                        current_position++;
                    break;
                }
                else
                    current_position++;
            }

            return (current_position == cursor_position);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReCreate()
        {
            // The old enumerator is drained and dropped first. The new one starts before the first
            // element, so the next MoveNext yields item 1.
            FinalizeIter();
            Iter = (IEnumerator)Source.GetEnumerator();
            current_position = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DeleteItem(int id)
        {
            // The item type is read from the current element, so the cursor must sit on an item. A
            // result of 1 means one row was marked deleted, and the enumerator is then rebuilt
            // with the position reset to 0.
            int res = Viewmodel.DeleteItem(id, Iter.Current.GetType(), DeleteMode.MarkAsDeleted);
            if (res == 1)
                ReCreate();

            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DeleteItems(List<int> ids)
        {
            int res = 0;
            if (ids != null)
            {
                if (ids.Count > 0)
                {
                    // Every id is deleted as the type of the current element. The result is the
                    // sum of the per-id row counts, and the enumerator is rebuilt only when at
                    // least one row changed.
                    Type ItemType = Iter.Current.GetType();
                    foreach (int id in ids)
                        res += Viewmodel.DeleteItem(id, ItemType, DeleteMode.MarkAsDeleted);
                    if (res > 0)
                        ReCreate();
                }
            }

            return res;
        }

        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Counts by a full pass over a fresh enumerator and then rebuilds again, so
                // reading Count resets the position to 0. A count of 0 is not remembered, so an
                // empty source is enumerated again on each read.
                if (mCount == 0)
                {
                    ReCreate();
                    while (Iter.MoveNext())
                    {
                        mCount++;
                    }
                    ReCreate();
                }
                return mCount;
            }
        }

        public object CurrentItem
        {
            // Strongly recomend to use functions with ItemSet in the contect .
            // If you use this anyway, store current Id's as variables cause these can be overwritten elsewhere in the program.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // At position 0 MoveNext has not been called, so Current has no element yet and
                // null is returned instead.
                if (current_position > 0)
                    return Iter.Current;
                else
                    return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetFieldValue(string fieldname, object value, object item = null)
        {
            bool res = false;

            if (item == null)
                item = CurrentItem;
            if (item != null)
            {
                // Only the first letter is upper-cased and the rest lower-cased, so "lAT" becomes
                // "Lat". A property is found only when its name has that shape.
                fieldname = ToProperCase(fieldname);
                PropertyInfo pi = item.GetType().GetRuntimeProperty(fieldname);
                if (pi != null)
                {
                    pi.SetValue(item, value, null);
                    // After the value is set, the item is saved through the subclass and the
                    // enumerator is drained and cleared with the position at 0. SetPosition then
                    // returns false until ReCreate is called. A null item or an unknown name
                    // returns false without saving.
                    Save(item);
                    FinalizeIter();
                    res = true;
                }
            }

            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetFieldValue(string fieldname, object item = null)
        {
            object res = null;

            if (item == null)
                item = CurrentItem;
            if (item != null)
            {
                fieldname = ToProperCase(fieldname);
                PropertyInfo pi = item.GetType().GetRuntimeProperty(fieldname);
                // A null result covers three cases: no current item, no such property, or a
                // property whose value is null.
                if (pi != null)
                    res = pi.GetValue(item);
            }

            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FinalizeIter()
        {
            // Text oversetten, iteratie is een read-only operatie, doordoen tot het laatste element als er iter is
            if (Iter != null)
            {
                while (Iter.MoveNext()) { };
                Iter = null;
                current_position = 0;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ToProperCase(string name)
        {
            // The name needs at least one character, because Substring(0, 1) throws on an empty
            // string.
            return name.Substring(0, 1).ToUpper() + name.Substring(1).ToLower();
        }


        #region IDisposable Support
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Source is cleared too, so ReCreate cannot run on this cursor again unless a new
            // Source is assigned.
            FinalizeIter();
            Source = null;
        }
        #endregion IDisposable Support
    }


    /// <summary>
    /// Cursor over point items that belong to the Parent mark. Items are cast to IMarkPoint for
    /// saving and for id checks.
    /// </summary>
    public class CursorPoint : Cursor
    {
        IMark mParent;

        public IMark Parent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return mParent; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { mParent = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CursorPoint(IEnumerable enumerable, ViewModel _viemodel, IMark _parent)
        {
            Viewmodel = _viemodel;
            Parent = _parent;
            Source = enumerable;

            // Building the enumerator here lets SetPosition work right after construction.
            ReCreate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Save(object item)
        {
            return Viewmodel.SavePoint((IMarkPoint)item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SetPositionId(int id) // sets position to first element with Id
        {
            // Returns the 1-based position of the first element with the id, or 0. The current
            // item is checked first. The scan then starts from a fresh enumerator; for example,
            // with ids 7, 9, 9, asking for 9 gives 2. When no element matches, the enumerator is
            // left at its end with the position at 0.
            if (Iter == null)
                return 0;

            if (CurrentItem != null)
                if (((IMarkPoint)CurrentItem).Id == id)
                    return CurrentPosition;

            Iter = Source.GetEnumerator();
            current_position = 0;
            while (Iter.MoveNext())
            {
                current_position++;
                if (((IMarkPoint)Iter.Current).Id == id)
                    return current_position;
            }

            current_position = 0;
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IMarkPoint GetItem(int id) // don't change position of Iter!!!
        {
            if (CurrentItem != null)
                if (((IMarkPoint)CurrentItem).Id == id)
                    return (IMarkPoint)CurrentItem;
            // Falls back to a ViewModel lookup by id, using the runtime type of the enumerator's
            // current element. The enumerator must therefore be on an item, and its position is
            // not changed.
            return Viewmodel.GetPoint(id, ((IEnumerator)Iter).Current.GetType());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetNewPosAtEnd() // 9-10-2018
        {
            // The next position under Parent comes from the ViewModel.
            return Viewmodel.GetNewPos(Parent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InsertAtPos(int pos, int count) // 9-10 2018
        {
            // Shifts existing points under Parent so that count positions starting at pos are
            // free.
            Viewmodel.InsertAtPos(Parent, pos, count);
        }
    }

    /// <summary>
    /// Cursor over marks of one Categorie. Items are saved through SaveMark and compared as IMark.
    /// </summary>
    public class CursorMark : Cursor
    {
        Categorie cat;
        public Categorie Categorie
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return cat; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { cat = value; }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public CursorMark(IEnumerable enumerable, ViewModel _viemodel, Categorie _categorie)
        {
            Viewmodel = _viemodel;
            Categorie = _categorie;
            Source = enumerable;

            ReCreate();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Save(object item)
        {
            return Viewmodel.SaveMark((IMark)item);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SetPositionId(int id) // sets position to first element with Id
        {
            if (Iter == null)
                return 0;

            // An id of 0 returns 0 at once, before any scan.
            if (id == 0)
                return 0;

            if (CurrentItem != null)
                if (((IMark)CurrentItem).Id == id)
                    return CurrentPosition;

            Iter = Source.GetEnumerator();
            current_position = 0;
            while (Iter.MoveNext())
            {
                current_position++;
                if (((IMark)Iter.Current).Id == id)
                    return current_position;
            }

            current_position = 0;
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IMark GetItem(int id) // don't change position of Iter!!!
        {
            if (CurrentItem != null)
                if (((IMark)CurrentItem).Id == id)
                    return (IMark)CurrentItem;
            // The fallback uses Categorie.Datatype rather than the enumerator, so it needs no
            // current item, but Categorie must be set.
            return Viewmodel.GetMark(id, Categorie.Datatype);
        }
    }
}
