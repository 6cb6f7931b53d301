/*
 * Declares the websocket transport factory, an ITransportFactory that here has only an empty
 * parameterless constructor.
 */
using Proxy.Mono.Utility.PrxCom;
using Proxy.Mono.Transport.PrxNetClient;
using Proxy.Mono.Transport.Websockets;
using Proxy.Mono.Utility.PrxPlatformInfo;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Transport.TransportWebSockets
{
    public class TransportWebSocketsFactory : ITransportFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransportWebSocketsFactory()
        {
        }
    }
}
