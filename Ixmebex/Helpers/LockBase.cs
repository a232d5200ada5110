/*
 * Wraps ReaderWriterLockSlim in disposable objects, so a using block enters a read, write or
 * upgradeable read lock on construction and leaves it on Dispose. The base class receives the
 * enter and exit methods as delegates, calls the enter method at once and keeps the exit method
 * for disposal.
 */
using System;
using System.Threading;

namespace Ixmebex.Helpers
{
  public abstract class LockBase : IDisposable
  {
    private readonly ReleaseMethod release;

    /// <summary>
    /// Set when acquisition throws ApplicationException; it then suppresses the release, so no exit
    /// is issued for a lock that was not entered.
    /// </summary>
    private readonly bool timedOut = false;

    internal LockBase(AcquireMethod acquire, ReleaseMethod release)
    {
      this.release = release;

      try
      {
        acquire();
      }
      catch (ApplicationException)
      {
        timedOut = true;
      }
    }

    /// <summary>
    /// The timeout value goes straight to the acquire delegate. Only an ApplicationException from
    /// it counts as a timeout; any other exception leaves the constructor.
    /// </summary>
    internal LockBase(AcquireIntTimeoutMethod acquire, ReleaseMethod release, int timeout)
    {
      this.release = release;

      try
      {
        acquire(timeout);
      }
      catch (ApplicationException)
      {
        timedOut = true;
      }
    }

    internal LockBase(AcquireTimeSpanTimeoutMethod acquire, ReleaseMethod release, TimeSpan timeout)
    {
      this.release = release;

      try
      {
        acquire(timeout);
      }
      catch (ApplicationException)
      {
        timedOut = true;
      }
    }

    public bool TimedOut
    {
      get { return timedOut; }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Release runs only on explicit disposal, and only if acquisition did not time out.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing && !timedOut)
      {
        release();
      }
    }
  }


  /// <summary>
  /// The enter call blocks without a timeout, and disposal must happen on the entering thread,
  /// because ReaderWriterLockSlim ties a lock to its thread.
  /// </summary>
  public class ReaderLock : LockBase
  {
    public ReaderLock(ReaderWriterLockSlim rwLockSlim)
      : base(rwLockSlim.EnterReadLock, rwLockSlim.ExitReadLock)
    {
    }
  }

  public class WriterLock : LockBase
  {
    public WriterLock(ReaderWriterLockSlim rwLockSlim)
      : base(rwLockSlim.EnterWriteLock, rwLockSlim.ExitWriteLock)
    {
    }
  }


  public class UpgradableReaderLock : LockBase
  {
    public UpgradableReaderLock(ReaderWriterLockSlim rwLockSlim) : base(rwLockSlim.EnterUpgradeableReadLock,
                                                                        rwLockSlim.ExitUpgradeableReadLock)
    {
    }
  }
}
