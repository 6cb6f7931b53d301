/*
 * Carries the outcome of a successful ConnectWebsocket.Connect: the upgraded websocket, the
 * resolved peer endpoint, and the certificate error and web proxy given to the attempt.
 * TransportWebSockets.Connect stores Websocket and Transport and repackages the rest as
 * TransportConnectionAttributes. Every property has a private setter and is assigned only in the
 * constructor.
 */
using System.Net;
using Proxy.Mono.Utility.PrxPlatformInfo;
using Proxy.Mono.Transport.Websockets;
using Proxy.Mono.Transport.PrxNetClient;
using Proxy.Mono.Utility.PrxCom;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Transport.TransportWebSockets
{
    public class WebsocketConnectionParams
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebsocketConnectionParams(WebsocketConnection websocket, PeerConnection connection,
                                         ProxyCertError certError,
                                         ProxyServerDef webProxy,
                                         ConnectionTransport transport)
        {
            Websocket = websocket;
            Connection = connection;
            CertError = certError;
            WebProxy = webProxy;
            Transport = transport;
        }

        public WebsocketConnection Websocket { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public PeerConnection Connection { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public ProxyCertError CertError { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public ProxyServerDef WebProxy { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        /// <summary>
        /// In the shown code this is the ConnectWebsocket that made the connection, whose Cleanup
        /// disposes the TCP and TLS streams beneath the websocket.
        /// </summary>
        public ConnectionTransport Transport { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
    }
}
