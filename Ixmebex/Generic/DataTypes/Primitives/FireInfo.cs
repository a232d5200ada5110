/*
 * Bundles one handler with the sender, the event args and the handler's group, so a single object
 * can pass through ThreadPool.QueueUserWorkItem to DecimatedDelegate's Fire(object).
 */
using System;

namespace Ixmebex.Generic.DataTypes.Primitives
{
    class FireInfo
    {
        public FireInfo(BaseDelegate del, object sender, EventArgs eventArgs, EventInfo ei)
        {
            m_del = del;
            m_sender = sender;
            m_eventArgs = eventArgs;
            m_ei = ei;
        }

        public BaseDelegate Delegate
        {
            get
            {
                return m_del;
            }
        }

        public object Sender
        {
            get
            {
                return m_sender;
            }
        }

        public EventArgs EventArgs
        {
            get
            {
                return m_eventArgs;
            }
        }

        /// <summary>
        /// Returns the group that Fire(object) edits to remove the handler when it throws.
        /// </summary>
        public void GetEventInfo(ref EventInfo eventInfo)
        {
            eventInfo = m_ei;
        }

        private readonly BaseDelegate m_del;
        private readonly object m_sender;
        private readonly EventArgs m_eventArgs;
        private readonly EventInfo m_ei;
    }
}
