/*
 * A thread-safe dictionary with a rough size cap: AddItem evicts about half the entries once the
 * count exceeds the cap, and disposes any removed IDisposable value. Dispose does the same for all
 * values before clearing.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace LanraVia
{
  public class ObjectCache<TKey, TValue> : ConcurrentDictionary<TKey, TValue>
  {
    string _name;
    int _maxItems;
#pragma warning disable SA1202 // Elements must be ordered by access

    /// <summary>
    /// With int.MaxValue as the cap, the eviction check in AddItem never fires.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public ObjectCache() : this(int.MaxValue, "new cache") { }

    [MethodImpl(MethodImplOptions.NoInlining)] public ObjectCache(int maxitems, string name)
    {
      _name = name;
      _maxItems = maxitems;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] public void Dispose()
    {
      foreach (var val in Values)
      {
        if (val is IDisposable disp)
          disp.Dispose();
      }

      Clear();
    }

    /// <summary>
    /// Removes entries in enumeration order, not by age or use. With a cap of 1, half is 0, which
    /// num never equals, so every entry goes.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] private void MakeSpace()
    {
      int num = 0;
      foreach (var d in this)
      {
        if (TryRemove(d.Key, out TValue val))
        {
          if (val is IDisposable disp)
            disp.Dispose();
        }

        num++;
        if (num == (_maxItems / 2))
          return;
      }

#pragma warning restore SA1202 // Elements must be ordered by access
    }

    [MethodImpl(MethodImplOptions.NoInlining)] public bool AddItem(TKey key, TValue value)
    {
      // The check uses >, so a cap of 10 lets the cache reach 11 entries. The next add evicts 5
      // and stores the new item, leaving 7; null values and duplicate keys return false.
      if (Count > _maxItems)
        MakeSpace();

      return value != null ? TryAdd(key, value) : false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] public bool RemoveItem(TKey key)
    {
      return TryRemove(key, out TValue value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] public TValue GetItem(TKey key)
    {
      TValue value;
      if (TryGetValue(key, out value))
        return value;
      return default(TValue);
    }
  }
}
