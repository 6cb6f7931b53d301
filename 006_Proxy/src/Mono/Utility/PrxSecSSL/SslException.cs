using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace Proxy.Mono.Utility.PrxSecSSL
{
    /// <summary>An exception class used for managing SSL exceptions emitted while attempting to establish a secure connection.</summary>
    public class SslException : Exception
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private X509Certificate certificate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private X509Chain chain;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SslPolicyErrors policyError;

        /// <summary>Gets the X509 Certificate driving the SSL errors.</summary>
        public X509Certificate Certificate
        {
            get
            {
                return certificate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                certificate = value;
            }
        }

        /// <summary>Gets the X509 Chain.</summary>
        public X509Chain Chain
        {
            get
            {
                return chain;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                chain = value;
            }
        }

        /// <summary>Gets the x509 Policy error</summary>
        public SslPolicyErrors PolicyError
        {
            get
            {
                return policyError;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                policyError = value;
            }
        }
    }
}
