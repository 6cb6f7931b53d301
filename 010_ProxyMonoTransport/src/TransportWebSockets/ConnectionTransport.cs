using System.Diagnostics;
using System.Net.Security;
using System.Net.Sockets;
using Proxy.Mono.Transport.Websockets;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Transport.TransportWebSockets
{
	public class ConnectionTransport
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		TcpClient tcpClient_;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		NetworkStream tcpStream_;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		SslStream streamSsl_;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		bool trustedSslCert_;
				
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConnectionTransport(TcpClient tcpClient, NetworkStream networkStream, SslStream sslStream, bool trustedSSLCertificate)
		{
			#if DEBUG
			System.Diagnostics.Debug.Assert(null != tcpClient);
			System.Diagnostics.Debug.Assert(null != networkStream);
			#endif

			this.TcpClient = tcpClient;
			this.NetworkStream = networkStream;

			this.SslStream = sslStream;

			this.TrustedSSLCertificate = trustedSSLCertificate;
		}
		
		#region Properties
		public TcpClient TcpClient
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { tcpClient_ = value; }
		}

		public NetworkStream NetworkStream
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { tcpStream_ = value; }
		}

		public SslStream SslStream
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { streamSsl_ = value; }
		}

		public bool TrustedSSLCertificate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { trustedSslCert_ = value; }
		}
		#endregion
	}
}
