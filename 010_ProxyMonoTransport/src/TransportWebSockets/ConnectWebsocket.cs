/*
 * Opens a TLS-protected websocket to one destination in three steps: a TCP connect to the resolved
 * addresses, a TLS handshake whose server certificate goes through ValidateServerCertificate, and
 * an HTTP upgrade that must answer 101. Connect returns the websocket together with the peer
 * endpoint, the certificate error, the web proxy and this object as its transport. Cancel or
 * Dispose may run while Connect awaits; they release the same socket and streams and set
 * IsDisposed, which Connect checks before and after the TCP connect. Failures other than
 * ObjectDisposedException reach the caller as WebsocketConnectionException, and any run that ends
 * without a websocket disposes everything it opened.
 */
using Proxy.Mono.Transport.PrxNetClient;
using Proxy.Mono.Transport.Websockets;
using Proxy.Mono.Utility.PrxCom;
using Proxy.Mono.Utility.PrxLog;
using Proxy.Mono.Utility.PrxPlatformInfo;
using Proxy.Mono.Utility.PrxSecSSL;
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Authentication;
using System.Threading.Tasks;

namespace Proxy.Mono.Transport.TransportWebSockets
{
    public partial class ConnectWebsocket : IDisposable
    {
        // Private Fields
        TcpClient tcpClient; // TCP Socket Instance
        /// <summary>
        /// Comes from tcpClient once TCP connects. sslStream is built with leaveInnerStreamOpen
        /// false, so disposing it also closes this stream; Cleanup still disposes it on its own for
        /// runs that failed before the TLS stream existed.
        /// </summary>
        NetworkStream networkStream; // TCP Connection's Stream
        /// <summary>
        /// After a successful Connect this stream carries the websocket, so it must stay undisposed
        /// while the returned connection is in use.
        /// </summary>
        SslStream sslStream; // SSL Connection's Stream
        bool TrustedSSLCertificate;
        ProxyCertError LastCertError; // For passing back certificate issues.
        // Logger
        InstanceLogger instanceLogger;

        /// <summary>
        /// Only stores the settings; nothing is resolved or opened until Connect is called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConnectWebsocket(TransportProtocols protocol,
                                string destination,
                                int port,
                                bool allowUntrustedCertificate,
                                ProxyCertError certError,
                                ProxyServerDef webProxy)
        {
            Protocol = protocol;
            Destination = destination;
            Port = port;
            AllowUntrustedCertificate = allowUntrustedCertificate;
            CertError = certError;
            WebProxy = webProxy;
        }

