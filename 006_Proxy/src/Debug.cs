/*
 * Holds one static Logger field that any code in the assembly can reach through Debug.Log.
 */
using System.Runtime.CompilerServices;
using Proxy.Mono.Utility.PrxLog;

namespace Proxy
{
    internal static class Debug
    {
        public static Logger Log;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Debug()
        {
        }
    }
}
