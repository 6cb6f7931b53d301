/*
 * Carries a failed connect from ConnectWebsocket.Connect back to TransportWebSockets, which
 * records Exception in LastError and keeps CertError for a later attempt.
 */
using System;
using Proxy.Mono.Utility.PrxCom;
using Proxy.Mono.Utility.PrxPlatformInfo;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Transport.TransportWebSockets
{
    // Wraps the Exception that occurred when trying to connect to the remote server/proxy.
    public class WebsocketConnectionException : Exception
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebsocketConnectionException(Exception exception,
                                            ProxyCertError certError,
                                            ProxyServerDef webProxy)
        {
            // The base constructor gets no arguments, so Message is the default text and
            // InnerException stays null; the cause is only reachable through Exception.
            Exception = exception;
            CertError = certError;
            WebProxy = webProxy;
        }

        public Exception Exception { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public ProxyCertError CertError { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public ProxyServerDef WebProxy { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
    }
}
