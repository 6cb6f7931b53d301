using System;
using System.Collections.Generic;
using Proxy.Mono.Utility.PrxLog;

// The sink a caller hands to LogManager: keeps each entry as "Level module threadId message".
public class RecordingLog : IPrxLog
{
	public readonly List<string> Entries = new List<string>();

	public IntPtr LoggerContext { get; set; }

	public void WriteError(string module, int threadId, string format, params object[] arguments) => Add("Error", module, threadId, string.Format(format, arguments));
	public void WriteDebug(string module, int threadId, string format, params object[] arguments) => Add("Debug", module, threadId, string.Format(format, arguments));
	public void WriteInfo(string module, int threadId, string format, params object[] arguments) => Add("Info", module, threadId, string.Format(format, arguments));
	public void WriteWarning(string module, int threadId, string format, params object[] arguments) => Add("Warning", module, threadId, string.Format(format, arguments));
	public void WriteException(string module, int threadId, Exception ex) => Add("Exception", module, threadId, ex.Message);

	void Add(string level, string module, int threadId, string message) => Entries.Add($"{level} {module} {threadId} {message}");

	// Hands a new recorder to LogManager with everything logged.
	public static RecordingLog Install(LogLevel level = LogLevel.Debug, ulong flags = ulong.MaxValue)
	{
		var log = new RecordingLog();
		LogManager.PrxLog = log;
		LogManager.LogLevel = level;
		LogManager.DebugFlags = flags;
		return log;
	}
}
