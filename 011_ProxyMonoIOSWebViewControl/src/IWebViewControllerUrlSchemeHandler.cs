using Foundation;

namespace Proxy.Mono.IOS.WebViewControl
{
	/// <summary>
	/// Gets the URLs of the scheme it is registered for with ProxyWebViewController.RegisterUrlSchemeHandler;
	/// the web view does not navigate to them.
	/// </summary>
	public interface IWebViewControllerUrlSchemeHandler
	{
		void HandleUrl(NSUrl Url);
	}
}
