/*
 * Checks that MachineTimeReference becomes valid on its first read and returns UTC time close to
 * the system clock, both as a DateTime and as an OLE automation date. Copies compare equal. The
 * client thread of its PTPTimeThread stops when a newer instance is created or on Shutdown.
 */
using System;
using System.Reflection;
using System.Threading;
using Ixmebex.Time;
using Xunit;

namespace Ixmebex.Tests
{
    public class TimeTests
    {
        [Fact]
        public void MachineTimeReferenceReadsTheClockAndShutsDown()
        {
            // Reflection reaches the static m_PTPTimeThread and then its m_PTPClientThread, so the
            // test can join the thread that the current instance started.
            Func<Thread> ptp = () => (Thread)typeof(PTPTimeThread).GetField("m_PTPClientThread", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(typeof(MachineTimeReference).GetField("m_PTPTimeThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
            var reference = new MachineTimeReference();
            Thread ptpThread = ptp();
            try
            {
                Assert.False(reference.IsValid);

                DateTime now = reference.GetDateTime();
                Assert.True(reference.IsValid);
                Assert.True(reference.FrequencyReference > 0);
                Assert.InRange((now - DateTime.UtcNow).Duration().TotalMilliseconds, 0, 1000);

                Thread.Sleep(50);
                DateTime later = reference.GetDateTime();
                Assert.InRange((later - now).TotalMilliseconds, 40, 1000);
                // GetDATE counts in days, so a tolerance of 1/86400 is one second either way.
                Assert.InRange(reference.GetDATE() - DateTime.UtcNow.ToOADate(), -1.0 / 86400, 1.0 / 86400);

                var copy = new MachineTimeReference(reference);
                Assert.True(copy == reference);

                // A second instance ends the first one's thread; Shutdown then ends the second's.
                new MachineTimeReference();
                Assert.True(ptpThread.Join(5000));
                // The field now holds the second instance's thread, and the Shutdown in finally
                // must end it.
                ptpThread = ptp();
            }
            finally
            {
                reference.Shutdown();
            }
            Assert.True(ptpThread.Join(5000));
        }
    }
}
