using System;
using System.Runtime.CompilerServices;
using Proxy.Mono.Utility.PrxLog;

namespace Proxy.Mono.Utility.PrxLog {
	public class Logger {
		private string module;

		public string Module {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public Logger (string Module)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static Logger Register (string Module)
		{
			LogManager.AddModule (Module);
			return new Logger (Module);
		}

		public IntPtr LoggerContext {
			[MethodImpl (MethodImplOptions.NoInlining)]
			set { }
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteError (string format, params object[] arguments)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteError (ulong flags, string format, params object[] arguments)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteDebug (string format, params object[] arguments)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteDebug (ulong flags, string format, params object[] arguments)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteDebugWithPrefix (ulong flags, string prefix, string format, params object[] arguments)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteInfo (string format, params object[] arguments)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteInfo (ulong flags, string format, params object[] arguments)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteWarning (string format, params object[] arguments)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteWarning (ulong flags, string format, params object[] arguments)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteException (Exception ex)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void WriteException (ulong flags, Exception ex)
		{
			
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void DumpHex (ulong flags, string dataSourceName, byte[] Data, int Offset = 0, int Count = -1)
		{
			
		}
	}
}
