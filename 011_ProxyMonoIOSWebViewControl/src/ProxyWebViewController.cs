/*
 * Hosts a WKWebView in a view controller that loads a page supplied by its owner, shows load
 * progress and errors, and can act as a sign-on dialog. The nested navigation delegate forwards
 * WebKit callbacks to the controller. URLs whose scheme has a registered handler go to that
 * handler and are cancelled, while start, commit, redirect, finish and failure events drive the
 * progress bar, activity indicator and toolbar buttons. In sign-on mode, committing or being
 * redirected to a URL that begins with the configured complete URL stops loading, reads the web
 * view's cookies, records the named cookie in ADResult and dismisses the controller. Url must be
 * set before the view loads, because only ViewDidLoad issues the first request.
 */
using System;
using System.Collections.Generic;

using Foundation;
using UIKit;
using WebKit;
using Proxy.Mono.IOS.CommonControls;

namespace Proxy.Mono.IOS.WebViewControl
{
	[Register("ProxyWebViewController")]
	public partial class ProxyWebViewController : UIViewController
	{		
		public struct AuthDialogProperties
		{
			public NSUrl PIMSignonCompleteURL { set; get; }
			public string PIMSignonCookieName { set; get; }
			public Dictionary<string, string> PIMSignonInfo { set; get; }
		}
		public struct AuthDialogResult
		{
			public bool Success { set; get; }
			public string PIMSignonCookieValue { set; get; }
			public string Username { set; get; }
			public string Password { set; get; }
		}
		enum UIState
		{
			Loading,
			Loaded,
			Error
		}
		class WkNavigationFlunky : WKNavigationDelegate
		{
			readonly ProxyWebViewController controller;

			public WkNavigationFlunky(ProxyWebViewController controller)
			{
				this.controller = controller;
			}

			[Export("webView:decidePolicyForNavigationAction:")]
			public override void DecidePolicy (WKWebView webView, WKNavigationAction navigation, Action<WKNavigationActionPolicy> action)
			{
				NSUrl url = navigation.Request.Url;
				IWebViewControllerUrlSchemeHandler handler;
				// The dictionary compares keys ignoring case, so a handler registered for "myapp"
				// also claims "MYAPP" links. A claimed URL is cancelled so the web view never
				// tries to load it.
				if (controller.urlSchemeHandlers.TryGetValue(url.Scheme, out handler))
				{
					handler.HandleUrl(url);
					action(WKNavigationActionPolicy.Cancel);
				}
				else
					action(WKNavigationActionPolicy.Allow);
			}

			[Export("webView:didStartProvisionalNavigation:")]
			public override void DidStartProvisionalNavigation (WKWebView webView, WKNavigation navigation)
			{
				controller.OnWebViewLoadStarted();
			}
			
			[Export("webView:didReceiveServerRedirectForProvisionalNavigation:")]
			public override void DidReceiveServerRedirectForProvisionalNavigation (WKWebView webView, WKNavigation navigation)
			{
				controller.OnWebViewReceivedRedirect(webView.Url);
			}
			
			[Export("webView:didFinishNavigation:")]
			public override void DidFinishNavigation (WKWebView webView, WKNavigation navigation)
			{
				controller.OnWebViewLoadFinished();
			}
			
			[Export("webView:didCommitNavigation:")]
			public override void DidCommitNavigation (WKWebView webView, WKNavigation navigation)
			{	
				controller.OnWebViewCommitNavigation(webView.Url);
			}

			[Export("webView:didReceiveAuthenticationChallenge:completionHandler:")]
			public override void DidReceiveAuthenticationChallenge(WKWebView webView, NSUrlAuthenticationChallenge challenge, Action<NSUrlSessionAuthChallengeDisposition, NSUrlCredential> completionHandler)
			{
				// No credentials are supplied here; WebKit handles the challenge in its default
				// way.
				completionHandler(NSUrlSessionAuthChallengeDisposition.PerformDefaultHandling, null);
			}
			[Export("webView:didFailNavigation:withError:")]
			public override void DidFailNavigation (WKWebView webView, WKNavigation navigation, NSError error)
			{
				controller.OnWebViewLoadError(webView, new UIWebErrorArgs(error));
			}
			
			[Export("webView:didFailProvisionalNavigation:withError:")]
			public override void DidFailProvisionalNavigation (WKWebView webView, WKNavigation navigation, NSError error)
			{
				controller.OnWebViewLoadError(webView, new UIWebErrorArgs(error));
			}
		}

		public event EventHandler DidDisappear;

		/// <summary>The page the controller opens, set by its owner before it is shown.</summary>
		public NSUrl Url { set; get; }

		/// <summary>
		/// Maps URL schemes to handlers, keyed case-insensitively; DecidePolicy reads it on every
		/// navigation.
		/// </summary>
		readonly Dictionary<string, IWebViewControllerUrlSchemeHandler> urlSchemeHandlers = new Dictionary<string, IWebViewControllerUrlSchemeHandler>(StringComparer.OrdinalIgnoreCase);

		public override void DidReceiveMemoryWarning ()
		{
		}

		public override void ViewDidDisappear (bool animated)
		{
			base.ViewDidDisappear(animated);
			DidDisappear?.Invoke(this, EventArgs.Empty);
		}

