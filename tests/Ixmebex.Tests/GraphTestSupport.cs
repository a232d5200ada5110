using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Ixmebex.Helpers;
using Ixmebex.UID;
using Ixmebex.UIControls;

namespace Ixmebex.Tests
{
    /// <summary>
    /// A job for the graph tests: a ship with Heading, Pitch and Roll observations and a Position
    /// observation that needs a frame of reference, the World and Ship frames, and the
    /// observation subscriptions the graphs make, which Fire feeds.
    /// </summary>
    internal class GraphJobProxy : IUISubscriptionProxy
    {
        public readonly ShipReferenceFrameUID Ship = new ShipReferenceFrameUID(10);
        public readonly WorldReferenceFrameUID World = new WorldReferenceFrameUID(9);
        /// <summary>
        /// Each subscription with the source instance it was made with, which is what comes back
        /// with its data (as the program's proxy does).
        /// </summary>
        public readonly List<KeyValuePair<ObservationSubscriptionSource, ObservationDataDelegate>> Subscriptions = new List<KeyValuePair<ObservationSubscriptionSource, ObservationDataDelegate>>();

        public ObservationSubscriptionSource Source(EObservationSubType subType)
        {
            return new ObservationSubscriptionSource(Ship, EObservationType.ReferenceFrame, subType, null);
        }

        /// <summary>
        /// Sends a value to every subscription equal to the source; returns how many there were.
        /// </summary>
        public int Fire(ObservationSubscriptionSource source, DateTime time, double value)
        {
            var matches = Subscriptions.Where(s => s.Key.Equals(source)).ToList();
            foreach (var s in matches)
            {
                s.Value(this, new ObservationDataEventArgs(s.Key, new PTPDateTime(time.Ticks, time.Kind), value));
            }
            return matches.Count;
        }

        public BaseUIDTree GetJobUIDTree()
        {
            BaseUIDTree tree = new BaseUIDTree();
            tree.AddNode(typeof(RootUIDNode), new DataObjectUID(1), null, "Job");
            tree.AddNode(typeof(MobilesRootUIDNode), new DataObjectUID(2), new DataObjectUID(1), "Mobiles");
            tree.AddNode(typeof(ReferenceFrameUIDNode), Ship, new DataObjectUID(2), "Ship");
            AddObservation(tree, 20, EObservationType.ReferenceFrame, EObservationSubType.Heading);
            AddObservation(tree, 21, EObservationType.ReferenceFrame, EObservationSubType.Pitch);
            AddObservation(tree, 22, EObservationType.ReferenceFrame, EObservationSubType.Roll);
            AddObservation(tree, 23, EObservationType.Position, EObservationSubType.X);
            tree.BuildTree();
            return tree;
        }

        private void AddObservation(BaseUIDTree tree, long uid, EObservationType type, EObservationSubType subType)
        {
            ObservationUIDNode node = (ObservationUIDNode)tree.AddNode(typeof(ObservationUIDNode), new ObservationUID(uid), Ship, subType.ToString());
            node.SourceUID = Ship;
            node.ObservationType = type;
            node.ObservationSubType = subType;
        }

        public string GetReferenceFrameName(ReferenceFrameUID uid)
        {
            return uid == (BaseUID)Ship ? "Ship" : uid == (BaseUID)World ? "World" : string.Empty;
        }

        public string GetReferenceFrameParentName(ReferenceFrameUID uid) { return "Job"; }
        public ReferenceFrameUID GetReferenceFrameParentUID(ReferenceFrameUID uid) { return null; }
        public List<HashSet<ReferenceFrameUID>> GetPositioningTree()
        {
            return new List<HashSet<ReferenceFrameUID>> { new HashSet<ReferenceFrameUID> { World }, new HashSet<ReferenceFrameUID> { Ship } };
        }
        public bool IsJobLoaded() { return true; }
        public ReferenceFrameUID CreateReferenceFrame(ReferenceFrameUID parentUID, Type refFrameType) { throw new NotSupportedException(); }
        public void DeleteReferenceFrame(ReferenceFrameUID uid) { throw new NotSupportedException(); }
        public void SubscribeTo_JobStateChanged(JobStateChangedDelegate del) { }
        public void UnSubscribeTo_JobStateChanged(JobStateChangedDelegate del) { }
        public void SubscribeTo_JobUIDTreeChanged(JobUIDTreeChangedDelegate del) { }
        public void UnSubscribeTo_JobUIDTreeChanged(JobUIDTreeChangedDelegate del) { }
        public void SubscribeTo_PositioningTreeUpdate(PositioningTreeChangedDelegate del) { }
        public void UnSubscribeTo_PositioningTreeUpdate(PositioningTreeChangedDelegate del) { }

