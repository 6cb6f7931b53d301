using System;

namespace Proxy.Mono.Utility.PrxCom
{
    public enum CertErrorAction
    {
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
            set { }
        }
        public int Error
        {
            set { }
        }
        public CertErrorAction Action
        {
            set { }
        }
    };
}
