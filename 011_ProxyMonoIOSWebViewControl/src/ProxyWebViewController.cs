using System;
using System.Collections.Generic;

using Foundation;
using UIKit;
using WebKit;
using SystemConfiguration;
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
		class WkNavigationFlunky : WKNavigationDelegate
		{
			public WkNavigationFlunky(ProxyWebViewController controller)
			{
			}

			[Export("webView:decidePolicyForNavigationAction:")]
			public override void DecidePolicy (WKWebView webView, WKNavigationAction navigation, Action<WKNavigationActionPolicy> action)
			{
			}

			[Export("webView:didStartProvisionalNavigation:")]
			public override void DidStartProvisionalNavigation (WKWebView webView, WKNavigation navigation)
			{
			}
			
			[Export("webView:didReceiveServerRedirectForProvisionalNavigation:")]
			public override void DidReceiveServerRedirectForProvisionalNavigation (WKWebView webView, WKNavigation navigation)
			{
			}
			
			[Export("webView:didFinishNavigation:")]
			public override void DidFinishNavigation (WKWebView webView, WKNavigation navigation)
			{
			}
			
			[Export("webView:didCommitNavigation:")]
			public override void DidCommitNavigation (WKWebView webView, WKNavigation navigation)
			{	
			}

			[Export("webView:didReceiveAuthenticationChallenge:completionHandler:")]
			public override void DidReceiveAuthenticationChallenge(WKWebView webView, NSUrlAuthenticationChallenge challenge, Action<NSUrlSessionAuthChallengeDisposition, NSUrlCredential> completionHandler)
			{
			}
			[Export("webView:didFailNavigation:withError:")]
			public override void DidFailNavigation (WKWebView webView, WKNavigation navigation, NSError error)
			{
			}
			
			[Export("webView:didFailProvisionalNavigation:withError:")]
			public override void DidFailProvisionalNavigation (WKWebView webView, WKNavigation navigation, NSError error)
			{
			}
		}

		public event EventHandler DidDisappear;

		public override void DidReceiveMemoryWarning ()
		{
		}

		public override void ViewDidDisappear (bool animated)
		{
		}

		public bool RefreshOnNextAppearance { set; get; }
		public bool ActAsAuthDialog { private set; get; }
		public AuthDialogProperties ADProperties { private set; get; }
		public AuthDialogResult ADResult { private set; get; }

		public void SetActAsAuthDialog(AuthDialogProperties adProperties)
		{
			ActAsAuthDialog = true;
			ADProperties = adProperties;
		}

		public override void ViewDidLoad ()
		{
		}

		public override void ViewDidLayoutSubviews ()
		{
		}

		public override void ViewDidAppear(bool animated)
		{
		}

		public void RegisterUrlSchemeHandler(string Scheme, IWebViewControllerUrlSchemeHandler Handler)
		{
		}

		public void Refresh()
		{
		}
		
		void OnWebViewLoadError(object sender, UIWebErrorArgs e)
		{
		}

		private void OnWebViewLoadStarted ()
		{
		}
		private void OnWebViewLoadFinished()
		{
		}
		
		public void OnWebViewCommitNavigation(NSUrl url)
		{
				ProgressDisplay.SetProgress(0.1f, false);
		}
		
		public void OnWebViewReceivedRedirect(NSUrl url)
		{
		}
		void UpdateUIState(UIState NewState)
		{
		}
		void BackWasClicked()
		{
		}
		
		public string WCVersion { private set; get; }

		private void ShowError (string Message, bool CloseOnDismiss)
		{
		}
		void TitleLabelTapped()
		{
		}


		void HandleEvent(object sender, EventArgs e)
		{
		}
		void HandleCookies(NSHttpCookie[] cookies)
		{
		}
	}
#region designer
	partial class ProxyWebViewController
	{
		partial void CloseAction(NSObject sender)
		{
		}

		partial void RefreshAction(NSObject sender)
		{
		}

		partial void StopAction(NSObject sender)
		{
		}
	}
#endregion
}
