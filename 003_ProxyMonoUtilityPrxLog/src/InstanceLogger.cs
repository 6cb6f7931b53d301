/*
 * Wraps a module Logger so that every message from one object or component starts with a fixed
 * prefix. Each call is forwarded to the Logger, which still applies the level, module-enable and
 * debug-flag checks. The wrapper only rewrites the format string, passing the prefix through
 * Logger.Prefixed so that braces in the prefix are not read as placeholders.
 */
using System;
using System.Runtime.CompilerServices;
using Proxy.Mono.Utility.PrxLog;

namespace Proxy.Mono.Utility.PrxLog {
	public class InstanceLogger {
		private Logger moduleLogger;

		private string prefix;

		private Logger ModuleLogger {
			[MethodImpl (MethodImplOptions.NoInlining)]
			set { moduleLogger = value; }
		}

		private string Prefix {
			[MethodImpl (MethodImplOptions.NoInlining)]
			set { prefix = value; }
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public InstanceLogger (Logger moduleLogger, object classInstance)
		{
			ModuleLogger = moduleLogger;
			// The prefix is the runtime type name, '#', and the hash code, so an instance of
			// Session whose GetHashCode returns 42 logs as 'Session#42 ...'; a null classInstance
			// throws here.
			Prefix = classInstance.GetType ().Name + "#" + classInstance.GetHashCode ();
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public InstanceLogger (Logger moduleLogger, string prefix)
		{
			ModuleLogger = moduleLogger;
			Prefix = prefix;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteError (string format, params object[] arguments)
		{
			moduleLogger.WriteError (Logger.Prefixed (prefix, format), arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteError (ulong flags, string format, params object[] arguments)
		{
			moduleLogger.WriteError (flags, Logger.Prefixed (prefix, format), arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteDebug (string format, params object[] arguments)
		{
			moduleLogger.WriteDebug (Logger.Prefixed (prefix, format), arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteDebug (ulong flags, string format, params object[] arguments)
		{
			moduleLogger.WriteDebugWithPrefix (flags, prefix, format, arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteInfo (string format, params object[] arguments)
		{
			moduleLogger.WriteInfo (Logger.Prefixed (prefix, format), arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteInfo (ulong flags, string format, params object[] arguments)
		{
			moduleLogger.WriteInfo (flags, Logger.Prefixed (prefix, format), arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteWarning (string format, params object[] arguments)
		{
			moduleLogger.WriteWarning (Logger.Prefixed (prefix, format), arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteWarning (ulong flags, string format, params object[] arguments)
		{
			moduleLogger.WriteWarning (flags, Logger.Prefixed (prefix, format), arguments);
		}

		/// <summary>
		/// The exception is passed on without the prefix, since Logger.WriteException takes no
		/// format string to put it in.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteException (ulong flags, Exception ex)
		{
			moduleLogger.WriteException (flags, ex);
		}

		/// <summary>
		/// The prefix is joined to the data source name with a space, and DumpHex puts the result
		/// at the front of every 16-byte line it writes.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		public void DumpHex (ulong flags, string dataSourceName, byte[] Data, int Offset = 0, int Count = -1)
		{
			moduleLogger.DumpHex (flags, prefix + " " + dataSourceName, Data, Offset, Count);
		}
	}
}
