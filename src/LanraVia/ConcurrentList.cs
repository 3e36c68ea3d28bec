/*
 * Lets a ConcurrentBag serve as a small ordered list: Add and Clear work on the bag directly,
 * while Insert, Remove and Sort copy its contents into a List<T>, change that copy and rebuild the
 * bag from it through Recreate. The syncRoot lock serializes Add with these rebuilding methods.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace LanraVia
{
    /// <summary>
    /// A list with thread-safe additions.  Beware! Its performance is very bad on insert and remove.
    /// Use on small lists only!
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ConcurrentList<T> : ConcurrentBag<T> where T : class
    {
        /// <summary>
        /// C# locks are re-entrant, so the Add calls inside Recreate proceed while Insert, Remove
        /// or Sort already hold this lock.
        /// </summary>
        private readonly object syncRoot = new object();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<T> SaveList()
        {
            try
            {
                // If taking the snapshot throws, an empty list is returned instead.
                return new List<T>(ToArray());
            }
            catch (Exception)
            {}
            return new List<T>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WasChanged() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public new void Add(T item)
        {
            // Null items are dropped silently.
            if (item != null)
            {
                lock (syncRoot)
                {
                    base.Add(item);
                }
                WasChanged();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public new void Clear()
        {
            T item;
            while (base.TryTake(out item)){ };
            WasChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Recreate(List<T> list)
        {
            Clear();
            // Adds the items last to first, so a bag that gives back its newest item first
            // enumerates them in the list's order.
            foreach (var item in Enumerable.Reverse(list))
            {
                Add(item);
            }
            WasChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public  void Insert(T item, int position)
        {
            lock (syncRoot)
            {
                List<T> l = this.ToList();
                // A position at or past Count appends: with 3 items, position 5 puts the new item
                // last.
                if (position < Count)
                    l.Insert(position, item);
                else
                    l.Add(item);
                Recreate(l);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public new bool Remove(T item)
        {
            lock (syncRoot)
            {
                List<T> l = this.ToList();
                // Only the first equal item is removed; with no match the bag is not rebuilt and
                // false is returned.
                if (l.Remove(item))
                {
                    Recreate(l);
                    return true;
                }
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public  void Sort(Comparison<T>  comparer)
        {
            lock (syncRoot)
            {
                List<T> l = this.ToList();
                l.Sort(comparer);
                Recreate(l);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public  T Find(Predicate<T> match)
        {
            return this.ToList().Find(match);
        }
    }
}
