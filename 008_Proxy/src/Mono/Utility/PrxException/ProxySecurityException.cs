/*
 * Derives from Exception directly rather than ProxyException, so a catch for ProxyException does
 * not catch it; its constructors only forward the message and inner exception.
 */
using Proxy.Mono.Utility.PrxLog;
using System;

namespace Proxy.Mono.Utility.PrxException
{
    public class ProxySecurityException :Exception
    {
        public ProxySecurityException() : base()
        {

        }
        public ProxySecurityException(string message) : base(message)
        {

        }
        public ProxySecurityException(string message, Exception innerException) : base(message, innerException)
        {

        }

    }
}
