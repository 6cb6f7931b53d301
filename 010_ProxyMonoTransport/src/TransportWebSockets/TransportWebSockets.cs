/*
 * Provides a websocket transport whose Connect records the target under StateLock, runs a
 * ConnectWebsocket attempt through InternalConnect without holding the lock, and then stores the
 * resulting websocket and transport unless Close ran in the meantime. Close takes the same lock,
 * moves State to Closing, cancels any pending attempt, closes the stored websocket and ends at
 * Closed. Once the state is Closing or Closed, every later Connect is refused. A certificate error
 * from a failed attempt is kept and becomes CertError after a later successful attempt if the
 * caller supplied none.
 */
using Proxy.Mono.Utility.PrxCom;
using Proxy.Mono.Transport.PrxNetClient;
using Proxy.Mono.Utility.PrxLog;
using Proxy.Mono.Utility.PrxPlatformInfo;
using System;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Proxy.Mono.Transport.Websockets;

namespace Proxy.Mono.Transport.TransportWebSockets
{
    public partial class TransportWebSockets : ITransport, IDisposable
    {
        /// <summary>
        /// Changes a static PeerStream setting rather than anything on an instance, so one call
        /// before transports are created is enough.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize()
        {
            // child-elements in app-config aren't read by .netstandard or .net5.0, so specify
            // a default Keep-Alive time for PeerConnections
            PeerStream.IdleKeepAliveMilliSecs = 30000; // 30 Seconds
        }

        // Connection target
        private TransportProtocols Protocol;
        private string Destination;
        private int Port;
        private ProxyCertError CertError;
        /// <summary>
        /// Built only while null, so later connects to another address keep the first URL; apart
        /// from its construction, the shown code uses it only in log messages.
        /// </summary>
        private Uri TargetUrl;

        // Sync with these on way in/out
        private object StateLock = new object();
        /// <summary>
        /// Registered under StateLock while ConnectWebsocket.Connect runs, so that Close can cancel
        /// and dispose it. It is cleared by InternalConnect's finally or by Close.
        /// </summary>
        private ConnectWebsocket CurrentConnectionAttempt = null;

        /// <summary>
        /// Holds the websocket from the last successful connect. Close takes and clears it under
        /// the lock, while Connected reads it without the lock.
        /// </summary>
        private WebsocketConnection WSConnection = null;

        private ConnectionTransport WSTransport = null;

        // Last error encountered while connecting
        private System.Exception LastError = null;

        // Transport state
        private WSState State = WSState.None;

        // Set when the user requested the transport be closed
        private bool CloseRequested = false;
        private ProxyCertError LastCertError;  // For passing back certificate issues.

        // Logger
        InstanceLogger instanceLogger;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransportWebSockets()
        {
        }

        #region IDisposable
        public bool IsDisposed { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
            => Close();
        #endregion

        #region Websocket Client
        /// <summary>
        /// Checks and updates state in two short locked sections. The network work between them
        /// runs without the lock, so a slow connect never blocks Close.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<TransportConnectionAttributes> Connect(TransportProtocols protocol, string address, int port, ProxyCertError certError,
                                                                 IProgress<NetSessionMgrDef.ProgressState> onProgress,
                                                                 CancellationToken cancellationToken)
        {
            var method = "Connect";

            lock (StateLock)
            {
                // Abort connect attempt if in process of closing transport down
                if (State == WSState.Closing || State == WSState.Closed)
                {
                    string message = $"Core.Connection Id {Proxy.Mono.Transport.PrxNetClient.ConnectionInfo.DataMetricsConnectionId} Socket Transport {State} Cannot Connect. Transport Closing.";
                    Log_WriteError(method, message);
                    throw new PrxNetClientException(PrxError.CantConnect, message);
                }

                // InternalConnect reads these fields instead of taking parameters, so they must be
                // set before it runs.
                Protocol = protocol;
                Destination = address;
                Port = port;
                CertError = certError;
            }

            WebsocketConnectionParams wcp;
            try
            {
                wcp = await InternalConnect(onProgress); // Execute connect with host/port got so far
            }
            catch (WebsocketConnectionException wce)
            {
                // LastError keeps the underlying cause when the wrapper has one, while the bare
                // throw still hands the caller the original exception.
                LastError = wce.Exception ?? wce;
                throw;
            }
            catch (Exception ex)
            {
                LastError = ex;
                throw;
            }

            lock (StateLock)
            {
                // Close may have run while the attempt was awaited. In that case the transport
                // reports cancellation instead of publishing the new connection.
                if (State == WSState.Closing || State == WSState.Closed)
                {
                    throw new TransportConnectionCancelledException();
                }

                WSConnection = wcp.Websocket;
                WSTransport = wcp.Transport;
                State = WSState.Connected;
            }

            return new TransportConnectionAttributes(wcp.Websocket, wcp.Connection, wcp.CertError, wcp.WebProxy);
        }

