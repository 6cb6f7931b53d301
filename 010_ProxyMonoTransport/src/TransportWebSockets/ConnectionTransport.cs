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

			#if DEBUG
			this.TcpClient = tcpClient;
			#else
			this.TcpClient = tcpClient;
			#endif
			#if DEBUG
			this.NetworkStream = networkStream;
			#else
			this.NetworkStream = networkStream;
			#endif

			#if DEBUG
			this.SslStream = sslStream;
			#else
			this.SslStream = sslStream;
			#endif

			#if DEBUG
			this.TrustedSSLCertificate = trustedSSLCertificate;
			#else
			this.TrustedSSLCertificate = trustedSSLCertificate;
			#endif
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
