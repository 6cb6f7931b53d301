/*
 * Extends ProxyException with an HResult and error-info text that only the four-argument
 * constructor fills; the other two constructors leave them at 0 and null.
 */
using Proxy.Mono.Utility.PrxLog;
using System;

namespace Proxy.Mono.Utility.PrxException
{

    public class ProxySDKException : ProxyException
    {
        private int prxHResult;
        private string prxErrorCode;
        private string prxErrorInfo;
        public ProxySDKException() : base()
        {

        }
        public ProxySDKException(string message) : base(message)
        {

        }
        /// <summary>
        /// hResult is stored in prxHResult, apart from the inherited Exception.HResult, which this
        /// constructor does not change.
        /// </summary>
        public ProxySDKException(string message, Exception innerException, int hResult, string errorInfo) : base(message, innerException)
        {
            prxHResult = hResult;
            prxErrorInfo = errorInfo;
        }
        public int PrxHResult { get { return prxHResult; } }
        public string PrxErrorCode { get { return prxErrorCode; } }
        public string PrxErrorInfo { get { return prxErrorInfo; } }
    }
}
