/*
 * Exposes a static Guid field whose bits are all set to one.
 */
using System;

namespace Proxy.Mono.Utility.PrxCom
{
    public class UniqueGuid
    {
        public static Guid GUID_ALLONES = Guid.AllBitsSet;
    }
}