		public bool RefreshOnNextAppearance { set; get; }
		public bool ActAsAuthDialog { private set; get; }
		public AuthDialogProperties ADProperties { private set; get; }
		public AuthDialogResult ADResult { private set; get; }

		/// <summary>
		/// Call before navigation reaches the complete URL, since HandleSignonComplete checks the
		/// flag on each commit and redirect.
		/// </summary>
		public void SetActAsAuthDialog(AuthDialogProperties adProperties)
		{
			ActAsAuthDialog = true;
			ADProperties = adProperties;
		}

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad();
			// The delegate is attached before the first request so that request's callbacks reach
			// the controller. When Url is null, nothing is loaded.
			WebView.NavigationDelegate = new WkNavigationFlunky(this);
			if (Url != null)
				WebView.LoadRequest(new NSUrlRequest(Url));
		}

		public override void ViewDidLayoutSubviews ()
		{
		}

		public override void ViewDidAppear(bool animated)
		{
			base.ViewDidAppear(animated);
			if (RefreshOnNextAppearance)
			{
				// The flag is cleared first so a single request causes only one reload.
				RefreshOnNextAppearance = false;
				Refresh();
			}
		}

		public void RegisterUrlSchemeHandler(string Scheme, IWebViewControllerUrlSchemeHandler Handler)
		{
			// Registering a scheme a second time replaces the earlier handler.
			urlSchemeHandlers[Scheme] = Handler;
		}

		public void Refresh()
		{
			WebView.Reload();
		}
		
		void OnWebViewLoadError(object sender, UIWebErrorArgs e)
		{
			UpdateUIState(UIState.Error);
			// In sign-on mode, dismissing the alert also closes the controller; otherwise the page
			// stays open.
			ShowError(e.Error.LocalizedDescription, ActAsAuthDialog);
		}

		private void OnWebViewLoadStarted ()
		{
			ProgressDisplay.SetProgress(0f, false);
			UpdateUIState(UIState.Loading);
		}
		private void OnWebViewLoadFinished()
		{
			ProgressDisplay.SetProgress(1f, true);
			TitleLabel.Text = WebView.Title;
			UpdateUIState(UIState.Loaded);
		}
		
		public void OnWebViewCommitNavigation(NSUrl url)
		{
				// Progress moves through 0 at start, 0.1 at commit and 1 (animated) at finish.
				ProgressDisplay.SetProgress(0.1f, false);
				HandleSignonComplete(url);
		}
		
		public void OnWebViewReceivedRedirect(NSUrl url)
		{
			HandleSignonComplete(url);
		}

		// As sign-on dialog, reaching the sign-on complete URL ends the dialog with the sign-on cookie.
		void HandleSignonComplete(NSUrl url)
		{
			// This is a case-insensitive prefix match, so the complete URL followed by a query
			// string also counts. The check runs on both commit and server redirect, so a redirect
			// to the complete URL is caught before that page loads.
			if (ActAsAuthDialog && url.AbsoluteString.StartsWith(ADProperties.PIMSignonCompleteURL.AbsoluteString, StringComparison.OrdinalIgnoreCase))
			{
				WebView.StopLoading();
				WebView.Configuration.WebsiteDataStore.HttpCookieStore.GetAllCookies(HandleCookies);
			}
		}
		void UpdateUIState(UIState NewState)
		{
			// Loaded and Error both count as not loading, so each hides the progress bar and
			// re-enables Refresh.
			bool loading = NewState == UIState.Loading;
			if (loading)
				ActivityDisplay.StartAnimating();
			else
				ActivityDisplay.StopAnimating();
			ProgressDisplay.Hidden = !loading;
			StopButton.Enabled = loading;
			RefreshButton.Enabled = !loading;
		}
		void BackWasClicked()
		{
		}
		
		public string WCVersion { private set; get; }

		private void ShowError (string Message, bool CloseOnDismiss)
		{
			var alert = new ProxyAlertView("Error", Message, "OK", new string[0], ProxyAlertViewStyle.Default, this);
			alert.DismissWithButtonIndex += (AlertView, ButtonIndex) => {
				if (CloseOnDismiss)
					DismissViewController(true, null);
			};
			alert.Show();
		}
		void TitleLabelTapped()
		{
		}


		void HandleEvent(object sender, EventArgs e)
		{
		}
		void HandleCookies(NSHttpCookie[] cookies)
		{
			// If several cookies share the name, the last one wins. If none match, ADResult keeps
			// its default with Success false. The controller is dismissed in either case.
			foreach (NSHttpCookie cookie in cookies)
			{
				if (cookie.Name == ADProperties.PIMSignonCookieName)
					ADResult = new AuthDialogResult { Success = true, PIMSignonCookieValue = cookie.Value };
			}
			DismissViewController(true, null);
		}
	}
#region designer
	partial class ProxyWebViewController
	{
		partial void CloseAction(NSObject sender)
		{
			DismissViewController(true, null);
		}

		partial void RefreshAction(NSObject sender)
		{
			Refresh();
		}

		partial void StopAction(NSObject sender)
		{
			WebView.StopLoading();
			// This returns the toolbar to its not-loading state immediately after the load is
			// stopped.
			UpdateUIState(UIState.Loaded);
		}
	}
#endregion
}
