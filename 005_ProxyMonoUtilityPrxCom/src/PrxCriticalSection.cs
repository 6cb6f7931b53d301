/*
 * Provides a reentrant lock that uses the section object itself as the Monitor, with public fields
 * that record the owning thread and how deeply it has entered. Lock runs a delegate between Enter
 * and Leave, and SimpleLock wraps a single Enter/Leave pair for use in a using block.
 */
using System;
using System.Threading;

namespace Proxy.Mono.Utility.PrxCom
{
    public class PrxCriticalSection
    {
        public bool acquiredLock;
        public int threadId;
        public int enterCount;

        public delegate void ProtectedCode();
        public void Lock( ProtectedCode code ) {
            Enter();
            try {
                code();
            } finally {
                Leave();
            }
        }

        // Reentrant: the thread that holds the section may enter it again.
        internal void Enter() {
            Monitor.Enter(this);
            // Only the outermost entry records the owner. Entering twice makes enterCount 2, and
            // the first Leave brings it back to 1 while acquiredLock stays true.
            if (enterCount++ == 0) {
                acquiredLock = true;
                threadId = Thread.CurrentThread.ManagedThreadId;
            }
        }

        internal void Leave() {
            if (--enterCount == 0) {
                acquiredLock = false;
                threadId = 0;
            }
            // The fields are reset before Monitor.Exit, while the monitor is still held. Leave
            // must pair with an Enter on the same thread, or Monitor.Exit throws
            // SynchronizationLockException.
            Monitor.Exit(this);
        }
    }
    public class SimpleLock : IDisposable {
        bool disposed = false;
        bool acquiredLock = false;
        PrxCriticalSection criticalSection = null;

        /// <summary>
        /// The field keeps the section object that was passed in, so reassigning the caller's
        /// variable later does not change which section this wrapper unlocks.
        /// </summary>
        public SimpleLock(ref PrxCriticalSection critsec, bool bLock = false) {
            criticalSection = critsec;
            if (bLock)
                Lock();
        }
        public void Lock() {
            // The flag makes repeated Lock calls enter the section only once, so a single Unlock
            // or Dispose releases everything this wrapper took.
            if (!acquiredLock) {
                criticalSection.Enter();
                acquiredLock = true;
            }
        }
        public void Unlock() {
            if (acquiredLock) {
                acquiredLock = false;
                criticalSection.Leave();
            }
        }

        protected virtual void Dispose(bool disposing) {
            // The disposed flag turns any further Dispose call into a no-op.
            if (!disposed) {
                Unlock();
                disposed = true;
            }
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
