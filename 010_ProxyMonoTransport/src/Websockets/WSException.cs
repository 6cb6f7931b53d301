using System;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Transport.Websockets
{
    public class WSException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Message">Exception message</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WSException(string Message)
            : base(Message)
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Message">Exception message</param>
        /// <param name="hr">Hresult</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WSException(string Message, int hr)
            : base(Message)
        {
        }
    }
}
