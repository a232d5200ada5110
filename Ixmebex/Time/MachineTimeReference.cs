/*
 * Keeps a snapshot of a machine time reference (a validity flag, a counter frequency, a counter
 * value and a UTC time) and manages the one PTP time thread that the whole process shares. The
 * parameterless constructor sets the snapshot to invalid sentinel values and replaces the shared
 * thread. The copy constructor copies the four public values and leaves the thread alone. Equals,
 * == and ToString all work on those same four values. Shutdown and Dispose both stop the shared
 * thread, so after Shutdown a new parameterless construction is needed.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Net.Sockets;

namespace Ixmebex.Time
{
    [Serializable()]
    public partial class MachineTimeReference : EverlastingMarshalByRefObject, IDisposable
    {
        private bool m_bIsValid;
        private long m_nFrequencyReference;
        private long m_nCounterReference;
        private DateTime m_UTCReference;
        private long m_OffsetFromMaster;
        /// <summary>
        /// Static, so every instance shares it. Each parameterless construction shuts the previous
        /// thread down and replaces it with a new one, and Shutdown or Dispose on any instance
        /// reaches that one.
        /// </summary>
        private static PTPTimeThread m_PTPTimeThread;

        /// <summary>
        /// Copies only the four public values. m_OffsetFromMaster keeps its default of zero, and
        /// the shared PTP thread is neither stopped nor restarted.
        /// </summary>
        public MachineTimeReference(MachineTimeReference Instance)
        {
            m_bIsValid = Instance.IsValid;
            m_nFrequencyReference = Instance.FrequencyReference;
            m_nCounterReference = Instance.CounterReference;
            m_UTCReference = Instance.UTCReference;
        }

        public MachineTimeReference()
        {
            // Sentinels: -1 for frequency and counter and a UTC of zero ticks, so a fresh instance
            // equals any other fresh instance.
            m_bIsValid = false;
            m_nFrequencyReference = -1;
            m_nCounterReference = -1;
            m_OffsetFromMaster = 0;
            m_UTCReference = new DateTime(0);
            // We need one PTP time thread per machine.
            if (m_PTPTimeThread != null)
            {
                // Stopping the old thread before starting the new one keeps its native Stop ahead
                // of the new Start.
                m_PTPTimeThread.ShutDown();
            }
            m_PTPTimeThread = new PTPTimeThread();
        }

        private void Cleanup()
        {
            // The static reference stays set here, so a later construction calls ShutDown on it
            // again, which does nothing harmful.
            if (m_PTPTimeThread != null)
            {
                m_PTPTimeThread.ShutDown();  // Let thread exit.
            }
        }

        public Int64 FrequencyReference
        {
            get
            {
                return m_nFrequencyReference;
            }
        }

        public Int64 CounterReference
        {
            get
            {
                return m_nCounterReference;
            }
        }

        public DateTime UTCReference
        {
            get
            {
                return m_UTCReference;
            }
        }

        public bool IsValid
        {
            // Marshals the bool as a single byte for interop callers, as the other bool returns
            // here do.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bIsValid;
            }
        }

        public Double GetDATE()
        {
            // Returns the value of GetDateTime as an OLE Automation date double.
            return GetDateTime().ToOADate();
        }

        public virtual void Shutdown()
        {
            // After this, you must re-create an instance to use the service again.
            if (m_PTPTimeThread != null)
            {
                m_PTPTimeThread.ShutDown();
                // Clearing the shared reference makes Cleanup on every other instance do nothing
                // until a parameterless constructor runs again.
                m_PTPTimeThread = null;
            }
        }

        // Override the Object.Equals(object o) method:
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            MachineTimeReference MyMachineTimeReference;
            bool bRet = false;

            // A GetType check instead of an is check means an instance of a derived type never
            // equals a base instance.
            if (obj == null || GetType() != obj.GetType())
            {
                return bRet;
            }

            MyMachineTimeReference = (MachineTimeReference)obj;

            // Return true if the fields match:
            if (IsValid.Equals(MyMachineTimeReference.IsValid) && FrequencyReference.Equals(MyMachineTimeReference.FrequencyReference) &&
                CounterReference.Equals(MyMachineTimeReference.CounterReference) &&
                UTCReference.Equals(MyMachineTimeReference.UTCReference))
            {
                bRet = true;
            }
            else
            {
                bRet = false;
            }

            return bRet;
        }

        // Override the ToString() method:
        public override string ToString()
        {
            String[] args = {m_bIsValid.ToString(), m_nFrequencyReference.ToString(),
                             m_nCounterReference.ToString(), m_UTCReference.ToString()};
            return String.Format("IsValid={0}, Freq={1}, Counter={2}, UTC={3}", args);
        }

        // Override the == and != operators:
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(MachineTimeReference lhs, MachineTimeReference rhs)
        {
            bool bRet = false;

            // A null on the left is equal only to a null on the right. A null on the right with a
            // non-null left goes to Equals, which returns false.
            if (ReferenceEquals(lhs, null))
            {
                return ReferenceEquals(rhs, null);
            }

            if (lhs.Equals(rhs))
            {
                bRet = true;
            }
            else
            {
                bRet = false;
            }

            return bRet;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(MachineTimeReference lhs, MachineTimeReference rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// The disposing flag only gates Cleanup, and no finalizer in this class calls it with
        /// false.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
				Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
