using System;
using System.Runtime.InteropServices;

namespace Ixmebex.Time
{
    /// <summary>
    /// The clock half: the first read takes a reference (performance counter frequency and count
    /// against the UTC clock), and every read adds the counter ticks since then, corrected by the
    /// PTP offset from the master clock.
    /// </summary>
    public partial class MachineTimeReference
    {
        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceCounter(out long perfcount);
        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceFrequency(out long freq);

        /// <summary>
        /// UTC now, as the counter has advanced since the reference, less this machine's offset
        /// from the PTP master (in nanoseconds).
        /// </summary>
        public DateTime GetDateTime()
        {
            long nCounter;

            if (!m_bIsValid)
            {
                SetReference();
            }
            QueryPerformanceCounter(out nCounter);
            PTPTimeThread ptp = m_PTPTimeThread;
            if (ptp != null)
            {
                m_OffsetFromMaster = ptp.GetUTCTimeOffset();
            }
            double dSeconds = (double)(nCounter - m_nCounterReference) / m_nFrequencyReference;
            return m_UTCReference.AddTicks((long)(dSeconds * TimeSpan.TicksPerSecond) - m_OffsetFromMaster / 100);
        }

        private void SetReference()
        {
            long nFrequency;
            long nCounter;

            if (QueryPerformanceFrequency(out nFrequency) && nFrequency > 0 && QueryPerformanceCounter(out nCounter))
            {
                m_UTCReference = DateTime.UtcNow;
                m_nFrequencyReference = nFrequency;
                m_nCounterReference = nCounter;
                m_bIsValid = true;
            }
        }
    }
}
