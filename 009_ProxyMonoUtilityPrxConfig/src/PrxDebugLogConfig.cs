/*
 * Loads and stores the log level and debug flags as user preferences through Global.Handler. Load
 * reads them into LogManager, and each Save method writes LogManager's current value back.
 * Global.Handler must be assigned before any of these run.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using Proxy.Mono.Utility.PrxLog;

namespace Proxy.Mono.Utility.PrxConfig
{
	public class PrxDebugLogConfig
	{
		private const string PreferenceKeyDebugLevel = "DiagPreferenceLevel";

		private const string PreferenceKeyDebugFlags = "DiagPreferenceFlags";
		public static PrxDebugLogConfig Instance = new PrxDebugLogConfig();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PrxDebugLogConfig()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Load()
		{
			Global.Handler.GetUserPreferenceValue(PreferenceKeyDebugLevel, out string level);
			// A missing or unparsable value, such as the null EmptyConfigHandler returns, leaves
			// LogManager.LogLevel unchanged.
			if (Enum.TryParse(level, out LogLevel logLevel))
				LogManager.LogLevel = logLevel;
			Global.Handler.GetUserPreferenceValue(PreferenceKeyDebugFlags, out string flags);
			// Flags are stored as a decimal ulong string; for example, "5" sets bits 0 and 2.
			if (ulong.TryParse(flags, out ulong debugFlags))
				LogManager.DebugFlags = debugFlags;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SaveLevel()
		{
			Global.Handler.SetUserPreferenceValue(PreferenceKeyDebugLevel, LogManager.LogLevel.ToString());
			Global.Handler.Save();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SaveFlags()
		{
			Global.Handler.SetUserPreferenceValue(PreferenceKeyDebugFlags, LogManager.DebugFlags.ToString());
			Global.Handler.Save();
		}

	}
}
