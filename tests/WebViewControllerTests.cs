using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Foundation;
using Proxy.Mono.IOS.CommonControls;
using Proxy.Mono.IOS.WebViewControl;
using UIKit;
using Xunit;

public class WebViewControllerTests : IDisposable
{
	readonly LocalWebServer server = new LocalWebServer();
	readonly UIViewController root = new UIViewController();
	readonly ProxyWebViewController controller = new ProxyWebViewController();
	int disappeared;

	public WebViewControllerTests() => controller.DidDisappear += (s, e) => disappeared++;

	public void Dispose() => server.Dispose();

	// The controller's outlets, as its nib filled them.
	T Outlet<T>(string name) => (T)typeof(ProxyWebViewController).GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(controller);

	void Open(string url)
	{
		controller.Url = new NSUrl(url);
		root.PresentViewController(controller, true, null);
	}

	class SchemeHandler : IWebViewControllerUrlSchemeHandler
	{
		public readonly List<string> Urls = new List<string>();
		public void HandleUrl(NSUrl Url) => Urls.Add(Url.AbsoluteString);
	}

	[Fact]
	public void PageOpensAndTheLoadCallbacksDriveStateAndProgress()
	{
		var whileLoading = new List<object>();
		server.OnRequest = path => whileLoading.AddRange(new object[] {
			Outlet<UIActivityIndicatorView>("ActivityDisplay").IsAnimating, Outlet<UIBarButtonItem>("StopButton").Enabled,
			Outlet<UIBarButtonItem>("RefreshButton").Enabled, Outlet<UIProgressView>("ProgressDisplay").Hidden });

		Open(server.BaseUrl + "home");

		Assert.Equal(new object[] { true, true, false, false }, whileLoading);
		Assert.Equal("Page /home", Outlet<UILabel>("TitleLabel").Text);
		Assert.Equal(1f, Outlet<UIProgressView>("ProgressDisplay").Progress);
		Assert.True(Outlet<UIProgressView>("ProgressDisplay").Hidden);
		Assert.False(Outlet<UIActivityIndicatorView>("ActivityDisplay").IsAnimating);
		Assert.False(Outlet<UIBarButtonItem>("StopButton").Enabled);
		Assert.True(Outlet<UIBarButtonItem>("RefreshButton").Enabled);
	}

	[Fact]
	public void RefreshActionAndRefreshOnNextAppearanceReloadThePage()
	{
		Open(server.BaseUrl + "home");
		Outlet<UIBarButtonItem>("RefreshButton").SendAction();
		Assert.Equal(2, server.Hits["/home"]);

		controller.RefreshOnNextAppearance = true;
		controller.ViewDidAppear(false);
		controller.ViewDidAppear(false);
		Assert.Equal(3, server.Hits["/home"]);
		Assert.False(controller.RefreshOnNextAppearance);
	}

	[Fact]
	public void RegisteredSchemesUrlReachesItsHandlerAndThatNavigationIsCancelled()
	{
		var handler = new SchemeHandler();
		controller.RegisterUrlSchemeHandler("proxyapp", handler);
		Open(server.BaseUrl + "jump");

		Assert.Equal(new[] { "proxyapp://opened?item=7" }, handler.Urls);
		Assert.False(server.Hits.ContainsKey("/opened"));
		Assert.Equal(server.BaseUrl + "jump", controller.Url.AbsoluteString);
		Assert.Equal(1, server.Hits["/jump"]);
	}

	[Fact]
	public void SignOnDialogEndsWithTheSignOnCookieInItsResultAndCloses()
	{
		controller.SetActAsAuthDialog(new ProxyWebViewController.AuthDialogProperties {
			PIMSignonCompleteURL = new NSUrl(server.BaseUrl + "complete"), PIMSignonCookieName = "SignOnToken" });
		Open(server.BaseUrl + "signon");

		Assert.True(controller.ADResult.Success);
		Assert.Equal("tok-42", controller.ADResult.PIMSignonCookieValue);
		Assert.Null(root.PresentedViewController);
		Assert.Equal(1, disappeared);
		Assert.False(server.Hits.ContainsKey("/complete"));
	}

	[Fact]
	public void LoadErrorShowsAnAlertThatClosesASignOnDialogOnDismiss()
	{
		controller.SetActAsAuthDialog(new ProxyWebViewController.AuthDialogProperties {
			PIMSignonCompleteURL = new NSUrl(server.BaseUrl + "complete"), PIMSignonCookieName = "SignOnToken" });
		Open($"http://127.0.0.1:{LocalWebServer.FreePort()}/signon");

		var alert = controller.View.Subviews.OfType<ProxyAlertView>().Single();
		Assert.False(alert.Hidden);
		Assert.True(Outlet<UIBarButtonItem>("RefreshButton").Enabled);
		Assert.Equal(0, disappeared);

		alert.DismissWithClickedButtonIndex(alert.CancelButtonIndex);
		Assert.Equal(1, disappeared);
		Assert.False(controller.ADResult.Success);
	}

	[Fact]
	public void CloseActionClosesTheControllerAndDidDisappearFires()
	{
		Open(server.BaseUrl + "home");
		Outlet<UIBarButtonItem>("CloseButton").SendAction();

		Assert.Equal(1, disappeared);
		Assert.Null(root.PresentedViewController);
	}
}
