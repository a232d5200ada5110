/*
 * Wraps a three-element double vector that keeps a validity flag per element, presenting it as an
 * acceleration with X, Y and Z at indices 0, 1 and 2. Every constructor goes through the base
 * vector, either sized to 3 or built from an XML element, another vector, an array or
 * serialization data. Saving writes one element named after the runtime type, with X, Y and Z
 * children filled by the base per-index writer. Loading is left entirely to the base.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;

namespace Ixmebex.Generic.DataTypes.Primitives
{
    [Serializable]
    public class AccelerationXYZ : ValidDoubleVector
    {
        public AccelerationXYZ(XmlElement e)
            : base(e)
        {
        }

        public AccelerationXYZ(AccelerationXYZ val)
            : base(val)
        {
        }

        public AccelerationXYZ(XYZ val)
            : base(val)
        {
        }

        /// <summary>
        /// The base constructor runs before this length check, so the array reaches the base first;
        /// for example, a two-element array is then rejected with IndexOutOfRangeException.
        /// </summary>
        public AccelerationXYZ(double[] vals)
            : base(vals)
        {
            //check the only being made with initial values length == 3

            if (vals.Length != 3)
            {
                throw new IndexOutOfRangeException("Error constructing AccelerationXYZ() with an array length != 3");
            }
        }

        /// <summary>
        /// base(3) allocates the three slots before set_Value fills indices 0, 1 and 2.
        /// </summary>
        public AccelerationXYZ(double dX, double dY, double dZ)
            : base(3)
        {
            set_Value(0, dX);
            set_Value(1, dY);
            set_Value(2, dZ);
        }

        public AccelerationXYZ(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// A default instance starts with all three components flagged invalid through the base.
        /// </summary>
        public AccelerationXYZ()
            : base(3)
        {
            this.MakeAllInValid();
        }

        public override void LoadFromXML(XmlElement e)
        {
            base.LoadFromXML(e);
        }

        /// <summary>Save the data to an XmlElement.</summary>
        /// <param name="doc">The document that we will create elements for the serialisation in.</param>
        /// <param name="e">The element under which we will serialise our data.</param>
        public override void SaveToXML(ref XmlDocument doc, ref XmlElement e)
        {
            XmlElement itemNode = null;     // node used to hold the item.
            XmlElement parent;

            // GetType().ToString() gives the full runtime type name including the namespace, so a
            // derived type would write its own name here.
            parent = doc.CreateElement(GetType().ToString());
            e.AppendChild(parent);

            // The child names X, Y and Z map to indices 0, 1 and 2, and this sequence fixes their
            // order in the output.
            itemNode = doc.CreateElement("X");
            parent.AppendChild(itemNode);
            SaveToVectorItemXML(0, ref doc, ref itemNode);

            itemNode = doc.CreateElement("Y");
            parent.AppendChild(itemNode);
            SaveToVectorItemXML(1, ref doc, ref itemNode);

            itemNode = doc.CreateElement("Z");
            parent.AppendChild(itemNode);
            SaveToVectorItemXML(2, ref doc, ref itemNode);
        }

        [Category("AccelerationXYZ"), Description("X Acceleration"), DefaultValue(0)]
        public double X
        {
            get
            {
                return get_Value(0);
            }
            set
            {
                set_Value(0, value);
            }
        }

        [Category("AccelerationXYZ"), Description("Y Acceleration"), DefaultValue(0)]
        public double Y
        {
            get
            {
                return get_Value(1);
            }
            set
            {
                set_Value(1, value);
            }
        }

        [Category("AccelerationXYZ"), Description("Z Acceleration"), DefaultValue(0)]
        public double Z
        {
            get
            {
                return get_Value(2);
            }
            set
            {
                set_Value(2, value);
            }
        }

        [Category("AccelerationXYZ"), Description("X Acceleration Valid"), ReadOnly(true), DefaultValue(0)]
        public bool XValid
        {
            get
            {
                // The base indexer returns a bool per index, here the validity flag of index 0
                // rather than its value.
                return this[0];
            }
        }

        [Category("AccelerationXYZ"), Description("Y Acceleration Valid"), ReadOnly(true), DefaultValue(0)]
        public bool YValid
        {
            get
            {
                return this[1];
            }
        }

        [Category("AccelerationXYZ"), Description("Z Acceleration Valid"), ReadOnly(true), DefaultValue(0)]
        public bool ZValid
        {
            get
            {
                return this[2];
            }
        }
    }
}
