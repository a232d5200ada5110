/*
 * Builds the main window and ties it to the Program. The window stores itself in m_Sync and in
 * GenericPage.s_Report, so log lines from anywhere land in its log box. Each ChartCfg gets a
 * GraphTool tab that is subscribed to the program's m_Proxy and stored back on the ChartCfg; when
 * the list is empty, a chart with id 1 is added first. The program starts only after the window is
 * shown, and it is saved and then stopped when the window closes. Text typed on the command line
 * goes to m_Lodestar on Enter, and replies come back through LodestarPort's command-response
 * subscription.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FeedPages;
using Ixmebex.UIControls;
using PageInterfaces;
using ViewWrapper;

namespace HubConfig
{
    /// <summary>
    /// The main window: a chart tool for each ChartCfg, the program's log, and the instrument
    /// command line with its replies below it.
    /// </summary>
    public class MainForm : Form, IReport
    {
        private Program m_Program;
        private TextBox m_Log = new TextBox();
        private TextBox m_CmdLine = new TextBox();
        private TextBox m_Replies = new TextBox();

        public MainForm(Program p)
        {
            m_Program = p;
            m_Program.m_Sync = this;
            Text = "Hub Config";
            Size = new Size(1100, 800);
            GenericPage.s_Report = this;

            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            // This ensures there is always at least one chart tab.
            if (ChartCfg.GetList().Count == 0)
                ChartCfg.AddChart(1, null);
            foreach (ChartCfg c in ChartCfg.GetList())
            {
                TabPage page = new TabPage(string.Format("Chart {0}", c.m_nId));
                GraphTool gt = new GraphTool();
                gt.Dock = DockStyle.Fill;
                page.Controls.Add(gt);
                tabs.TabPages.Add(page);
                gt.Subscribe(p.m_Proxy);
                // A chart with no stored XML keeps the GraphTool's own initial setup.
                if (c.m_xCfg != null)
                    gt.LoadXML(c.m_xCfg);
                c.m_Graph = gt;
            }

            foreach (TextBox tb in new TextBox[] { m_Log, m_Replies })
            {
                tb.Multiline = true;
                tb.ReadOnly = true;
                tb.ScrollBars = ScrollBars.Vertical;
                tb.Dock = DockStyle.Fill;
            }
            m_CmdLine.Dock = DockStyle.Top;
            m_CmdLine.KeyDown += CmdLine_KeyDown;

            SplitContainer bottom = new SplitContainer();
            bottom.Dock = DockStyle.Fill;
            bottom.Panel1.Controls.Add(m_Log);
            bottom.Panel2.Controls.Add(m_Replies);
            bottom.Panel2.Controls.Add(m_CmdLine);

            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Orientation = Orientation.Horizontal;
            split.Panel1.Controls.Add(tabs);
            split.Panel2.Controls.Add(bottom);
            Controls.Add(split);
            // The upper panel, which holds the chart tabs, gets 520 pixels of height; the logs
            // share the rest.
            split.SplitterDistance = 520;

            LodestarPort.SubscribeToCommandResponse(CommandResponse);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Starting here means links begin reporting only after the window's handle exists, so
            // Append can post their text to the window's thread.
            m_Program.Start();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Save and Stop run on every close request, before the base class raises FormClosing,
            // even if a handler later cancels the close.
            m_Program.Save();
            m_Program.Stop();
            base.OnFormClosing(e);
        }

        public void LogMsg(string sMsg)
        {
            // Each log message becomes one line, whereas command replies are appended exactly as
            // received.
            Append(m_Log, sMsg + "\r\n");
        }

        private void CommandResponse(string sMsg)
        {
            Append(m_Replies, sMsg);
        }

        /// <summary>
        /// Links report on their own threads, so text is handed to the window's thread.
        /// </summary>
        private void Append(TextBox tb, string s)
        {
            // From another thread, the call is posted back to this same method and returns at
            // once. On the window's thread, or before the handle exists, the text is appended
            // directly.
            if (IsHandleCreated && InvokeRequired)
                BeginInvoke(new Action<TextBox, string>(Append), tb, s);
            else
                tb.AppendText(s);
        }

        private void CmdLine_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                m_Program.m_Lodestar.SendCmd(m_CmdLine.Text);
                m_CmdLine.Clear();
                // This keeps Enter from being passed on as a key press once the command has been
                // sent and the box cleared.
                e.SuppressKeyPress = true;
            }
        }
    }
}
