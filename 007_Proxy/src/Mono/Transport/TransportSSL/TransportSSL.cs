namespace Proxy.Mono.Transport.TransportSSL
{
#pragma warning disable CS1591
    using System;
    using System.Net.Security;
    using System.Net.Sockets;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Authentication;
    using System.Threading;
    using System.Threading.Tasks;
    using Proxy.Mono.Transport.PrxNetClient;
    using Proxy.Mono.Transport.PrxSecSSL;
    using Proxy.Mono.Utility;
    using Proxy.Mono.Utility.PrxCom;
    using Proxy.Mono.Utility.PrxLog;
    using PrxLog = Proxy.Mono.Utility.PrxLog;

    public class TransportSSLFactory : ITransportFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransportSSLFactory()
        {
        }
    }

    public class TransportSSL : ITransport, IDisposable
    {
        /// <summary>
        /// Success or failure, ""HostName"" is recorded when ""ConnectAsync""
        /// is called to establish session.
        /// Basic data value is recorded when it is called.
        /// </summary>
        private string HostName = null;

        /// <summary>
        /// When proceeding, if <paramref name="certError"/> is reserved, 
        /// Value registered for handling later is stored.
        /// </summary>
        private ProxyCertError CertErrorWithAction = null;

        private object thisLock = new object();

        /// <summary>
        /// Certificate verification error during TLS handshake.
        /// Reference value for eluting.
        /// </summary>
        private ProxyCertError LastCertError = null;

        /// <summary>
        /// In.Network session object.
        /// This module TCP established.
        /// </summary>
        private TcpClient tcpClient = null;

        /// <summary>
        /// TLS encrypted communication stream.
        /// </summary>
        private SslStream sslStream = null;

        /// <summary>
        /// Flag indicating process termination to avoid double shutdown.
        /// </summary>
        private bool closing = false;

        // Create a new instance logger to prefix address and port.
        private InstanceLogger instanceLogger = null;

        private InstanceLogger Log
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.instanceLogger == null)
                {
                    this.instanceLogger = PrxLog.Log.LogWithPrefix<Logger>(this);
                }

                return this.instanceLogger;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize()
        {
        }

        public async Task<TransportConnectionAttributes> ConnectAsync(TransportProtocols protocol, string address, int port, ProxyCertError certError = null, IProgress<NetSessionMgrDef.ProgressState> onProgress = null, CancellationToken cancellationToken = default)
        {
            return default;
        }

        /// <summary>
        /// Forcibly complete the dialogue.
        /// </summary>
        /// <param name="terminate">Close the data stream immediately.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Close(bool terminate = false)
        {
        }

        /// <summary>
        /// Whether to allow certificate inconsistency authentication error.
        /// Do not use this for external. It is a programmer error if you do not use it in normal development.
        /// </summary>
        public bool AllowUntrustedCertificate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public TransportProtocols TransportProtocol { get; }
        
        public bool Connected { get; }
        
        public bool NeedFlush { get; }
        
        public bool FlushAfterEveryWrite
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }

        public bool IsDisposed { get; private set; }
    }
}
