#if DEBUG
namespace Proxy
{
#pragma warning disable CS1591
    using System.Runtime.CompilerServices;
    using Proxy.Mono.Utility.PrxLog;

    internal static class Debug
    {
        public static Logger Log;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Debug()
        {
        }
    }
}
#endif
