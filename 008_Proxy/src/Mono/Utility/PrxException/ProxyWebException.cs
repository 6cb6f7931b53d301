/*
 * A ProxyException subtype with no added state; its constructors forward the message and inner
 * exception, so callers can catch it apart from the other ProxyException types.
 */
using Proxy.Mono.Utility.PrxLog;
using System;

namespace Proxy.Mono.Utility.PrxException
{

    public class ProxyWebException : ProxyException
    {
        public ProxyWebException() : base()
        {

        }
        public ProxyWebException(string message) : base(message)
        {

        }
        public ProxyWebException(string message, Exception innerException) : base(message, innerException)
        {

        }

    }
}
