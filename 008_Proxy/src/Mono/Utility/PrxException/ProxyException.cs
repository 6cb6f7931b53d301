/*
 * Common base for the data, SDK and web exceptions here; it adds nothing to Exception and forwards
 * the message and inner exception unchanged.
 */
using Proxy.Mono.Utility.PrxLog;
using System;

namespace Proxy.Mono.Utility.PrxException
{
    public class ProxyException : Exception
    {
        public ProxyException() : base()
        {

        }
        public ProxyException(string message) : base(message)
        {

        }
        public ProxyException(string message, Exception innerException) : base(message, innerException)
        {

        }

    }
}
