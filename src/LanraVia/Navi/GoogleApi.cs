/*
 * An empty class that has only a parameterless constructor and holds no state.
 */
using System.Runtime.CompilerServices;

namespace LanraVia.Navi
    {
    public class GoogleApi
        {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GoogleApi()
            {
            }
        }
    }
