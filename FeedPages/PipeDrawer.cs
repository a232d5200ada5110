/*
 * A pipe configuration for drawing, with an id built from its two port numbers that stays the same
 * whichever way round they are. The port setters mark the pipe for redrawing, and Redraw rebuilds
 * the id and clears that mark.
 */
using System.Xml;
using System.Drawing;

using HubConfig;

namespace FeedPages
{
    public class PipeDrawer : PipeConfig
    {
        public PipeDrawer(XmlElement el) : base(el)
        {
            CreateId();
        }

        public uint m_Id;
        public int m_Offset;

        public object m_Label;
        public Point ptStart, ptEnd;
        public double dbLineAngle;
        public Point pt1, pt2;

        public bool bRedraw;

        /// <summary>
        /// Hides the base property, so the redraw flag is set only when the port is assigned
        /// through a PipeDrawer reference. m_Id is not changed until Redraw runs.
        /// </summary>
        public new ushort InPort
        {
            get { return base.InPort; }
            set
            {
                if (InPort != value)
                {
                    bRedraw = true;
                    base.InPort = value;
                }
            }
        }

        public new ushort OutPort
        {
            get { return base.OutPort;  }
            set
            {
                if (OutPort != value)
                {
                    bRedraw = true;
                    base.OutPort = value;
                }
            }
        }

        /// <summary>
        /// Brings m_Id up to date after port changes and marks the pipe as drawn.
        /// </summary>
        public void Redraw()
        {
            CreateId();

            bRedraw = false;
        }

        public override string ToString()
        {
            return (Name);
        }

        /// <summary>
        /// Puts the larger port in the high 16 bits and the smaller one in the low 16 bits. For
        /// example, ports 3 and 7 in either order give (7 &lt;&lt; 16) + 3 = 458755.
        /// </summary>
        private void CreateId()
        {
            uint nMin = (InPort < OutPort) ? InPort : OutPort;
            uint nMax = (OutPort > InPort) ? OutPort : InPort;

            m_Id = (nMax << 16) + nMin;

        }
    }
}
