using System.Runtime;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Utility.PrxConfig
{
	public class PrxDebugLogConfig
	{
		private const string PreferenceKeyDebugLevel = "DiagPreferenceLevel";

		private const string PreferenceKeyDebugFlags = "DiagPreferenceFlags";
		public static PrxDebugLogConfig Instance;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PrxDebugLogConfig()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Load()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SaveLevel()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SaveFlags()
		{
		}

	}
}
