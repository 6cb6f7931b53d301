/*
 * Defines the sink that Logger hands each message to once the level, module and flag checks have
 * passed. Each write receives the module name, the managed thread id and a composite format string
 * with its arguments, and LoggerContext carries an opaque pointer.
 */
using System;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Utility.PrxLog {
	public interface IPrxLog {
		IntPtr LoggerContext {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get;
			[MethodImpl (MethodImplOptions.NoInlining)]
			set;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		void WriteError (string module, int threadId, string format, params object[] arguments);

		[MethodImpl (MethodImplOptions.NoInlining)]
		void WriteDebug (string module, int threadId, string format, params object[] arguments);

		[MethodImpl (MethodImplOptions.NoInlining)]
		void WriteInfo (string module, int threadId, string format, params object[] arguments);

		[MethodImpl (MethodImplOptions.NoInlining)]
		void WriteWarning (string module, int threadId, string format, params object[] arguments);

		[MethodImpl (MethodImplOptions.NoInlining)]
		void WriteException (string module, int threadId, Exception ex);
	}
}
