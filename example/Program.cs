// The calling program's part, and no more: config handler, debug settings, the file log, a module logger,
// then an alert over a controller on the iOS stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Proxy.Mono.IOS.CommonControls;
using Proxy.Mono.Utility.PrxConfig;
using Proxy.Mono.Utility.PrxLog;
using UIKit;

class Program
{
	// The program's config store: user preferences kept in memory.
	class PreferencesHandler : EmptyConfigHandler, IPrxConfigHandler
	{
		readonly Dictionary<string, string> preferences = new Dictionary<string, string> { ["DiagPreferenceLevel"] = "Debug" };

		public new void GetUserPreferenceValue(string Name, out string Value) => preferences.TryGetValue(Name, out Value);
		public new void SetUserPreferenceValue(string Name, string Value) => preferences[Name] = Value;
	}

	static void Main()
	{
		Global.Handler = new PreferencesHandler();
		PrxDebugLogConfig.Instance.Load();

		string dir = Path.Combine(Path.GetTempPath(), "security-example-" + Guid.NewGuid().ToString("N"));
		var mobileLog = new MobileLog(dir, new LogNamePattern("example0.log", 7, 1, 9, 99), null, null,
			4096, 64 * 1024, 1024 * 1024, new SystemDiagnosticsLogger());
		LogManager.PrxLog = mobileLog;

		Logger logger = Logger.Register("Example");
		logger.WriteInfo("Log level loaded from the preferences: {0}", LogManager.LogLevel);
		new InstanceLogger(logger, "session-1").WriteDebug("connected to {0}", "host-1");
		mobileLog.Flush();

		string file = Directory.GetFiles(dir).Single();
		Console.WriteLine("Log file: " + file);
		foreach (string line in File.ReadAllLines(file))
			Console.WriteLine("  " + line);

		var controller = new UIViewController();
		var alert = new ProxyAlertView("Connect", "Choose a host", "Cancel", new[] { "host-1", "host-2" }, ProxyAlertViewStyle.Default, controller);
		alert.DismissWithButtonIndex += (view, index) => Console.WriteLine("Alert dismissed with button index " + index);
		alert.Show();
		alert.Subviews[0].Subviews.OfType<UIButton>().Last().SendActionForControlEvents(UIControlEvent.TouchUpInside);
	}
}
