/*
 * Implements the sink by writing each message as one line to System.Diagnostics.Trace, so the
 * output reaches whatever trace listeners are configured. Every write funnels into WriteLog along
 * with its level. LoggerContext is only stored and returned, and is not used in the output.
 */
using System;
using System.Runtime.CompilerServices;
using Proxy.Mono.Utility.PrxLog;

namespace Proxy.Mono.Utility.PrxLog {
	public class SystemDiagnosticsLogger : IPrxLog {
		private IntPtr loggerContext;

		public IntPtr LoggerContext {
			get { return loggerContext; }
			[MethodImpl (MethodImplOptions.NoInlining)]
			set { loggerContext = value; }
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteError (string module, int threadId, string format, params object[] arguments)
		{
			WriteLog (LogLevel.Error, module, threadId, format, arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteDebug (string module, int threadId, string format, params object[] arguments)
		{
			WriteLog (LogLevel.Debug, module, threadId, format, arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteInfo (string module, int threadId, string format, params object[] arguments)
		{
			WriteLog (LogLevel.Info, module, threadId, format, arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteWarning (string module, int threadId, string format, params object[] arguments)
		{
			WriteLog (LogLevel.Warning, module, threadId, format, arguments);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteException (string module, int threadId, Exception ex)
		{
			// The exception is the only argument of '{0}', so its ToString text, with type,
			// message and stack trace, becomes the message.
			WriteLog (LogLevel.Error, module, threadId, "{0}", ex);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		private void WriteLog (LogLevel level, string module, int threadId, string format, params object[] arguments)
		{
			// Each line holds the local time to milliseconds, the level name, the module, the
			// thread id in brackets, then the message. A format whose placeholders go past the
			// arguments makes string.Format throw FormatException.
			System.Diagnostics.Trace.WriteLine (string.Format ("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2} [{3}] {4}",
				DateTime.Now, level, module, threadId, string.Format (format, arguments)));
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public SystemDiagnosticsLogger ()
		{
			
		}
	}
}
