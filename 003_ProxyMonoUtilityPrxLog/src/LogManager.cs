/*
 * Holds the process-wide settings that every Logger reads on each write: the level ceiling, the
 * debug flag mask, the sink, and which module names are registered and enabled. One lock guards
 * the module lists. LogLevel, DebugFlags and PrxLog are plain static fields that default to None,
 * 0 and null, so nothing is written until they are set.
 */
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

		private static object syncObj = new object ();

		private static LogLevel logLevel;

		public static LogLevel LogLevel {
			get { return logLevel; }
			[MethodImpl (MethodImplOptions.NoInlining)]
			set { logLevel = value; }
		}

		private static List<string> modules = new List<string> ();
		private static List<string> enabledModules = new List<string> ();
		private static ulong m_DebugFlags;

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void AddModule (string Module)
		{
			lock (syncObj) {
				if (!modules.Contains (Module))
					modules.Add (Module);
			}
			EnableModule (Module, true);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void EnableModule (string Module, bool Enable)
		{
			// Removing before adding keeps at most one entry per name. A name never passed to
			// AddModule can still be enabled here and will log, though Modules won't list it.
			lock (syncObj) {
				enabledModules.Remove (Module);
				if (Enable)
					enabledModules.Add (Module);
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void RemoveModule (string Module)
		{
			lock (syncObj) {
				modules.Remove (Module);
				enabledModules.Remove (Module);
			}
		}

		internal static bool IsEnabled (string Module)
		{
			lock (syncObj)
				return enabledModules.Contains (Module);
		}

		public static string[] Modules {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				lock (syncObj)
					return modules.ToArray ();
			}
		}

		public static ulong DebugFlags {
			get { return m_DebugFlags; }
			[MethodImpl (MethodImplOptions.NoInlining)]
			set { m_DebugFlags = value; }
		}

		public static IPrxLog PrxLog {
			get { return m_PrxLog; }
			[MethodImpl (MethodImplOptions.NoInlining)]
			set { m_PrxLog = value; }
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		private LogManager ()
		{
			
		}
	}
}
