using System.ComponentModel;
using System.Windows.Forms;
using Ixmebex.UID;
using System.Xml;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// Offers the same callback set as TimeSeriesButtonPanel. Only graph selection does anything
    /// here.
    /// </summary>
    public class XYChannelPanel : UserControl
    {
        private IContainer components;

        #region Class Constructors and Destructors

        /// <summary>
        /// Standard constructor
        /// </summary>        
        public XYChannelPanel()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();            
        }

        /// <summary>
        /// Clean up resources in use
        /// </summary>
        /// <param name="disposing">True to dispose of manage resources</param>
        protected override void Dispose(bool disposing)
        {
            // If disposing equals true, dispose all managed and unmanaged resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Class Constructors and Destructors        

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        }
        #endregion Windows Form Designer generated code


        /// <summary>
        /// Lifetime of control must be infinite over remoting channel
        /// This is called by the remoting service when a new remoted
        /// object is created
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            return null;
        }
             
        #region Component Callback Event Handlers        

        /// <summary>
        /// No subscription is taken, so UnSubscribe has nothing to release.
        /// </summary>
        public void Subscribe(IUISubscriptionProxy iSP)
        {
            
        }

        public void UnSubscribe()
        {
            
        }
        
        public void OnGraphAdded(DataObjectUID graphUID)
        {
            
        }

        public void OnGraphRemoved(DataObjectUID graphUID)
        {
            
        }

        public void OnGraphSelected(DataObjectUID graphUID)
        {
            // Raises this panel to the top of its parent's z-order so it shows over sibling panels
            // when a graph is selected.
            this.BringToFront();
        }

        /// <summary>
        /// No panel state is persisted or restored.
        /// </summary>
        public void SaveXML(ref XmlDocument doc, ref XmlElement formElement)
        {
            
        }

        public void LoadXML(XmlElement formElement)
        {
            
        }

        #endregion Component Callback Event Handlers
    }
}
