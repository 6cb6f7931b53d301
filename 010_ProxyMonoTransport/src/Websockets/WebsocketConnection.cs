using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Proxy.Mono.Utility;
using System.Security.Cryptography;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace Proxy.Mono.Transport.Websockets
{
	// used to gather data and values from transport
	public class WebsocketConnection : System.IO.Stream
	{
		private const string WEBSOCKET_VERSION = "13";
		
		// used to generate response
		private const string WEBSOCKET_SEC_GUID = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
		private const string WEBSOCKET_URI_GWS = "/ws/gws/";
		private const string WEBSOCKET_URI_HOST = "/ws/host/";

		private const int WEBSOCKET_MASK_SIZE = 4;
		private const int WEBSOCKET_MAX_HEADER_LENGTH = 14;

		private const int TRANSPORT_BUFFER_SIZE = 16384;

		#region Properties
		public enum WebsocketServerType
		{
			HOST,
			GWS
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool forceDataFlush_ = false;
		public bool FlushAfterEveryWrite
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { forceDataFlush_ = value; }
		}

		#region Stream
		public override bool CanRead {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
		}

		public override bool CanSeek {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return false; }
		}

		public override bool CanWrite {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return true; }
		}

		public override long Length {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return 0; }
		}

		public override long Position {
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { }
		}
		#endregion
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string serverHost;
		public string ServerHost
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { serverHost = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		int serverPort;
		public int ServerPort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { serverPort = value; }
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		WebsocketServerType serverType;
		public WebsocketServerType ServerType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { serverType = value; }
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool secureConnection;
		public bool SecureConnection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { secureConnection = value; }
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		Stream connectionStream;
		public Stream ConnectionStream
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { connectionStream = value; }
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool usingWebProxy;
		public bool UsingWebProxy
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { usingWebProxy = value; }
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool tunneling;
		public bool Tunneling
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { tunneling = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool serverWebsocket;
		public bool ServerWebsocket
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { serverWebsocket = value; }
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool handshakePerformed = false;
		public bool HandshakeSuccessful
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { handshakePerformed = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool readEndOfStream_;
		public bool ReadEndOfStream
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { readEndOfStream_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool transportError = false;
		public bool TransportError
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { transportError = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool isClosing_ = false;
		public bool IsClosing
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { isClosing_ = value; }
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool closeReceived_ = false;
		public bool CloseReceived
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { closeReceived_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool closeSent_ = false;
		public bool CloseSent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { closeSent_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		SemaphoreSlim closeReceivedEventAsync_;
		private SemaphoreSlim CloseReceivedEventAsync
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { closeReceivedEventAsync_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		int bytesLeftInFrame_ = 0;
		int BytesLeftInFrame
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { bytesLeftInFrame_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		int maskingPosInFrame_ = 0;
		int MaskingPosInFrame
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { maskingPosInFrame_ = value; }
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		byte[] currentReadFrameMask_ = new byte[WEBSOCKET_MASK_SIZE];
		byte[] CurrentReadFrameMask
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { currentReadFrameMask_ = value; }
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		byte[] currentWriteFrameMask_ = new byte[WEBSOCKET_MASK_SIZE];
		byte[] CurrentWriteFrameMask
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { currentWriteFrameMask_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		byte[] readHeader_;
		byte[] ReadHeader
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { readHeader_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		byte[] writeHeader_;
		byte[] WriteHeader
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { writeHeader_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		TransportBuffer sendTransportBuffer_ = null;
		TransportBuffer SendTransportBuffer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { sendTransportBuffer_ = value; }
		}

		string ServerAbsoluteURL
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				StringBuilder absurl = new StringBuilder();
				if(this.secureConnection)
				{
					absurl.AppendFormat("wss://{0}", this.ServerHostAndPort);
				}
				else
				{
					absurl.AppendFormat("ws://{0}", this.ServerHostAndPort);
				}
				absurl.Append(this.ServerRelativePath);
			
				return absurl.ToString();
			}
		}

		string ServerHostAndPort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return string.Format("{0}:{1}", this.serverHost, this.serverPort); }
		}

		string ServerRelativePath
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (WebsocketServerType.GWS == this.serverType ? WEBSOCKET_URI_GWS : WEBSOCKET_URI_HOST); }
		}
		#endregion
		
		private Proxy.Mono.Utility.PrxLog.InstanceLogger instanceLogger;
		private Proxy.Mono.Utility.PrxLog.InstanceLogger Log
		{
[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.instanceLogger; }
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WebsocketConnection(string serverHost, int serverPort, WebsocketServerType serverType, bool secureConnection, bool usingWebProxy, bool tunneling, Stream connectionStream)
		{
			#if DEBUG
			System.Diagnostics.Debug.Assert(!String.IsNullOrWhiteSpace(serverHost));
			System.Diagnostics.Debug.Assert((0 < serverPort && serverPort <= 65535));
			#endif

			this.ServerHost = serverHost;
			this.ServerPort = serverPort;
			this.ServerType = serverType;
			this.SecureConnection = secureConnection;
			this.UsingWebProxy = usingWebProxy;
			this.Tunneling = tunneling;
			this.ConnectionStream = connectionStream;
		}

		#region Stream
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateHTTPHeaderFromServer(HTTPResponseHeader http_header, ref string accept_key)
		{
			if (HttpStatusCode.SwitchingProtocols != http_header.StatusCode)
			{
				throw new Exception("Status code is invalid");
			}

			if (!http_header.Headers.ContainsKey("Sec-WebSocket-Accept"))
			{
				throw new Exception("Websocket protocol not accepted by server");
			}

			#if DEBUG
			Log.WriteDebug("Checking key", http_header.Headers["Sec-WebSocket-Accept"]);
			#endif
			if (1 != http_header.Headers["Sec-WebSocket-Accept"].Count ||
				http_header.Headers["Sec-WebSocket-Accept"].First() != accept_key)
			{
				throw new Exception("Websocket protocol handshake is invalid");
			}

			if (!http_header.Headers.ContainsKey("Upgrade") ||
				!http_header.Headers.ContainsKey("Connection") ||
				!http_header.Headers.ContainsKey("Sec-WebSocket-Protocol"))
			{
				throw new Exception("Websocket protocol fields are wrong");
			}
		}
		#endregion
	}
}
