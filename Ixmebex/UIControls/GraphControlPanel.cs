/*
 * Shows the graphs held by GraphContainerWithSlider as a one-column list and lets the user create,
 * rename, remove and select them, passing each change on to ChannelControlPanel. Each list item
 * keeps the graph name in Text and Name and the graph's DataObjectUID in Tag, and handlers read
 * the UID back from Tag to address the container. Selecting an item activates that graph in the
 * container and tells the matching channel sub-panel. Both properties are null after construction
 * and must be assigned before LoadXML, SaveXML or any button or list event, because those paths
 * dereference them without checks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Ixmebex.Helpers;
using Ixmebex.UID;

namespace Ixmebex.UIControls
{
   public partial class GraphControlPanel : ExpandCollapsePanelEx
   {
      private IUISubscriptionProxy m_IUISubscriptionProxy;
      #region Constructor

      public GraphControlPanel()
      {
         InitializeComponent();

         this.ChannelControlPanel = null;
         this.GraphContainerWithSlider = null;
         // Removes the placeholder item that InitializeComponent adds, so the list starts empty.
         m_GraphList.Items.Clear();
         m_GraphNameColumn.Width = m_GraphList.Width - 2;
         m_CreateGraphButton.Enabled = true;
         // Stays disabled until m_GraphList_SelectedIndexChanged sees exactly one selected item.
         m_RemoveGraphButton.Enabled = false;
         m_GraphList.AfterLabelEdit += new LabelEditEventHandler( m_GraphList_AfterLabelEdit );
      }

      #endregion

      #region public Properties

      [Browsable ( false )]
      public ChannelControlPanel ChannelControlPanel { get; set; }

      [Browsable ( false )]
      public GraphContainerWithSlider GraphContainerWithSlider { get; set; }

      #endregion

      #region public Method

      /// <summary>
      /// Returning null gives this object an infinite remoting lease, so it is not disconnected
      /// when a lease runs out.
      /// </summary>
      public override Object InitializeLifetimeService()
      {
         return null;
      }

      public void Subscribe( IUISubscriptionProxy iSP )
      {
         m_IUISubscriptionProxy = iSP;
      }

      public void UnSubscribe()
      {
      }

      public void SaveXML( ref XmlDocument doc, ref XmlElement formElement )
      {
         if ( formElement == null )
            return;

         // Only the expanded state goes inside this element; the channel and graph container write
         // their own data under formElement as siblings.
         XmlElement panelElement = doc.CreateElement( "GraphControlPanel" );
         formElement.AppendChild ( panelElement );

         XMLHelper.SaveAttribute ( ref doc, ref panelElement, "IsExpanded", this.IsExpanded() );
         this.ChannelControlPanel.SaveXML ( ref doc, ref formElement );
         
         this.GraphContainerWithSlider.SaveXML ( ref doc, ref formElement );
      }

      public void LoadXML ( XmlElement formElement )
      {
         if ( formElement == null )
            return;

         // The graph container is loaded first so that GraphCollection and ActiveGraphUID are
         // already filled when the list is rebuilt below.
         this.GraphContainerWithSlider.LoadXML ( formElement );
         this.ChannelControlPanel.LoadXML( formElement );

         XmlElement e = formElement.SelectSingleNode ( "GraphControlPanel" ) as XmlElement;
         bool expanded = XMLHelper.LoadAttribute(  e, "IsExpanded", false );
         if ( expanded )
            this.ExpandPanel();
         else
            this.CollapsePanel();
         
         DataObjectUID         activeUID = this.GraphContainerWithSlider.ActiveGraphUID;
         ListViewItem listItem;
         m_GraphList.Items.Clear();
         foreach ( Graph iGraph in this.GraphContainerWithSlider.GraphCollection )
         {
            listItem = new ListViewItem ( iGraph.GraphName );

            listItem.Name = iGraph.GraphName;
            listItem.Text = iGraph.GraphName;
            listItem.ToolTipText = iGraph.GraphName;
            listItem.Tag = iGraph.UID;
            listItem.ForeColor = Color.SteelBlue;

            m_GraphList.Items.Add ( listItem );
            // Set after Add, because an item can only be selected once it belongs to the list.
            listItem.Selected = ( iGraph.UID == activeUID );
         }
         
         // Called directly so the remove button and the active graph match the rebuilt selection;
         // the handler does not read its arguments, so nulls are passed.
         m_GraphList_SelectedIndexChanged( null, null );
      }

      #endregion
      #region Private Methods

      private DataObjectUID CreateGraph( DataObjectUID newUID, GraphType graphType, string graphName, int ringBufferSize )
      {
         DataObjectUID graphUID = this.GraphContainerWithSlider.CreateGraph(newUID, graphType, graphName, ringBufferSize);
         // A null UID from the container means nothing was created, and the list and channel panel
         // are left as they were.
         if ( graphUID != null )
         {
            ListViewItem listItem;

            listItem = new ListViewItem ( graphName );
            listItem.Name = graphName;
            listItem.Text = graphName;
            listItem.ToolTipText = graphName;
            listItem.Tag = graphUID;
            listItem.ForeColor = Color.SteelBlue;

            m_GraphList.Items.Add ( listItem);
            listItem.Selected = true;

            this.ChannelControlPanel.OnGraphAdded( graphUID );
         }
         return graphUID;
      }

      private void m_GraphList_AfterLabelEdit( object sender, LabelEditEventArgs e )
      {
         // GraphNameExists checks the list's current texts, which still include this item's old
         // name, so renaming to the same name is also cancelled.
         if ( String.IsNullOrEmpty ( e.Label ) || GraphNameExists ( e.Label ) )
         {
            e.CancelEdit = true;
         }
         else
         {
            DataObjectUID UID = m_GraphList.Items[e.Item].Tag as DataObjectUID;
            Graph graph = this.GraphContainerWithSlider[UID];
            graph.GraphName = e.Label;
         }
      }

      private void m_CreateGraphButton_Click( object sender, EventArgs e )
      {
         AskForNewGraphDetailsForm graphDetailsForm = new AskForNewGraphDetailsForm();
         graphDetailsForm.GraphList = m_GraphList;
         if ( graphDetailsForm.ShowDialog() == DialogResult.OK )
         {
            CreateGraph( null, graphDetailsForm.GraphType, graphDetailsForm.GraphName, graphDetailsForm.RingBufferSize ); 
         }
      }

      private void m_RemoveGraphButton_Click( object sender, EventArgs e )
      {
         if ( m_GraphList.SelectedIndices.Count == 1 )
         {
            // Re-selecting a neighbour below triggers the selection handler, which enables the
            // button again when one item ends up selected.
            m_RemoveGraphButton.Enabled = false;

            int selectedItemIndex = m_GraphList.SelectedIndices[0];
            DataObjectUID UID = m_GraphList.Items[selectedItemIndex].Tag as DataObjectUID;
            m_GraphList.Items.RemoveAt ( selectedItemIndex );

            this.GraphContainerWithSlider.RemoveGraph( UID );

            // Counts are taken after the removal. Removing index 0 of 3 leaves 2 items; 0 < 1, so
            // the new item 0 is selected. Removing index 2 of 3 selects index 1. Removing index 1
            // of 3 selects index 0. Removing the only item selects nothing.
            if ( selectedItemIndex < ( m_GraphList.Items.Count - 1 ) )
               m_GraphList.Items[selectedItemIndex].Selected = true;
            else if ( selectedItemIndex > 0 && m_GraphList.Items.Count > 0 )
               m_GraphList.Items[selectedItemIndex - 1].Selected = true;
            else if ( m_GraphList.Items.Count > 0 )
               m_GraphList.Items[0].Selected = true;
            
            this.ChannelControlPanel.OnGraphRemoved ( UID );
         }
      }

      /// <summary>
      /// Uses a linear scan with ordinal, case-sensitive comparison, so names differing only in
      /// case count as different.
      /// </summary>
      bool GraphNameExists(string name)
      {
         bool Result = false;
         foreach (ListViewItem listItem in m_GraphList.Items)
         {
            if (listItem.Text == name)
            {
               Result = true;
               break;
            }
         }
         return Result;
      }

      private void m_GraphList_SelectedIndexChanged( object sender, EventArgs e )
      {
         // MultiSelect is false, so the count is 0 or 1, and 0 disables removal.
         if ( m_GraphList.SelectedIndices.Count == 1 )
         {
            m_RemoveGraphButton.Enabled = true;

            int selectedItemIndex = m_GraphList.SelectedIndices[0];
            DataObjectUID UID = m_GraphList.Items[selectedItemIndex].Tag as DataObjectUID;
            Graph graph = this.GraphContainerWithSlider.ActivateGraph( UID );
            // The graph type returned by ActivateGraph decides which channel sub-panel is told
            // about the selection.
            if ( graph.IsTimeSeries )
               this.ChannelControlPanel.TimeSeriesChannelPanel.OnGraphSelected ( UID );
            else
               this.ChannelControlPanel.XYChannelPanel.OnGraphSelected ( UID );
         }
         else
         {
            m_RemoveGraphButton.Enabled = false;
         }
      }
      #endregion
   }
}
