/*
 * Holds one subscription group of DecimatedDelegate: the combined handler delegate, the minimum
 * interval, the async flag and the stopwatch that times the group's deliveries. Table entries own
 * a running stopwatch, while the copies made by CloneWithoutStopwatch have a null StopWatch.
 */
using System;
using System.Diagnostics;

namespace Ixmebex.Generic.DataTypes.Primitives
{
    [Serializable()]
    class EventInfo
    {
        #region Ctor

        /// <summary>
        /// Leaves m_StopWatch null; CloneWithoutStopwatch builds on this.
        /// </summary>
        public EventInfo()
        {
        }

        /// <summary>
        /// Combining eh onto the null m_EH yields eh itself. The stopwatch starts here, so the
        /// first interval counts from subscription.
        /// </summary>
        public EventInfo(BaseDelegate eh, long nMinFireIntervalMS, bool bFireAsync)
        {
            m_bFireAsync = bFireAsync;
            m_EH = null;
            m_nMinFireIntervalMS = nMinFireIntervalMS;
            m_StopWatch = new Stopwatch();
            m_StopWatch.Start();
            m_EH += eh;
        }

        #endregion

        #region Public Properties

        public long MinFireIntervalMS
        {
            get
            {
                return m_nMinFireIntervalMS;
            }
            set
            {
                m_nMinFireIntervalMS = value;
            }
        }

        public BaseDelegate Event_Fire
        {
            get
            {
                return m_EH;
            }
            set 
            {
                m_EH = value;
            }
        }

        public Stopwatch StopWatch
        {
            get
            {
                return m_StopWatch;
            }
        }

        public bool FireAsync
        {
            get
            {
                return m_bFireAsync;
            }
            set
            {
                m_bFireAsync = value;
            }
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Copies the handlers entry by entry, keeping their order. Because delegates are
        /// immutable, a later += or -= on either object leaves the other unchanged.
        /// </summary>
        public EventInfo CloneWithoutStopwatch()
        {
            EventInfo ei = new EventInfo();
            ei.MinFireIntervalMS = this.MinFireIntervalMS;
            ei.FireAsync = FireAsync;

            if (this.Event_Fire != null)
            {
                foreach (BaseDelegate eh in this.Event_Fire.GetInvocationList())
                {
                    ei.Event_Fire += eh;
                }
            }
            else
            {
                ei.Event_Fire = null;
            }
            return ei;
        }
        #endregion

        #region Member Data
        private bool m_bFireAsync = false;
        private long m_nMinFireIntervalMS = 0;
        private BaseDelegate m_EH = null;
        private readonly Stopwatch m_StopWatch = null;
        #endregion
    }
}
