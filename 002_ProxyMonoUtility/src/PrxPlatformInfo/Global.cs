/*
 * Holds one process-wide platform information handler that any code can read or replace through
 * the static Handler property.
 */
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Utility.PrxPlatformInfo
{
	public class Global
	{
		/// <summary>
		/// Null until a caller assigns Handler, because the static constructor sets nothing.
		/// </summary>
		private static IPrxPlatformInfoHandler platform;
		public static IPrxPlatformInfoHandler Handler
		{
			get {
				return platform;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				platform = value;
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
