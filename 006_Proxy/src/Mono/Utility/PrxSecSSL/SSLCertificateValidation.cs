using Proxy.Mono.Utility.PrxCom;
using Proxy.Mono.Utility.PrxLog;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;

namespace Proxy.Mono.Utility.PrxSecSSL
{
    /// <summary>Implements SSLCertificateValidation callback function.When an untrusted certificate is enconunter, it provides a way for the calling application to react against accept or deny such a certificate.</summary>
    public class SSLCertificateValidation
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool allowUntrustedCertificate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ProxyCertError certificateError;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string certificateHostName;

        InstanceLogger instanceLogger;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SSLCertificateValidation(bool allowUnstrustedCertificate, ProxyCertError certErrorWithAction, string hostName)
        {
            this.HostName = hostName;
            this.CertErrorWithAction = certErrorWithAction;
            this.AllowUnstrustedCertificate = allowUnstrustedCertificate;
        }

        /// <summary>Gets the CertificateError event argument, which indicates if the certificate was invalid, and thus set the CancelAction whren the value is true.</summary>
        public ProxyCertError CertErrorWithAction
        {
            get
            {
                return certificateError;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                certificateError = value;
            }
        }

        /// <summary>Gets host name that is inside the certificate provided.</summary>
        /// <remarks>If certificate is valid this property is not used to verify the hostname, it is to compare/confirm against a third party value.</remarks>
        public string HostName
        {
            get
            {
                return certificateHostName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                certificateHostName = value;
            }
        }

        /// <summary>Gets value indicating if, based on the certificate error, we can connect anyways.</summary>
        public bool AllowUnstrustedCertificate
        {
            get
            {
                return allowUntrustedCertificate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                allowUntrustedCertificate = value;
            }
        }

        InstanceLogger Log
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return instanceLogger;
            }
        }
    }
}