        /// <summary>
        /// Each call overwrites the socket and stream fields and sets Finished on exit, whatever
        /// the outcome.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<WebsocketConnectionParams> Connect()
        {
            string method = "Connect";

            WebsocketConnection websocket = null;
            PeerConnection connection;

            try
            {
                Log_MethodStart(method);

                // Configure TCP Socket
                tcpClient = new TcpClient();
                tcpClient.NoDelay = true; // Enable immediate delivery of packets. Rather than nagle's algo.
                tcpClient.SetTcpKeepAlive();

                // Resolve target (host or IP) and port
                string resolveName = Destination;
                // ConnectAsync tries every resolved address, but PeerConnection records only the
                // first one. An empty result makes the index throw, and the general catch reports
                // that as a connect failure.
                IPAddress[] resolveAddresses = GeneralUtilities.ResolveIPs(resolveName);

                connection = new PeerConnection
                {
                    ServerIP = resolveName,
                    ServerPort = Port,
                    TLSClientAuth = false, // Handled at the connection layer, not (D)TLS
                    IP = new IPEndPoint(resolveAddresses[0], Port),  // Server IP
                };

                // Async connect with timeout handling
                String target = $" {connection.IP} (tcp host: {resolveName}:{Port})";
                Log_WriteInfo(method, $"Connecting{target}");
                // Cancel or Dispose can run on another thread during the awaits. These two checks
                // end the attempt with ObjectDisposedException, which the first catch rethrows
                // unwrapped.
                if (IsDisposed) // Fast way to break out if disposed
                {
                    throw new ObjectDisposedException(nameof(ConnectWebsocket));
                }

                // The delay is created once and shared by all three phases, so the 10 seconds
                // cover TCP, TLS and upgrade together. For example, if TCP takes 4 s, the
                // handshake and the upgrade share the remaining 6 s.
                var timeout = Task.Delay(10000); // 10 seconds in milliseconds            
                var connectTask = tcpClient.ConnectAsync(resolveAddresses, Port);
                var first = await Task.WhenAny(connectTask, timeout);

                // The pending connect is not awaited on timeout. The throw leads to Cleanup, which
                // disposes tcpClient under it.
                if (first == timeout)
                {
                    throw new TimeoutException($"TCP connect timed out{target}");
                }

                if (IsDisposed) // Fast way to break out if disposed
                {
                    throw new ObjectDisposedException(nameof(ConnectWebsocket));
                }

                // Now TCP connection is made, configure that connection. NetworkStream or SSLStream creation.
                networkStream = tcpClient.GetStream();

                // SSL stream over the TCP connection
                sslStream = new SslStream(
                              networkStream,
                              false,
                              new RemoteCertificateValidationCallback(ValidateServerCertificate),
                              null,
                       EncryptionPolicy.RequireEncryption);

                // TLS handshake: the server certificate goes through ValidateServerCertificate
                var authenticateTask = sslStream.AuthenticateAsClientAsync(Destination);
                if (await Task.WhenAny(authenticateTask, timeout) == timeout)
                {
                    throw new TimeoutException($"TLS handshake timed out{target}");
                }
                // Awaiting the finished task rethrows any handshake failure, including a
                // certificate rejected by the callback, and the catches below wrap it.
                await authenticateTask;

                // Has HTTP Upgrade: Websocket key exchange
                var websocketTask = ConnectWebSocket(sslStream);
                var finishedTask = await Task.WhenAny(websocketTask, timeout);
                if (finishedTask == timeout)
                {
                    throw new TimeoutException("Websocket connect timed out");
                }
                else
                {
                    // Await propagates exceptions
                    websocket = await websocketTask;
                }

                // Passing this as the transport hands the socket and streams to the caller along
                // with the websocket. The finally then skips Cleanup because websocket is set.
                return new WebsocketConnectionParams(websocket, connection, CertError, WebProxy, this);
            }
            catch (ObjectDisposedException ode)
            {
                // Dispose occurred
                throw ode;
            }
            catch (IOException ioe)
            {

                // An IOException with an inner exception is reported by that inner exception
                // alone, and both branches wrap it the same way. Without an inner exception a
                // generic message is used, for example "Failed to Connect to example.com:443".
                Exception inner = ioe.InnerException;
                AuthenticationException ae = null;
                Exception exp = null;
                if (inner != null && inner is AuthenticationException) {
                        ae = (AuthenticationException)inner;
                }
                else if (inner != null && inner is Exception) {
                    exp = inner;
                }

                if (exp != null) {
                        throw new WebsocketConnectionException(exp, CertError, WebProxy);
                    }
                    else if (ae != null) {
                        throw new WebsocketConnectionException(ae, CertError, WebProxy);
                    }
                else {
                        throw new WebsocketConnectionException(new Exception($"Failed to Connect to {Destination}:{Port}", inner), CertError, WebProxy);
                    }
            }
            catch (Exception ex)
            {
                // Every other failure, such as the timeouts above or a rejected upgrade, is kept
                // as the inner exception of a generic one naming Destination and Port.
                throw new WebsocketConnectionException(new Exception($"Failed to Connect to {Destination}:{Port}", ex), CertError, WebProxy);
            }
            finally
            {
                // websocket is still null after any exception, including a non-101 reply, so all
                // three resources are released there.
                if (websocket == null) // A connected websocket keeps its connection
                {
                    Cleanup();
                }
                Finished = true;
            }
        }

