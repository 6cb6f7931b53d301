/*
 * Defines how proxies are chosen for a URL and how the proxy that last connected for a URL is
 * remembered, read back and cleared.
 */
using System;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Utility.PrxPlatformInfo
{
	/// <summary>
	/// Callback type passed to GetWebProxiesForUrl.
	/// </summary>
	public delegate void ProxyListCompleteHandler(object Sender, ProxyServerDef[] Proxies);

	public interface IWebProxyConfiguration
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		ProxyServerDef[] GetWebProxiesForUrl(Uri Url, ProxyListCompleteHandler Callback);

		[MethodImpl(MethodImplOptions.NoInlining)]
		void SetLastConnectMethodForUrl(Uri TargetUrl, ProxyServerDef ProxyServer);

		[MethodImpl(MethodImplOptions.NoInlining)]
		ProxyServerDef GetLastConnectMethodForUrl(Uri TargetUrl);

		[MethodImpl(MethodImplOptions.NoInlining)]
		void ClearConnectMethodCache();
	}
}
