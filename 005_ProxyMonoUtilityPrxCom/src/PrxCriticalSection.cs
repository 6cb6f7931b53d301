using System;

namespace Proxy.Mono.Utility.PrxCom
{
    public class PrxCriticalSection
    {
        public bool acquiredLock;
        public int threadId;
        public int enterCount;

        public delegate void ProtectedCode();
        public void Lock( ProtectedCode code ) {}
    }
    public class SimpleLock : IDisposable {
        bool disposed = false;
        bool acquiredLock = false;
        PrxCriticalSection criticalSection = null;

        public SimpleLock(ref PrxCriticalSection critsec, bool bLock = false) {}
        public void Lock() {}
        public void Unlock() {}

        protected virtual void Dispose(bool disposing) {}

        public void Dispose() {}
    }
}
