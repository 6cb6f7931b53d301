using System.Runtime.CompilerServices;

namespace Proxy.Mono.Utility.PrxPlatformInfo
{
	public class Global
	{
		private static IPrxPlatformInfoHandler platform;
		public static IPrxPlatformInfoHandler Handler
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Global()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Global()
		{
		}
	}
}