        /// <summary>
        /// Builds TargetUrl once, registers a fresh ConnectWebsocket as the current attempt, and
        /// awaits it. Once the attempt has been awaited, whether it succeeded or failed, it
        /// unregisters the attempt and reports Done.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task<WebsocketConnectionParams> InternalConnect(IProgress<NetSessionMgrDef.ProgressState> onProgress)
        {
            var method = "InternalConnect";
            // This function exits with progress set to Done

            if (TargetUrl == null)
            {
                try
                {
                    TargetUrl = new Uri($"ws://{Destination}:{Port}");
                }
                #region Exceptions
                catch (Exception ex1)
                {
                    string message = $"Core.Connection Id {Proxy.Mono.Transport.PrxNetClient.ConnectionInfo.DataMetricsConnectionId}  Failed to Connect to target at host:{Destination} port:{Port}. ";
                    Log_ExceptionCatch(ex1, message);
                    throw new PrxNetClientException(PrxError.CantResolveHTTPHostName, ex1.Message, ex1);
                }
                #endregion
            }

            ConnectWebsocket connectAttempt;
            lock (StateLock)
            {
                // Close may have run since Connect's first check. Checking again under the same
                // lock as the registration means that either Close sees this attempt or this code
                // sees Closing.
                if (State == WSState.Closing || State == WSState.Closed)
                {
                    throw new TransportConnectionCancelledException();
                }

                State = WSState.Connecting;
                // No web proxy is passed, so the connection is direct and WebProxy is null in the
                // result and in any exception.
                connectAttempt = new ConnectWebsocket(Protocol, Destination, Port, AllowUntrustedCertificate, CertError, null);
                CurrentConnectionAttempt = connectAttempt;
            }

            WebsocketConnectionParams wcp;
            try
            {
                // An ObjectDisposedException from an attempt cancelled by Close is not caught
                // below and reaches Connect's general catch. After any failure State remains
                // Connecting, which still allows a retry and a later Close.
                wcp = await connectAttempt.Connect();
            }
            #region Exceptions
            catch (WebsocketConnectionException wce)
            {
                // Keep the certificate issue, if any, so a later attempt can bypass it
                LastCertError = wce.CertError;
                if (LastCertError != null)
                {
                    LogCertError(method, LastCertError);
                }

                string message = $"Core.Connection Id {Proxy.Mono.Transport.PrxNetClient.ConnectionInfo.DataMetricsConnectionId} Failed to connect to host:{Destination} port:{Port}. {wce.Exception?.Message}";
                Log_ExceptionCatch(wce, message);
                throw;
            }
            finally
            {
                // Clears the registration only if it still points to this attempt, so an attempt
                // registered later by another call is left for Close to find.
                lock (StateLock)
                {
                    if (CurrentConnectionAttempt == connectAttempt)
                    {
                        CurrentConnectionAttempt = null;
                    }
                }

                // Report that the connect is done
                onProgress?.Report(NetSessionMgrDef.ProgressState.Done);
            }
            #endregion

            // Applies only when the caller passed no certificate error. A certificate error kept
            // from an earlier failed attempt becomes CertError, and LastCertError is emptied so it
            // is not applied twice.
            if (CertError == null) // Only set once
            {
                CertError = LastCertError;
                LastCertError = null;
                Log_WriteInfo(method, "CertError=" + ((CertError != null) ? $"{CertError.Reason}:{CertError.Message};{CertError.Domain}" : string.Empty));
            }

            Log_WriteInfo(method, $"Core.Connections Id {Proxy.Mono.Transport.PrxNetClient.ConnectionInfo.DataMetricsConnectionId} Connection established to host:{Destination} port:{Port}.");
            return wcp;
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogCertError(string funcName, ProxyCertError certError)
        {
            Log_WriteError(funcName, $"reason:{certError.Reason} message:{certError.Message} domain:{certError.Domain}");
        }

        /// <summary>
        /// Writes one line per proxy entry with its index. Any exception while logging, for example
        /// from a null entry, is swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogWebProxies(ProxyServerDef[] list)
        {
            try
            {
                if (list != null)
                {
                    for (int i = 0; i < list.Length; ++i)
                    {
                        Log_WriteInfo(nameof(LogWebProxies), $"WebProxy/WAF#{i}: proxyType={list[i].HostType} address={list[i].HostAddress} port={list[i].Port}");
                    }
                }
                else
                {
                    Log_WriteInfo(nameof(LogWebProxies), $"WebProxy/WAF list is null.  Using Direct Connect.");
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sender must be the Task&lt;ProxyServerDef[]&gt; that produced Proxies, or the cast
        /// throws. A faulted task is only logged, one inner exception at a time, and a successful
        /// one only has its list logged, so neither path changes how Connect connects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WebProxyConfigurationComplete(object Sender, ProxyServerDef[] Proxies)
        {
            string method = "WebProxyConfigurationComplete";
            Log_WriteInfo(method, $"WebProxies/WAFs are {((Proxies == null || Proxies.Length == 0) ? "(none)" : " (attempt to make use of them.)")}");
            var sender = (Task<ProxyServerDef[]>)Sender;
            if (sender.IsFaulted)
            {
                Log_ExceptionCatch(sender.Exception, $"{method} GetProxiesForUrlAsync call faulted {TargetUrl}");
                NetTrace.WriteLineError(method, $"Faulted {TargetUrl} {sender.Exception.Message}");
                foreach (Exception inexception in sender.Exception.InnerExceptions)
                {
                    NetTrace.WriteLineError(method, $" Fault reason: {inexception.Message}");
                    if (inexception is PrxNetClientException ve)
                    {
                        if (ve.PrxErrorCode == PrxError.CantResolveHTTPHostName)
                        {
                            // Failed DNS resolution or other similar error
                        }
                        else
                        {
                            // For ICE and Canceled
                            NetTrace.WriteLineError(method, $"ResolveProxyServers.GetProxiesForUrlAsync got app error {sender.Exception.Message}");
                        }
                        // Either not resolved or (Ice / Canceled) ignore further analysis
                    }
                }
            }
            else
            {
                LogWebProxies(Proxies);
                Log_WriteInfo(method, "Not doing anything with the web proxy information (Router/IVP)");
            }
        }

        #region IConnectionTransport
        /// <summary>
        /// Runs entirely under StateLock so it cannot interleave with Connect's checks. The
        /// websocket and the pending attempt are taken and cleared first. Then, starting from None,
        /// Connecting or Connected, State goes to Closing, both are shut down, and State ends at
        /// Closed. A second call finds Closing or Closed and only sets CloseRequested again. Errors
        /// during shutdown are swallowed and leave State at Closing, which Connect also refuses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Close(bool Terminate = false)
        {
            lock (StateLock) // Connect reads and sets the same state under this lock
            {
                // Mark this connection as user closed
                CloseRequested = true;
                WebsocketConnection cws = WSConnection;
                ConnectWebsocket connectAttempt = CurrentConnectionAttempt;
                // Clear WSConnection first
                WSConnection = null;
                CurrentConnectionAttempt = null;
                #region Websocket close transport
                try
                {
                    if (State == WSState.None || State == WSState.Connecting || State == WSState.Connected)
                    {
                        State = WSState.Closing;

                        #region CurrentConnectionAttempt

                        // Cancel already releases the attempt's socket and streams. The Dispose
                        // after it runs the same cleanup again, which its null checks and empty
                        // catches absorb.
                        connectAttempt?.Cancel();
                        connectAttempt?.Dispose();

                        #endregion


                        #region Close Websocket

                        if (cws != null)
                        {
                            cws.Close();
                            cws.Dispose();
                        }

                        #endregion

                        State = WSState.Closed;
                    }
                }
                #region Exceptions
                catch (ObjectDisposedException)
                {
                    // Websocket closed, connection disposed.
                }
                catch (Exception) 
                {
                }
                #endregion
                #endregion
            }
        }
        #endregion

        /// <summary>
        /// Copied into each new ConnectWebsocket, so a change affects only later attempts.
        /// </summary>
        public bool AllowUntrustedCertificate { [MethodImpl(MethodImplOptions.NoInlining)] set; [MethodImpl(MethodImplOptions.NoInlining)] get; }

        public TransportProtocols TransportProtocol { [MethodImpl(MethodImplOptions.NoInlining)] get => Protocol; }

        /// <summary>
        /// Read without StateLock; it is true only while a stored websocket reports itself
        /// connected.
        /// </summary>
        public bool Connected => WSConnection != null && WSConnection.Connected;

        public bool NeedFlush { [MethodImpl(MethodImplOptions.NoInlining)] get => FlushAfterEveryWrite; }

        public bool FlushAfterEveryWrite { [MethodImpl(MethodImplOptions.NoInlining)] set; [MethodImpl(MethodImplOptions.NoInlining)] get; }

        public bool TrustedSSLCertificate { [MethodImpl(MethodImplOptions.NoInlining)] set; [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Falls back to the shared module logger when no instance logger is set.
        /// </summary>
        private InstanceLogger Log => instanceLogger ?? InstanceLogger.ModuleLogger;

        /// <summary>
        /// Connect and Close move through None, Connecting, Connected, Closing and Closed. Closing
        /// and Closed are final, because Connect refuses both and Close changes neither.
        /// </summary>
        private enum WSState
        {
            None = 0,
            Connecting = 1,
            Connected = 2,
            PeerDisconnected = 3,
            Error = 4,
            Closing = 5,
            Closed = 6,
        }
    }
}
