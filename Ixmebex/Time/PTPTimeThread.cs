using System.Threading;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;


namespace Ixmebex.Time
{
    /// <summary>
    /// The constructor starts a thread that calls the native Start, blocks until ShutDown and then
    /// calls the native Stop. It is not a background thread, so it keeps the process alive until
    /// ShutDown is called.
    /// </summary>
    public class PTPTimeThread
    {
        [DllImport("PTPDLL.dll")]
        static extern bool Start();
        [DllImport("PTPDLL.dll")]
        static extern bool Stop();
        [DllImport("PTPDLL.dll")]
        static extern bool Init();
        [DllImport("PTPDLL.dll")]
        static extern long GetPTPOffset();

        public PTPTimeThread()
        {
            ThreadStart job = new ThreadStart(PTPThreadProc);
            // Created before the thread starts because PTPThreadProc waits on it at once.
            m_PTPRunningEvent = new ManualResetEvent(false);
            m_PTPClientThread   = new Thread(job);
            m_PTPClientThread.Start();
        }

        public void PTPThreadProc()
        {
            Start();
            m_PTPRunningEvent.WaitOne();  // Don't exit thread.
            Stop();
        }

        public long GetUTCTimeOffset()
        {
            return GetPTPOffset();
        }

        public void ShutDown()
        {
            // Setting the event lets PTPThreadProc stop the service and return; waiting for it
            // keeps that Stop ahead of a later Start. Repeated calls are harmless because the event
            // stays set.
            if (m_PTPRunningEvent != null)
                m_PTPRunningEvent.Set();
            m_PTPClientThread.Join();

        }

        private ManualResetEvent m_PTPRunningEvent;
        private System.Threading.Thread m_PTPClientThread;
        private SafeWaitHandle m_PTPMutex;
    }
}
