/*
 * Describes one certificate problem as the certificate, its int error code and an accept-or-deny
 * choice, held in plain get/set properties with no checks.
 */
using System;

namespace Proxy.Mono.Utility.PrxCom
{
    public enum CertErrorAction
    {
        /// <summary>
        /// Deny is the first member, so a new ProxyCertError has Action set to Deny until it is
        /// given a value.
        /// </summary>
        Deny,
        Accept
    };

    public class ProxyCertError
    {
        private ProxyEncodedCert         m_spCert;
        private int                      m_hrError;
        private CertErrorAction          m_eAction;

        public ProxyEncodedCert Cert
        {
            get { return m_spCert; }
            set { m_spCert = value; }
        }
        public int Error
        {
            get { return m_hrError; }
            set { m_hrError = value; }
        }
        public CertErrorAction Action
        {
            get { return m_eAction; }
            set { m_eAction = value; }
        }
    };
}
