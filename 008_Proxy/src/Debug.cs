/*
 * Exposes one shared static Logger field, Log, which stays null until some caller assigns it.
 */
using Proxy.Mono.Utility.PrxLog;
using System.Runtime.CompilerServices;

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