        public void SubscribeTo_Observation(ObservationDataDelegate del, ObservationSubscriptionSource oi, double dMaxDataRateHertz)
        {
            Subscriptions.Add(new KeyValuePair<ObservationSubscriptionSource, ObservationDataDelegate>(oi, del));
        }

        public void UnSubscribeTo_Observation(ObservationDataDelegate del, ObservationSubscriptionSource oi)
        {
            Subscriptions.RemoveAll(s => ReferenceEquals(s.Key, oi) && s.Value == del);
        }
    }

    /// <summary>
    /// Drives the graph controls as a user does: real pointer input through the X server's XTEST
    /// extension (the display Xvfb gives the tests), and clicks on the project's own buttons.
    /// </summary>
    internal static class GraphUi
    {
        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")]
        private static extern int XFlush(IntPtr display);
        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);
        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, ulong delay);

        private static IntPtr s_Display = IntPtr.Zero;

        private static IntPtr Display
        {
            get
            {
                if (s_Display == IntPtr.Zero)
                    s_Display = XOpenDisplay(IntPtr.Zero);
                return s_Display;
            }
        }

        /// <summary>
        /// A form at the bottom right of the screen, away from other tests' windows, shown.
        /// </summary>
        public static Form Show(Control control, Size size)
        {
            Form form = new Form();
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(1270 - size.Width, 1010 - size.Height);
            form.Size = size;
            form.TopMost = true;
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Pump(300);
            return form;
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Pumps events until the condition holds or three seconds have passed.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(3);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return condition();
        }

        public static void MoveTo(Control control, Point point)
        {
            Point screen = control.PointToScreen(point);
            XTestFakeMotionEvent(Display, -1, screen.X, screen.Y, 0);
            XFlush(Display);
            Pump(80);
        }

        public static void Button(uint button, bool press)
        {
            XTestFakeButtonEvent(Display, button, press, 0);
            XFlush(Display);
            Pump(80);
        }

        public static void PointerClick(Control control, Point point)
        {
            MoveTo(control, point);
            Button(1, true);
            Button(1, false);
        }

        /// <summary>
        /// Clicks the toolbar button with the pointer and waits for the toolbar to handle it.
        /// </summary>
        public static void ClickToolBarButton(Graph graph, string buttonName)
        {
            ToolBar toolBar = (ToolBar)Field(graph, "m_StandardToolBar");
            Rectangle r = toolBar.Buttons.Cast<ToolBarButton>().Single(b => b.Name == buttonName).Rectangle;
            bool clicked = false;
            ToolBarButtonClickEventHandler handler = (s, e) => clicked = true;
            toolBar.ButtonClick += handler;
            PointerClick(toolBar, new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
            PumpUntil(() => clicked);
            toolBar.ButtonClick -= handler;
        }

        public static ToolBarButton ToolBarButton(Graph graph, string buttonName)
        {
            ToolBar toolBar = (ToolBar)Field(graph, "m_StandardToolBar");
            return toolBar.Buttons.Cast<ToolBarButton>().Single(b => b.Name == buttonName);
        }

        /// <summary>
        /// What a click on the button does (OnClick), without needing it on screen
        /// </summary>
        public static void Click(Control button)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
        }

        public static object Field(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null)
                    return f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Runs action while a timer, inside the modal loop it opens, hands the first open form of
        /// type T to answer (bounded: the answer closes the form).
        /// </summary>
        public static void WithModal<T>(Action action, Action<T> answer) where T : Form
        {
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                    if (form != null)
                    {
                        timer.Stop();
                        answer(form);
                    }
                };
                timer.Start();
                action();
            }
        }
    }
}
