/*
 * Adds no members to ProxyException, and its three constructors pass the message and inner
 * exception straight to the base, so a catch for ProxyException also catches it.
 */
using System;

namespace Proxy.Mono.Utility.PrxException
{
    public class ProxyDataException : ProxyException
    {
        public ProxyDataException() : base()
        {

        }
        public ProxyDataException(string message) : base(message)
        {

        }
        public ProxyDataException(string message, Exception innerException) : base(message, innerException)
        {

        }

    }
}
