using System;

namespace Ixmebex.Helpers
{
  /// <summary>
  /// The lock enter and exit forms LockBase takes, e.g. ReaderWriterLockSlim.EnterReadLock and ExitReadLock.
  /// </summary>
  public delegate void AcquireMethod();
  public delegate void ReleaseMethod();
  public delegate void AcquireIntTimeoutMethod(int timeout);
  public delegate void AcquireTimeSpanTimeoutMethod(TimeSpan timeout);
}
