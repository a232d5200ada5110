/*
 * Holds a velocity in three components as a three-slot ValidDoubleVector, with X, Y and Z in slots
 * 0, 1 and 2, each with a validity flag from the base. Its layout, constructors and XML writing
 * match the displacement type. The copy, array and XML constructors go through the base, the
 * three-value constructor fills the slots, and the parameterless one invalidates them. SaveToXML
 * writes X, Y and Z children under an element named after the runtime type, and reading is left to
 * the base.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Ixmebex.Generic.DataTypes.Primitives
{
	/// <summary>
	/// Information about the velocity of the SubseaUnit in metres per second
	/// </summary>
	[Serializable()]
	[DefaultMember("Item")]
	public class VelocityXYZ : ValidDoubleVector
	{
		#region Construction and Destruction
		/// <summary>
		/// Builds from an XML element entirely through the base constructor.
		/// </summary>
		public VelocityXYZ(XmlElement e) : base(e)
		{
		}
		/// <summary>
		/// Normal copy constructor
		/// </summary>
		public VelocityXYZ(VelocityXYZ val) : base(val)
		{
		}
		/// <summary>
		/// Normal Constructor
		/// </summary>
		public VelocityXYZ(double[] vals) : base(vals)
		{
			// The array is read as {X, Y, Z}; any length other than 3 throws after the base has
			// already taken the array.
			if(vals.Length != 3)
			{
				throw new IndexOutOfRangeException("Error constructing VelocityXYZ() with an array length != 3");
			}
		}

		/// <summary>
		/// Normal Constructor
		/// </summary>
		public VelocityXYZ(double dX, double dY, double dZ) : base(3)
		{
			// Unlike the parameterless constructor, this path does not call MakeAllInValid.
			set_Value(0, dX);
			set_Value(1, dY);
			set_Value(2, dZ);
		}
		/// <summary>
		/// Standard Serialisation Constructor
		/// </summary>
		public VelocityXYZ(SerializationInfo info, StreamingContext context) : base(info,context)
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public VelocityXYZ() : base(3)
		{
			// Only the parameterless constructor calls MakeAllInValid.
			MakeAllInValid();
		}
		#endregion
		#region XML
		public override void LoadFromXML(XmlElement e)
		{
			base.LoadFromXML(e);
		}
		public override void SaveToXML(ref XmlDocument doc, ref XmlElement e)
		{
			XmlElement oValueNode = null;
			XmlElement oNode      = null;
			// The element is named from GetType(), so a subclass writes its own full
			// namespace-qualified type name.
			oNode = doc.CreateElement(this.GetType().ToString());
			e.AppendChild(oNode);

			// The children follow slot order, so each element name must stay paired with its
			// SaveToVectorItemXML index.
			oValueNode = doc.CreateElement("X");
			oNode.AppendChild(oValueNode);
			SaveToVectorItemXML(0,ref doc, ref oValueNode);

			oValueNode = doc.CreateElement("Y");
			oNode.AppendChild(oValueNode);
			SaveToVectorItemXML(1,ref doc, ref oValueNode);

			oValueNode = doc.CreateElement("Z");
			oNode.AppendChild(oValueNode);
			SaveToVectorItemXML(2,ref doc, ref oValueNode);
		}
		#endregion 
		#region Properties
		/// <summary>
		/// X speed is slot 0 of the base vector; the attributes only guide designers.
		/// </summary>
		[Category("VelocityXYZ")]
		[Description("X Speed")]
		[DefaultValue(0)]
		public double X 
		{
			get {return (get_Value(0));}
			set {set_Value(0, value);}
		}
		[Category("VelocityXYZ")]
		[Description("Y Speed")]
		[DefaultValue(0)]
		public double Y 
		{
			get {return (get_Value(1));}
			set {set_Value(1, value);}
		}
		[Category("VelocityXYZ")]
		[Description("Z Speed")]
		[DefaultValue(0)]
		public double Z 
		{
			get {return (get_Value(2));}
			set {set_Value(2, value);}
		}

		/// <summary>
		/// Validity comes from the bool indexer for the matching slot and cannot be set through
		/// these properties.
		/// </summary>
		[Category("VelocityXYZ")]
		[Description("X Speed Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public bool XValid 
		{
			get {return (this[0]);}
		}
		[Category("VelocityXYZ")]
		[Description("Y Speed Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public bool YValid 
		{
			get {return (this[1]);}
		}
		[Category("VelocityXYZ")]
		[Description("Z Speed Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public bool ZValid 
		{
			get {return (this[2]);}
		}

		#endregion

	}
}
