namespace Proxy.Mono.Transport.TransportSSL
{
#pragma warning disable CS1591
    using System;
    using System.IO;
    using System.Net.Security;
    using System.Runtime.CompilerServices;
    using System.Security.Authentication;
    using System.Threading.Tasks;
    using Proxy.Mono.Transport.PrxNetClient;
    using Proxy.Mono.Utility;
    using Proxy.Mono.Utility.PrxCom;
    using Proxy.Mono.Utility.PrxLog;
    using PrxLog = Proxy.Mono.Utility.PrxLog;

    public class TlsUpgradeProviderFactory : ITlsUpgradeProviderFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TlsUpgradeProviderFactory()
        {
        }
    }

    public class TlsUpgradeProvider : ITlsUpgradeProvider, IDisposable
    {
        private bool IsClosing { get; set; }

        private object thisLock = new object();
        private ProxyCertError LastCertError = null;
        private TLSUpgradeParams CurrentUpgradeParams = null;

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

        private SslStream UpgradedSslStream { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<Stream> UpgradeAsync(Stream internalStream, Proxy.Mono.Transport.PrxNetClient.TLSUpgradeParams upgradeParams)
        {
            return null;
        }

        public bool IsDisposed { get; private set; }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Close()
        {
        }
    }
}
