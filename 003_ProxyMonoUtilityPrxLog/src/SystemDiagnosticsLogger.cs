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
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteDebug (string module, int threadId, string format, params object[] arguments)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteInfo (string module, int threadId, string format, params object[] arguments)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteWarning (string module, int threadId, string format, params object[] arguments)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteException (string module, int threadId, Exception ex)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		private void WriteLog (string module, int threadId, string format, params object[] arguments)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public SystemDiagnosticsLogger ()
		{
			
		}
	}
}
