using System.Diagnostics;
using Proxy.Mono.Utility;
using Proxy.Mono.Transport.PrxNetClient;
using Proxy.Mono.Transport.Websockets;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Transport.TransportWebSockets
{
	public class ConnectedWebsocket
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		WebsocketConnection websocket;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		PeerConnection connection;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConnectedWebsocket(WebsocketConnection websocket, PeerConnection connection)
		{
			#if DEBUG
			System.Diagnostics.Debug.Assert(null != websocket);
			System.Diagnostics.Debug.Assert(null != connection);
			#endif

			this.Websocket = websocket;
			this.Connection = connection;
		}
		
		#region Properties
		public WebsocketConnection Websocket
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { websocket = value; }
		}

		public PeerConnection Connection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { connection = value; }
		}
		#endregion
	}
}
