using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Proxy.Mono.Utility.PrxLog;

namespace Proxy.Mono.Utility.PrxLog {
	public enum LogLevel {
		None,
		Error,
		Warning,
		Info,
		Debug
	}

	public sealed class LogManager {
		private static IPrxLog m_PrxLog;

		private static object syncObj;

		private static LogLevel logLevel;

		public static LogLevel LogLevel {
			[MethodImpl (MethodImplOptions.NoInlining)]
			set { logLevel = value; }
		}

		private static List<string> modules;
		private static List<string> enabledModules;
		private static ulong m_DebugFlags;

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void AddModule (string Module)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void EnableModule (string Module, bool Enable)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void RemoveModule (string Module)
		{
			
		}

		public static string[] Modules {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get;
		}

		public static ulong DebugFlags {
			[MethodImpl (MethodImplOptions.NoInlining)]
			set { m_DebugFlags = value; }
		}

		public static IPrxLog PrxLog {
			[MethodImpl (MethodImplOptions.NoInlining)]
			set { m_PrxLog = value; }
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		private LogManager ()
		{
			
		}
	}
}
