/*
 * Borderless dialog for choosing one channel to remove from a Y axis, or a "Remove All Channels"
 * entry. The caller sets YAxisName, then assigns the observation list, shows the form, and reads
 * SelectedItem after an OK result. OK is enabled only while exactly one row with a non-null Tag is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ixmebex.UIControls
{
    public partial class RemoveChannelForm : Form
    {
        /// <summary>
        /// Set from the chosen row's Tag: either the YAxisName string from the remove-all row or a
        /// GraphObservation.
        /// </summary>
        public object SelectedItem;
        /// <summary>
        /// Set this before GraphObservationsForThisYAxis, because that setter copies its current
        /// value into the remove-all row's Tag.
        /// </summary>
        public string YAxisName = string.Empty;

        public RemoveChannelForm()
        {
            InitializeComponent();
            m_ChannelList.SelectedIndexChanged += new EventHandler(m_ChannelList_SelectedIndexChanged);
            // Starts disabled because no row is selected yet.
            m_OKButton.Enabled = false;
        }
        void m_ChannelList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_ChannelList.SelectedIndices.Count == 1)
            {
                // A null Tag marks the blank separator row, so selecting it keeps OK disabled.
                if (m_ChannelList.SelectedItems[0].Tag != null)
                {
                    m_OKButton.Enabled = true;
                }
                else
                {
                    m_OKButton.Enabled = false;
                }
            }
            else
            {
                m_OKButton.Enabled = false;
            }
        }
        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void m_OKButton_Click(object sender, EventArgs e)
        {
            // With no single selection, the click does nothing and the dialog stays open.
            if (m_ChannelList.SelectedItems.Count == 1)
            {
                SelectedItem = m_ChannelList.SelectedItems[0].Tag;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Write-only; each non-null assignment rebuilds the list as the red remove-all row, a
        /// blank separator, then one row per observation. A null value leaves the list as it was.
        /// </summary>
        public List<GraphObservation> GraphObservationsForThisYAxis
        {
            set
            {
                if(value!=null)
                {
                    m_ChannelList.Items.Clear();
                    String itemText = "Remove All Channels";
                    ListViewItem listItem = new ListViewItem(itemText);
                    listItem.Name = itemText;
                    listItem.Text = itemText;
                    listItem.ToolTipText = itemText;
                    listItem.Tag = YAxisName;
                    listItem.ForeColor = Color.Red;
                    m_ChannelList.Items.Add(listItem);
                    itemText = "";
                    listItem = new ListViewItem(itemText);
                    listItem.Name = itemText;
                    listItem.Text = itemText;
                    listItem.ToolTipText = itemText;
                    listItem.Tag = null;
                    listItem.ForeColor = Color.SteelBlue;
                    m_ChannelList.Items.Add(listItem);

                    foreach (GraphObservation graphObservation in value)
                    {
                        itemText = graphObservation.GetChannelDescription();
                        listItem = new ListViewItem(itemText);
                        listItem.Name = itemText;
                        listItem.Text = itemText;
                        listItem.ToolTipText = itemText;
                        listItem.Tag = graphObservation;
                        listItem.ForeColor = Color.SteelBlue;
                        m_ChannelList.Items.Add(listItem);
                    }
                }
            }

        }

        public override object InitializeLifetimeService()
        {
            // A null lease means an unlimited lifetime if the form is used through remoting.
            return null;
        }
    }
}