        /// <summary>
        /// Runs the client side of the HTTP upgrade on the authenticated stream: it writes the
        /// request for Destination, reads the response header and accepts only status 101. A
        /// failure while writing propagates without logging, and a failure while reading is logged
        /// and rethrown with a fixed message. On any other status the received status line goes
        /// into the thrown message. In none of these cases is the ConnectedWebsocket closed here;
        /// Connect's cleanup releases the stream under it.
        /// </summary>
        async Task<ConnectedWebsocket> ConnectWebSocket(System.IO.Stream stream)
        {
            var method = nameof(ConnectWebSocket);
            var webSocket = new ConnectedWebsocket(stream); // Returned open: the caller owns it
            await webSocket.WriteHttpUpgradeMessage(Destination);
            HTTPResponseHeader header;
            try
            {
                header = await webSocket.ReadHttpUpgradeResponse();
            }
            catch (Exception e)
            {
                var message = $"Websocket upgrade failed. Websocket server did not respond to request to upgrade";
                Log_WriteError(method, message, e);
                throw new Exception(message, e);
            }

            Log_WriteInfo(method, $"Handshake request fulfilled.  Status Line: {header.StatusLine}. Status Code {header.StatusLine.StatusCode}");
            if (header.StatusLine.StatusCode == 101)
            {
                return webSocket;
            }

            string message1 = $"Incorrect Status Code from Websocket upgrade. Expected Status Code 101 - Switching Protocols.  Received Status: {header.StatusLine}";
            Log_WriteError(method, message1);
            throw new Exception(message1);
        }

        #region IDisposable
        /// <summary>
        /// Set only by CleanupResources and never reset, so after Cancel or Dispose a running
        /// Connect stops at its next IsDisposed check.
        /// </summary>
        public bool IsDisposed { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        /// <summary>
        /// Set true when Connect exits, on success and failure alike.
        /// </summary>
        public bool Finished { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
            => CleanupResources();

        /// <summary>
        /// Has the same effect as Dispose, plus a log line. When called while Connect awaits,
        /// disposing the socket or stream makes the pending step fail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Cancel()
        {
            Log_WriteInfo(nameof(Cancel), "Connection Request to Destination: " + Destination + ":" + Port + " WebSocket " + Protocol + " Was Cancelled");
            CleanupResources();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CleanupResources()
        {
            this.Cleanup();
            IsDisposed = true;
        }

        /// <summary>
        /// Disposes the outermost resource first, each in its own try so one failure does not skip
        /// the rest. The null checks cover resources Connect never reached. Connect's finally and
        /// Cancel or Dispose may both run this, so the same objects can be disposed twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Cleanup()
        {
            try { sslStream?.Dispose(); } catch (Exception) { }
            try { networkStream?.Dispose(); } catch (Exception) { }
            try { tcpClient?.Dispose(); } catch (Exception) { }
        }
        #endregion

        // Connection settings
        private TransportProtocols Protocol { [MethodImpl(MethodImplOptions.NoInlining)] set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        /// <summary>
        /// Used for address resolution and as the TLS target host name, so the server certificate
        /// is matched against this exact string.
        /// </summary>
        private string Destination { [MethodImpl(MethodImplOptions.NoInlining)] set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        private int Port { [MethodImpl(MethodImplOptions.NoInlining)] set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        private bool AllowUntrustedCertificate { [MethodImpl(MethodImplOptions.NoInlining)] set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        /// <summary>
        /// Passed through unchanged into the result and into every WebsocketConnectionException.
        /// </summary>
        private ProxyCertError CertError { [MethodImpl(MethodImplOptions.NoInlining)] set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        private ProxyServerDef WebProxy { [MethodImpl(MethodImplOptions.NoInlining)] set; [MethodImpl(MethodImplOptions.NoInlining)] get; }

        private InstanceLogger Log { [MethodImpl(MethodImplOptions.NoInlining)] get; }
    }
}
