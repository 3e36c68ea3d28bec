/*
 * Hands out one RouterDbEx per file path from a static cache shared by every caller, creating it
 * on first request.
 */
using System;
using System.Collections.Concurrent;
using LanraVia;

namespace QvxItinero {
    public class QmrCache : IDisposable {
        static ObjectCache<string, RouterDbEx> _cache = new ObjectCache<string, RouterDbEx>();

        public static RouterDbEx GetRouterDb(string file, Boolean loadfull) {
            try {

                RouterDbEx tmp;
                if (_cache.TryGetValue(file, out tmp)) {
                    // A fully loaded entry serves any request; a lazy one serves only lazy
                    // requests, otherwise it is removed, disposed and rebuilt below.
                    if (!loadfull || loadfull == tmp.FullyLoaded)
                        return tmp;
                    if (_cache.TryRemove(file, out tmp))
                        tmp.Dispose();
                }
                tmp = new RouterDbEx(file, loadfull);
                _cache.AddItem(file, tmp);
                return _cache[file];
            }
            catch (Exception) {
                throw;
            }
        }

        public void Dispose() {
            _cache.Dispose();
        }
    }
}
