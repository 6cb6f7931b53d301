using System;

#region Auto-generated partial class
//
// Partial class helps making it easier to update
// the UI code from a .xib file.  This is safe
// for the C# compiler.
//
//
namespace Proxy.Mono.IOS.WebViewControl
{
	public partial class ProxyWebViewController
	{
		[global::Foundation.Outlet]
		UIKit.UIActivityIndicatorView ActivityDisplay { get; set; }
		
		[global::Foundation.Outlet]
		UIKit.UIBarButtonItem CloseButton { get; set; }
		
		[global::Foundation.Outlet]
		UIKit.UINavigationBar NavigationBar { get; set; }
		
		[global::Foundation.Outlet]
		UIKit.UINavigationItem NavigationBarTitle { get; set; }
		
		[global::Foundation.Outlet]
		UIKit.UIProgressView ProgressDisplay { get; set; }
		
		[global::Foundation.Outlet]
		UIKit.UIBarButtonItem RefreshButton { get; set; }
		
		[global::Foundation.Outlet]
		UIKit.UIBarButtonItem StopButton { get; set; }
		
		[global::Foundation.Outlet]
		UIKit.UILabel TitleLabel { get; set; }
		
		[global::Foundation.Outlet]
		WebKit.WKWebView WebView { get; set; }
		
		[global::Foundation.Action ("CloseAction:")]
		partial void CloseAction (global::Foundation.NSObject sender);
		
		[global::Foundation.Action ("RefreshAction:")]
		partial void RefreshAction (global::Foundation.NSObject sender);
		
		[global::Foundation.Action ("StopAction:")]
		partial void StopAction (global::Foundation.NSObject sender);
		
		void ReleaseDesignerOutlets ()
		{
			if (ActivityDisplay != null) {
				ActivityDisplay.Dispose ();
				ActivityDisplay = null;
			}
			
			if (CloseButton != null) {
				CloseButton.Dispose ();
				CloseButton = null;
			}
			
			if (NavigationBar != null) {
				NavigationBar.Dispose ();
				NavigationBar = null;
			}
			
			if (NavigationBarTitle != null) {
				NavigationBarTitle.Dispose ();
				NavigationBarTitle = null;
			}
			
			if (ProgressDisplay != null) {
				ProgressDisplay.Dispose ();
				ProgressDisplay = null;
			}
			
			if (RefreshButton != null) {
				RefreshButton.Dispose ();
				RefreshButton = null;
			}
			
			if (StopButton != null) {
				StopButton.Dispose ();
				StopButton = null;
			}
			
			if (TitleLabel != null) {
				TitleLabel.Dispose ();
				TitleLabel = null;
			}
			
			if (WebView != null) {
				WebView.Dispose ();
				WebView = null;
			}
		}
	}
}
#endregion
