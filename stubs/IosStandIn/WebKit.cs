// Stand-in for iOS's WebKit (this machine has no iOS SDK): only the members 011 uses. It is no browser engine:
// a WKWebView fetches a page over HTTP (redirects one by one, cookies kept in its cookie store), takes the
// page's <title>, renders nothing, and tells its navigation delegate each step as WebKit does, at once.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Foundation;
using UIKit;

namespace WebKit
{
	public enum WKNavigationActionPolicy { Cancel, Allow }

	public class WKNavigation : NSObject { }

	public class WKNavigationAction : NSObject
	{
		internal WKNavigationAction(NSUrlRequest request) { Request = request; }
		public NSUrlRequest Request { get; }
	}

	public class WKNavigationDelegate : NSObject
	{
		public virtual void DecidePolicy(WKWebView webView, WKNavigationAction navigationAction, Action<WKNavigationActionPolicy> decisionHandler) => decisionHandler(WKNavigationActionPolicy.Allow);
		public virtual void DidStartProvisionalNavigation(WKWebView webView, WKNavigation navigation) { }
		public virtual void DidReceiveServerRedirectForProvisionalNavigation(WKWebView webView, WKNavigation navigation) { }
		public virtual void DidCommitNavigation(WKWebView webView, WKNavigation navigation) { }
		public virtual void DidFinishNavigation(WKWebView webView, WKNavigation navigation) { }
		public virtual void DidFailNavigation(WKWebView webView, WKNavigation navigation, NSError error) { }
		public virtual void DidFailProvisionalNavigation(WKWebView webView, WKNavigation navigation, NSError error) { }
		public virtual void DidReceiveAuthenticationChallenge(WKWebView webView, NSUrlAuthenticationChallenge challenge, Action<NSUrlSessionAuthChallengeDisposition, NSUrlCredential> completionHandler) =>
			completionHandler(NSUrlSessionAuthChallengeDisposition.PerformDefaultHandling, null);
	}

	public class WKHttpCookieStore : NSObject
	{
		internal readonly CookieContainer Cookies = new CookieContainer();

		public void GetAllCookies(Action<NSHttpCookie[]> completionHandler) =>
			completionHandler(Cookies.GetAllCookies().Select(c => new NSHttpCookie(c.Name, c.Value)).ToArray());
	}

	public class WKWebsiteDataStore : NSObject
	{
		public WKHttpCookieStore HttpCookieStore { get; } = new WKHttpCookieStore();
	}

	public class WKWebViewConfiguration : NSObject
	{
		public WKWebsiteDataStore WebsiteDataStore { get; } = new WKWebsiteDataStore();
	}

	public class WKWebView : UIView
	{
		const int MaximumRedirects = 10;
		HttpClient client;
		NSUrlRequest lastRequest;
		bool stopped;

		public WKWebViewConfiguration Configuration { get; } = new WKWebViewConfiguration();
		public WKNavigationDelegate NavigationDelegate { get; set; }
		public NSUrl Url { get; private set; }
		public string Title { get; private set; }

		public WKNavigation LoadRequest(NSUrlRequest request)
		{
			lastRequest = request;
			var navigation = new WKNavigation();
			Load(request, navigation);
			return navigation;
		}

		public WKNavigation Reload() => lastRequest == null ? null : LoadRequest(new NSUrlRequest(Url ?? lastRequest.Url));

		public void StopLoading() => stopped = true;

		bool Allowed(NSUrlRequest request)
		{
			WKNavigationActionPolicy policy = WKNavigationActionPolicy.Allow;
			NavigationDelegate?.DecidePolicy(this, new WKNavigationAction(request), p => policy = p);
			return policy == WKNavigationActionPolicy.Allow;
		}

		void Load(NSUrlRequest request, WKNavigation navigation)
		{
			if (!Allowed(request))
				return;
			stopped = false;
			NavigationDelegate?.DidStartProvisionalNavigation(this, navigation);
			client ??= new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = Configuration.WebsiteDataStore.HttpCookieStore.Cookies });
			Uri uri = new Uri(request.Url.AbsoluteString);
			string page;
			try
			{
				for (int redirects = 0; ; redirects++)
				{
					using HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult();
					int status = (int)response.StatusCode;
					if (status >= 300 && status < 400 && response.Headers.Location != null && redirects < MaximumRedirects)
					{
						Uri location = response.Headers.Location;
						uri = new Uri(uri, location);
						var redirect = new NSUrlRequest(new NSUrl(location.IsAbsoluteUri ? location.OriginalString : uri.AbsoluteUri));
						if (!Allowed(redirect))
							return;
						Url = redirect.Url;
						NavigationDelegate?.DidReceiveServerRedirectForProvisionalNavigation(this, navigation);
						if (stopped)
							return;
						continue;
					}
					response.EnsureSuccessStatusCode();
					page = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					break;
				}
			}
			catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException || e is NotSupportedException)
			{
				NavigationDelegate?.DidFailProvisionalNavigation(this, navigation, new NSError(e.Message));
				return;
			}
			if (stopped)
				return;
			Url = new NSUrl(uri.AbsoluteUri);
			NavigationDelegate?.DidCommitNavigation(this, navigation);
			if (stopped)
				return;
			Title = Regex.Match(page, "<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value;
			NavigationDelegate?.DidFinishNavigation(this, navigation);
		}
	}
}
