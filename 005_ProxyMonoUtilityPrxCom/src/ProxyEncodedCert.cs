using System;
using System.Text;

namespace Proxy.Mono.Utility.PrxCom
{
    public class ProxyEncodedCert
    {
        private UInt32             m_dwEncoding;
        private byte[]             m_psaData;
        private byte[]             m_psaThumbprint;
        private string             m_bstrName;
        private DateTime           m_vtNotBefore;
        private DateTime           m_vtNotAfter;

        public UInt32 Encoding
        {
            set { }
        }
        public byte[] Data
        {
            set { }
        }
        public byte[] Thumbprint
        {
            set { }
        }
        public string Name
        {
            set { }
        }
        public DateTime NotBefore
        {
            set { }
        }
        public DateTime NotAfter
        {
            set { }
        }
    };
}
