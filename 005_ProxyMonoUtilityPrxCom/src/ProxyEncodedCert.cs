/*
 * Holds a certificate's encoded bytes, thumbprint, name and validity dates in get/set properties
 * that store values as given, with no checks or conversion. NotBefore and NotAfter stay
 * DateTime.MinValue until they are set.
 */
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
            get { return m_dwEncoding; }
            set { m_dwEncoding = value; }
        }
        /// <summary>
        /// Data and Thumbprint return and keep the array object itself, so a change made through
        /// any holder of that array shows up here too.
        /// </summary>
        public byte[] Data
        {
            get { return m_psaData; }
            set { m_psaData = value; }
        }
        public byte[] Thumbprint
        {
            get { return m_psaThumbprint; }
            set { m_psaThumbprint = value; }
        }
        public string Name
        {
            get { return m_bstrName; }
            set { m_bstrName = value; }
        }
        public DateTime NotBefore
        {
            get { return m_vtNotBefore; }
            set { m_vtNotBefore = value; }
        }
        public DateTime NotAfter
        {
            get { return m_vtNotAfter; }
            set { m_vtNotAfter = value; }
        }
    };
}
