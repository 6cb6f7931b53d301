using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Proxy.Mono.Utility.PrxLog;
using Xunit;

public class LoggingTests
{
	static readonly int Tid = Thread.CurrentThread.ManagedThreadId;

	[Fact]
	public void RegisteredModuleLoggerWritesEachLevelToTheSink()
	{
		var log = RecordingLog.Install();
		var logger = Logger.Register("Logging.Module");

		logger.WriteError("e{0}", 1);
		logger.WriteWarning("w{0}", 2);
		logger.WriteInfo("i{0}", 3);
		logger.WriteDebug("d{0}", 4);
		logger.WriteDebugWithPrefix(DBG.CERT, "[pre]", "x{0}", 5);
		logger.WriteException(new InvalidOperationException("boom"));

		Assert.Equal(new[] {
			$"Error Logging.Module {Tid} e1",
			$"Warning Logging.Module {Tid} w2",
			$"Info Logging.Module {Tid} i3",
			$"Debug Logging.Module {Tid} d4",
			$"Debug Logging.Module {Tid} [pre] x5",
			$"Exception Logging.Module {Tid} boom",
		}, log.Entries);
		Assert.Contains("Logging.Module", LogManager.Modules);
	}

	[Fact]
	public void LevelFilterKeepsEntriesUpToTheManagersLevel()
	{
		var log = RecordingLog.Install(LogLevel.Warning);
		var logger = Logger.Register("Logging.Level");

		logger.WriteDebug("debug");
		logger.WriteInfo("info");
		logger.WriteWarning("warning");
		logger.WriteError("error");
		LogManager.LogLevel = LogLevel.None;
		logger.WriteError("none");

		Assert.Equal(new[] { $"Warning Logging.Level {Tid} warning", $"Error Logging.Level {Tid} error" }, log.Entries);
	}

	[Fact]
	public void FlagOverloadsWriteOnlyWhenOneOfTheirFlagsIsOn()
	{
		var log = RecordingLog.Install(flags: DBG.CERT | DBG.RPC);
		var logger = Logger.Register("Logging.Flags");

		logger.WriteInfo(DBG.WEBSOCKETS, "off");
		logger.WriteInfo(DBG.WEBSOCKETS | DBG.RPC, "on");
		logger.WriteError(DBG.TRANSPORT, "off");
		logger.WriteException(DBG.TRANSPORT, new Exception("off"));
		logger.DumpHex(DBG.TRANSPORT, "off", new byte[] { 1 });

		Assert.Equal(new[] { $"Info Logging.Flags {Tid} on" }, log.Entries);
	}

	[Fact]
	public void AddedModuleStartsEnabledAndADisabledOrRemovedOneIsSilent()
	{
		var log = RecordingLog.Install();
		var logger = Logger.Register("Logging.Enable");
		logger.WriteInfo("enabled");

		LogManager.EnableModule("Logging.Enable", false);
		logger.WriteInfo("disabled");
		LogManager.EnableModule("Logging.Enable", true);
		logger.WriteInfo("again");

		LogManager.RemoveModule("Logging.Enable");
		logger.WriteInfo("removed");
		new Logger("Logging.NeverAdded").WriteError("unregistered");

		Assert.Equal(new[] { $"Info Logging.Enable {Tid} enabled", $"Info Logging.Enable {Tid} again" }, log.Entries);
		Assert.DoesNotContain("Logging.Enable", LogManager.Modules);
	}

	[Fact]
	public void LoggerContextGoesToTheSinkAndWithoutASinkNothingThrows()
	{
		var log = RecordingLog.Install();
		var logger = Logger.Register("Logging.NoSink");
		LogManager.PrxLog = null;
		logger.WriteError("e");
		logger.WriteException(new Exception());
		logger.DumpHex(DBG.CERT, "data", new byte[] { 1, 2 });
		logger.LoggerContext = new IntPtr(7);

		LogManager.PrxLog = log;
		logger.LoggerContext = new IntPtr(42);
		Assert.Empty(log.Entries);
		Assert.Equal(new IntPtr(42), log.LoggerContext);
	}

	[Fact]
	public void InstanceLoggerPutsItsPrefixOnEachEntry()
	{
		var log = RecordingLog.Install();
		var module = Logger.Register("Logging.Instance");
		var owner = new object();

		new InstanceLogger(module, owner).WriteWarning("w{0}", 1);
		var named = new InstanceLogger(module, "conn{1}");
		named.WriteInfo(DBG.CERT, "i{0}", 2);
		named.WriteDebug(DBG.CERT, "d{0}", 3);
		named.DumpHex(DBG.CERT, "bytes", new byte[] { 0xAB });

		Assert.Equal(new[] {
			$"Warning Logging.Instance {Tid} Object#{owner.GetHashCode()} w1",
			$"Info Logging.Instance {Tid} conn{{1}} i2",
			$"Debug Logging.Instance {Tid} conn{{1}} d3",
			$"Debug Logging.Instance {Tid} conn{{1}} bytes 0000: AB",
		}, log.Entries);
	}

	[Fact]
	public void DumpHexWritesSixteenBytesALineFromOffsetForCount()
	{
		var log = RecordingLog.Install();
		var logger = Logger.Register("Logging.Hex");
		var data = new byte[40];
		for (int i = 0; i < data.Length; i++)
			data[i] = (byte)i;

		logger.DumpHex(DBG.CERT, "count", data, 2, 18);
		logger.DumpHex(DBG.CERT, "tail", data, 36);

		Assert.Equal(new[] {
			$"Debug Logging.Hex {Tid} count 0000: 02 03 04 05 06 07 08 09 0A 0B 0C 0D 0E 0F 10 11",
			$"Debug Logging.Hex {Tid} count 0010: 12 13",
			$"Debug Logging.Hex {Tid} tail 0000: 24 25 26 27",
		}, log.Entries);
	}

	[Fact]
	public void SystemDiagnosticsLoggerWritesOneTraceLineAnEntry()
	{
		var text = new StringWriter();
		var listener = new TextWriterTraceListener(text);
		Trace.Listeners.Add(listener);
		try
		{
			RecordingLog.Install();
			LogManager.PrxLog = new SystemDiagnosticsLogger();
			Logger.Register("Logging.Trace").WriteWarning("disk {0}% full", 93);
			LogManager.PrxLog.WriteException("Logging.Trace", 5, new InvalidOperationException("broken"));
			listener.Flush();
		}
		finally
		{
			Trace.Listeners.Remove(listener);
		}

		var lines = text.ToString().Split(Environment.NewLine);
		Assert.Matches($@"^\d{{4}}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{{3}} Warning Logging\.Trace \[{Tid}\] disk 93% full$", lines[0]);
		Assert.Matches(@" Error Logging\.Trace \[5\] System\.InvalidOperationException: broken$", lines[1]);
	}

	[Fact]
	public void DebugFlagsMapNamesEachFlag()
	{
		Assert.Equal("WEBSOCKETS", DBG.DebugFlagsMap[DBG.WEBSOCKETS]);
		Assert.Equal("CLIPBOARD", DBG.DebugFlagsMap[DBG.CLIPBOARD]);
		Assert.Equal(24, DBG.DebugFlagsMap.Count);
	}
}
