using System;
using Proxy.Mono.Utility.PrxConfig;
using Proxy.Mono.Utility.PrxLog;
using Xunit;

public class ConfigTests
{
	readonly MemoryConfigHandler handler = new MemoryConfigHandler();

	public ConfigTests()
	{
		Global.Handler = handler;
		LogManager.LogLevel = LogLevel.Error;
		LogManager.DebugFlags = DBG.RPC;
	}

	[Fact]
	public void LoadAppliesTheSavedDebugPreferencesToLogManager()
	{
		handler.Preferences["DiagPreferenceLevel"] = "Debug";
		handler.Preferences["DiagPreferenceFlags"] = (DBG.CERT | DBG.WEBSOCKETS).ToString();

		PrxDebugLogConfig.Instance.Load();

		Assert.Equal(LogLevel.Debug, LogManager.LogLevel);
		Assert.Equal(DBG.CERT | DBG.WEBSOCKETS, LogManager.DebugFlags);
	}

	[Fact]
	public void UnsetOrUnreadablePreferencesLeaveLogManagerAsItWas()
	{
		PrxDebugLogConfig.Instance.Load();
		handler.Preferences["DiagPreferenceLevel"] = "loud";
		handler.Preferences["DiagPreferenceFlags"] = "-1";
		PrxDebugLogConfig.Instance.Load();

		Assert.Equal(LogLevel.Error, LogManager.LogLevel);
		Assert.Equal(DBG.RPC, LogManager.DebugFlags);
	}

	[Fact]
	public void SaveLevelAndSaveFlagsWriteLogManagersValuesBackAndLoadReadsThem()
	{
		LogManager.LogLevel = LogLevel.Info;
		PrxDebugLogConfig.Instance.SaveLevel();
		LogManager.DebugFlags = DBG.CLIPBOARD;
		PrxDebugLogConfig.Instance.SaveFlags();
		Assert.Equal(2, handler.Saves);

		LogManager.LogLevel = LogLevel.None;
		LogManager.DebugFlags = 0;
		PrxDebugLogConfig.Instance.Load();
		Assert.Equal(LogLevel.Info, LogManager.LogLevel);
		Assert.Equal(DBG.CLIPBOARD, LogManager.DebugFlags);
	}

	[Fact]
	public void WorkstationIdentityIsStoredThroughTheHandler()
	{
		var id = Guid.NewGuid();
		WorkstationConfig.Instance.WorkstationId = id;
		WorkstationConfig.Instance.HostPIN = "4711";

		Assert.Equal(id.ToString(), handler.Values["WorkstationId"]);
		Assert.Equal("4711", handler.Values["HostPIN"]);
	}
}
