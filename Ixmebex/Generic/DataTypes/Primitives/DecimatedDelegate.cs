/*
 * Throttles event delivery: handlers are grouped by minimum firing interval and by sync or async
 * mode, and a Fire call reaches a group only when more than its interval has passed since that
 * group last fired, so calls in between are dropped, not queued. SubscribeTo and UnSubscribeTo
 * edit the groups in m_FiringTable under a lock on it. Fire picks the due groups and copies their
 * handlers under that lock, then calls each handler outside it through Fire(object), inline or on
 * the thread pool. A handler that throws is removed from its group.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Remoting;
using System.Threading;
using Ixmebex.Helpers;
using System.ComponentModel;

namespace Ixmebex.Generic.DataTypes.Primitives
{
    [Serializable()]
    public class DecimatedDelegate
    {

        #region Ctor
        /// <summary>
        /// Static, so shared by every instance: Fire(object) starts a notification thread only
        /// while m_NotifyThread is null, and closing the window clears both fields.
        /// </summary>
        public static Ixmebex.Helpers.TopMostNotificationForm m_NotifyForm = null;
        public static Thread m_NotifyThread = null;

        public static long DebugFiringIntervalMS = 500;

        public String DelegateName
        {
            get
            {
                return m_DelegateName;
            }
            set
            {
                m_DelegateName = value;
            }
        }
        private String m_DelegateName = "<Unknown>";

        public DecimatedDelegate(String name)
        {
            m_DelegateName = name;
        }
        #endregion

        #region Subscribing and Unsubscribing of event handlers
        /// <summary>
        /// Drops every group along with its stopwatch, so later subscriptions start new groups with
        /// fresh timers.
        /// </summary>
        public void RemoveAllSubscribers()
        {
            lock (m_FiringTable)
            {
                m_FiringTable.Clear();
            }
        }

        /// <summary>
        /// Intervals reach here already even, which leaves the low bit for the async flag: 100
        /// gives key 100 when synchronous and 101 when asynchronous.
        /// </summary>
        private long GenerateKey(bool bFireAsync, long nMinFireIntervalMS)
        {            
            long nKey = nMinFireIntervalMS;

            if (bFireAsync)
                nKey++;

            return nKey;
        }

        /// <summary>
        /// Forced async wins. Otherwise a target implementing ISynchronizeInvoke or
        /// IForceSynchronizeInvoke gets a synchronous group, and any other target gets an async
        /// one, including the null target of a static method. For a multicast eh, Target is the
        /// target of its last method.
        /// </summary>
        private long GenerateKey(BaseDelegate eh, long nMinFireIntervalMS, bool bClientWantsToForceFireAsync, out bool bShouldFireAsynchronously)
        {
            bShouldFireAsynchronously = false;
            if (bClientWantsToForceFireAsync)
            {
                bShouldFireAsynchronously = true;
            }
            else
            {
                bool bTargetIsISynchronizeInvoke = (eh.Target is System.ComponentModel.ISynchronizeInvoke);
                bool bTargetIsIForceSynchronizeInvoke = (eh.Target is IForceSynchronizeInvoke);
                if (bTargetIsISynchronizeInvoke || bTargetIsIForceSynchronizeInvoke)
                {
                    bShouldFireAsynchronously = false;
                }
                else
                {
                    bShouldFireAsynchronously = true;
                }
            }

            return GenerateKey(bShouldFireAsynchronously, nMinFireIntervalMS);
        }

        /// <summary>
        /// Handlers that join an existing group share its stopwatch, so throttling is per group,
        /// not per handler. Subscribing the same handler twice makes it run twice per delivery. A
        /// null eh is ignored.
        /// </summary>
        public void SubscribeTo(BaseDelegate eh, long nMinFireIntervalMS, bool bClientWantsToForceFireAsync)
        {
            if (eh == null)
                return;
            
            lock (m_FiringTable)
            {
                // 101 becomes 100, so intervals 100 and 101 share groups; this keeps the low key
                // bit free for GenerateKey.
                if ((nMinFireIntervalMS & 1) != 0)
                    nMinFireIntervalMS--;

                bool bFireAsync = false;
                long nKey = GenerateKey(eh, nMinFireIntervalMS, bClientWantsToForceFireAsync, out bFireAsync);

                EventInfo ei;

                if (m_FiringTable.ContainsKey(nKey))
                {
                    ei = m_FiringTable[nKey];
                    ei.Event_Fire += eh;
                }
                else
                {
                    // The stopwatch starts now, so with a nonzero interval, Fire calls made within
                    // that interval after the group's creation are dropped.
                    ei = new EventInfo(eh, nMinFireIntervalMS, bFireAsync);
                    m_FiringTable.Add(nKey, ei);
                }

            }
        }

        public void SubscribeTo(BaseDelegate eh, long nMinFireIntervalMS)
        {
            SubscribeTo(eh,nMinFireIntervalMS, false);
        }

        /// <summary>
        /// -= removes only the last occurrence of eh in each group. Emptied groups stay in the
        /// table with a null delegate, which Fire and SubscriberCount skip.
        /// </summary>
        public void UnSubscribeTo(BaseDelegate eh)
        {
            lock (m_FiringTable)
            {
                ICollection<long> keys = m_FiringTable.Keys;

                foreach (long nNextKey in keys)
                {
                    EventInfo ei = m_FiringTable[nNextKey];
                    ei.Event_Fire -= eh;
                }
            }
        }

        /// <summary>
        /// eh must not be null here, because GenerateKey reads eh.Target.
        /// </summary>
        public void UnSubscribeTo(BaseDelegate eh, long nMinFireIntervalMS)
        {
            lock (m_FiringTable)
            {
                // Rounded down as in SubscribeTo, so the same interval finds the same group.
                if ((nMinFireIntervalMS & 1) != 0)
                    nMinFireIntervalMS--;

                bool bFireAsync = false;
                long nKey = GenerateKey(eh, nMinFireIntervalMS, false, out bFireAsync);

                if (m_FiringTable.ContainsKey(nKey))
                {
                    EventInfo ei = m_FiringTable[nKey];
                    ei.Event_Fire -= eh;
                }

                // A synchronous target subscribed with forced async is in the async group.
                long nAsyncKey = GenerateKey(true, nMinFireIntervalMS);
                if (nAsyncKey != nKey && m_FiringTable.ContainsKey(nAsyncKey))
                {
                    m_FiringTable[nAsyncKey].Event_Fire -= eh;
                }
            }
        }


        #endregion

        #region Firing public methods

        /// <summary>
        /// Runs on the notification thread, and ShowDialog blocks that thread until the window
        /// closes. The argument is cast directly to the message string.
        /// </summary>
        public void UIFormNotifyThread(object o)
        {
            string s = (string)o;

            m_NotifyForm = new TopMostNotificationForm(s);
            m_NotifyForm.TopMost = true;
            m_NotifyForm.TopLevel = true;
            m_NotifyForm.FormClosing += new System.Windows.Forms.FormClosingEventHandler(m_NotifyForm_FormClosing);
            m_NotifyForm.ShowDialog();
        }
        /// <summary>
        /// Clearing m_NotifyThread lets the CompareExchange in Fire(object) start a new window
        /// after this one closes.
        /// </summary>
        private static void m_NotifyForm_FormClosing(Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            m_NotifyThread = null;
            m_NotifyForm = null;
        }

        public void Fire(object sender, System.EventArgs eventArgs)
        {
            Fire(sender, eventArgs, false);
        }

        /// <summary>
        /// Only groups whose FireAsync is true go to the thread pool; synchronous groups still run
        /// on the caller's thread, as they do for Fire.
        /// </summary>
        public void FireAsync(object sender, System.EventArgs eventArgs)
        {
            Fire(sender, eventArgs, true);
        }

        /// <summary>
        /// With interval 100, a call 60 ms after the group's last delivery is dropped. A call at
        /// 120 ms is delivered and restarts the stopwatch, and one at exactly 100 ms is dropped
        /// because the test is strict. Interval 0 delivers every call.
        /// </summary>
        private void Fire(object sender, System.EventArgs eventArgs, bool bFirerWantsToFireAsynchronously)
        {
            Dictionary<long, EventInfo> FiringTableClone = new Dictionary<long, EventInfo>();

            lock (m_FiringTable)
            {
                ICollection<long> keys = m_FiringTable.Keys;

                foreach (long nNextKey in keys)
                {
                    EventInfo eh = m_FiringTable[nNextKey];
                    long nMSSinceLastFired = eh.StopWatch.ElapsedMilliseconds;
                    if (nMSSinceLastFired > eh.MinFireIntervalMS || eh.MinFireIntervalMS == 0)
                    {
                        eh.StopWatch.Reset();
                        eh.StopWatch.Start();
                        // Copying lets handlers run without the lock held, and subscribe or
                        // unsubscribe calls made by a handler don't change the list being walked.
                        EventInfo ei = eh.CloneWithoutStopwatch();
                        FiringTableClone.Add(nNextKey, ei);
                    }
                }

            }

            foreach (long nNextKey in FiringTableClone.Keys)
            {
                EventInfo eh = FiringTableClone[nNextKey];
                // unsubscribing a EH from an event of the event source while handling that eveent made the
                // source drop dead
                try
                {
                    if (eh.Event_Fire != null)
                    {
                        Delegate[] subscribers = eh.Event_Fire.GetInvocationList();
                        // A failing handler is removed from the table's group, not from this copy.
                        EventInfo group;
                        lock (m_FiringTable)
                        {
                            m_FiringTable.TryGetValue(nNextKey, out group);
                        }

                        if (subscribers.Length > 30)
                        {
                            string msg = string.Format("DecimatedDelegate.Fire \"{0}\" has more than 20 subscriptions\n\n" +
                                                       "Sender = {1}\n" +
                                                       "EventArgs = {2}", DelegateName, sender.ToString(), eventArgs.GetType().ToString());
                            WindowsEvent.Log(msg, 1);
                        }

                        foreach (Delegate dNext in subscribers)
                        {
                            BaseDelegate eventSubscriber = dNext as BaseDelegate;
                            FireInfo fireInfo = new FireInfo(eventSubscriber, sender, eventArgs, group ?? eh);

                            // Each handler is queued on its own, so the async handlers of one
                            // group may run concurrently and in any order.
                            if (bFirerWantsToFireAsynchronously && eh.FireAsync)
                            {
                                ThreadPool.QueueUserWorkItem(new WaitCallback(Fire), fireInfo);
                            }
                            else
                            {
                                Fire(fireInfo);
                            }
                        }
                    }

                }
                catch (System.Exception ex)
                {
                    // Only this group is abandoned; later groups are still fired.
                    WindowsEvent.Log(ex);
                }
            }
        }

        /// <summary>
        /// Handlers are called with a null sender and the FireInfo's event args. Any exception
        /// removes the handler from its group until it is subscribed again. Serialization and
        /// remoting failures also log a message and show it, unless a notification thread is
        /// already recorded.
        /// </summary>
        private void Fire(object args)
        {
            FireInfo fireInfo = args as FireInfo;
            if (fireInfo == null)
                return;

            BaseDelegate d = fireInfo.Delegate;

            EventInfo ei = null;
            fireInfo.GetEventInfo(ref ei);

            string sOurStack = "";

            try
            {
                d(null, fireInfo.EventArgs);
            }
            catch (System.Runtime.Serialization.SerializationException e)
            {
                ei.Event_Fire -= d;

                string msg = string.Format("DecimatedDelegate.Fire \"{0}\" EVENTARGS CONTAINS DATA THAT IS NOT MARKED AS SERIALIZABLE\n\n{1}\n\nOurStack:{2}", DelegateName, e.ToString(), sOurStack);
                Thread notifyThread = new Thread(new ParameterizedThreadStart(UIFormNotifyThread));
                // CompareExchange records notifyThread only when no thread is recorded; otherwise
                // the new thread is never started and the message is only logged.
                if (Interlocked.CompareExchange(ref m_NotifyThread, notifyThread, null) == null)
                {
                    notifyThread.Start(msg);
                }
                WindowsEvent.Log(msg, 2);
            }
            catch (RemotingException e)
            {
                ei.Event_Fire -= d;

                string msg = string.Format(
                    "DecimatedDelegate.Fire \"{0}\" Could be either:\n" +
                    " \"Cannot call non-public or static methods remotely\"\n" +
                    "         ... or : InitializeLifetimeService not returning null on target of invocation\n\n{1}\n\nOurStack:{2}", DelegateName, e.ToString(), sOurStack);
                Thread notifyThread = new Thread(new ParameterizedThreadStart(UIFormNotifyThread));
                if (Interlocked.CompareExchange(ref m_NotifyThread, notifyThread, null) == null)
                {
                    notifyThread.Start(msg);
                }

                WindowsEvent.Log(msg, 3);
            }
            catch (System.Exception E)
            {
                WindowsEvent.Log(E);
                ei.Event_Fire -= d;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Sums invocation-list lengths over all groups, so a handler subscribed twice, or in two
        /// groups, counts twice.
        /// </summary>
        public int SubscriberCount
        {
            get
            {
                int nCount = 0;

                lock (m_FiringTable)
                {
                    if (m_FiringTable.Count > 0)
                    {
                        ICollection<long> keys = m_FiringTable.Keys;

                        foreach (long nNextKey in keys)
                        {
                            EventInfo eh = m_FiringTable[nNextKey];
                            if (eh != null)
                            {
                                if (eh.Event_Fire != null)
                                {
                                    Delegate[] subscribers = eh.Event_Fire.GetInvocationList();
                                    nCount += subscribers.Length;
                                }
                            }
                        }
                    }
                }
                return nCount;
            }
        }
        #endregion

        #region Member Data
        
        private readonly Dictionary<long, EventInfo> m_FiringTable = new Dictionary<long, EventInfo>();

        #endregion
    }
}
