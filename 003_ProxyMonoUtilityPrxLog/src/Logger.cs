/*
 * Filters and forwards messages for one named module to the sink in LogManager.PrxLog. Each plain
 * write asks SinkFor whether the configured level admits it and whether the module is enabled,
 * then passes along the module name and the current managed thread id. Each flags overload first
 * needs a bit in common with LogManager.DebugFlags and then takes the plain path. Register both
 * adds and enables the module; the constructor alone leaves it off unless it is enabled elsewhere.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Proxy.Mono.Utility.PrxLog;

namespace Proxy.Mono.Utility.PrxLog {
	public class Logger {
		private string module;

		public string Module {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get { return module; }
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public Logger (string Module)
		{
			module = Module;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static Logger Register (string Module)
		{
			LogManager.AddModule (Module);
			return new Logger (Module);
		}

		public IntPtr LoggerContext {
			[MethodImpl (MethodImplOptions.NoInlining)]
			set {
				IPrxLog log = LogManager.PrxLog;
				if (log != null)
					log.LoggerContext = value;
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteError (string format, params object[] arguments)
		{
			IPrxLog log = SinkFor (LogLevel.Error);
			if (log != null)
				log.WriteError (module, Thread.CurrentThread.ManagedThreadId, format, arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteError (ulong flags, string format, params object[] arguments)
		{
			if (FlagsOn (flags))
				WriteError (format, arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteDebug (string format, params object[] arguments)
		{
			IPrxLog log = SinkFor (LogLevel.Debug);
			if (log != null)
				log.WriteDebug (module, Thread.CurrentThread.ManagedThreadId, format, arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteDebug (ulong flags, string format, params object[] arguments)
		{
			if (FlagsOn (flags))
				WriteDebug (format, arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteDebugWithPrefix (ulong flags, string prefix, string format, params object[] arguments)
		{
			WriteDebug (flags, Prefixed (prefix, format), arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteInfo (string format, params object[] arguments)
		{
			IPrxLog log = SinkFor (LogLevel.Info);
			if (log != null)
				log.WriteInfo (module, Thread.CurrentThread.ManagedThreadId, format, arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteInfo (ulong flags, string format, params object[] arguments)
		{
			if (FlagsOn (flags))
				WriteInfo (format, arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteWarning (string format, params object[] arguments)
		{
			IPrxLog log = SinkFor (LogLevel.Warning);
			if (log != null)
				log.WriteWarning (module, Thread.CurrentThread.ManagedThreadId, format, arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteWarning (ulong flags, string format, params object[] arguments)
		{
			if (FlagsOn (flags))
				WriteWarning (format, arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteException (Exception ex)
		{
			IPrxLog log = SinkFor (LogLevel.Error);
			if (log != null)
				log.WriteException (module, Thread.CurrentThread.ManagedThreadId, ex);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteException (ulong flags, Exception ex)
		{
			if (FlagsOn (flags))
				WriteException (ex);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void DumpHex (ulong flags, string dataSourceName, byte[] Data, int Offset = 0, int Count = -1)
		{
			// Checking first skips building hex text that WriteDebug would drop anyway. Without
			// Count the dump runs from Offset to the end of Data; with Count, Offset + Count must
			// not pass Data.Length or indexing throws.
			if (!FlagsOn (flags) || SinkFor (LogLevel.Debug) == null)
				return;
			int end = Count < 0 ? Data.Length : Offset + Count;
			// Each line holds 16 bytes and is labelled in four hex digits by its distance from
			// Offset. For example, Offset 4 with Count 20 gives end 24: a line '0000' with bytes 4
			// to 19, then a line '0010' with bytes 20 to 23.
			for (int line = Offset; line < end; line += 16) {
				var hex = new StringBuilder ();
				for (int i = line; i < end && i < line + 16; i++)
					hex.AppendFormat (" {0:X2}", Data [i]);
				WriteDebug ("{0} {1:X4}:{2}", dataSourceName, line - Offset, hex);
			}
		}

		static bool FlagsOn (ulong flags)
		{
			// One shared bit is enough: flags TRANSPORT | CERT pass when DebugFlags is just CERT,
			// and flags of 0 never pass.
			return (LogManager.DebugFlags & flags) != 0;
		}

		IPrxLog SinkFor (LogLevel level)
		{
			// LogLevel values rise from None to Debug, so a message passes when its level is at or
			// below the setting: with Warning set, Error and Warning pass, while Info and Debug
			// get null.
			if (LogManager.LogLevel < level || !LogManager.IsEnabled (module))
				return null;
			return LogManager.PrxLog;
		}

		// The prefix goes before the message; its braces are kept out of the format.
		internal static string Prefixed (string prefix, string format)
		{
			return prefix.Replace ("{", "{{").Replace ("}", "}}") + " " + format;
		}
	}
}
