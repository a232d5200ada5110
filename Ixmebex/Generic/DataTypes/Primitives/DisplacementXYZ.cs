/*
 * Holds a three-component displacement as a ValidDoubleVector of length 3, with slot 0 as X, slot
 * 1 as Y and slot 2 as Z, each paired with a validity flag from the base. The constructors either
 * hand their input straight to the base (XML element, copy, array, serialisation) or size the
 * vector to 3 and then fill it or invalidate it. SaveToXML writes one element named after the
 * runtime type, holding X, Y and Z children, and loading is left entirely to the base class.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Ixmebex.Generic.DataTypes.Primitives
{
	/// <summary>
	/// Information about a 3D displacement: X Y Z in metres
	/// </summary>
	[Serializable()]
	[DefaultMember("Item")]
	public class DisplacementXYZ : ValidDoubleVector
	{
		#region Construction and Destruction
		/// <summary>
		/// Builds from an XML element through the base constructor, which decides what is read from
		/// it.
		/// </summary>
		public DisplacementXYZ(XmlElement e) : base(e)
		{
		}
		/// <summary>
		/// Normal copy constructor
		/// </summary>
		public DisplacementXYZ(DisplacementXYZ val) : base(val)
		{
		}
		/// <summary>
		/// Normal Constructor
		/// </summary>
		public DisplacementXYZ(double[] vals) : base(vals)
		{
			// The check runs only after base(vals) has already taken the array, so any length
			// other than 3, such as 2 or 4, ends construction with IndexOutOfRangeException.
			if(vals.Length != 3)
			{
				throw new IndexOutOfRangeException("Error constructing DisplacementXYZ() with an array length != 3");
			}
		}

		/// <summary>
		/// Normal Constructor
		/// </summary>
		public DisplacementXYZ(double dX, double dY, double dZ) : base(3)
		{
			// This path does not call MakeAllInValid, unlike the parameterless constructor; it
			// fills the slots in X, Y, Z order through set_Value.
			set_Value(0, dX);
			set_Value(1, dY);
			set_Value(2, dZ);
		}
		/// <summary>
		/// Standard Serialisation Constructor
		/// </summary>
		public DisplacementXYZ(SerializationInfo info, StreamingContext context) : base(info,context)
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public DisplacementXYZ() : base(3)
		{
			// Only the parameterless constructor calls MakeAllInValid, so a bare instance starts
			// differently from one built with explicit X, Y and Z.
			MakeAllInValid();
		}
		#endregion
		#region XML
		public override void LoadFromXML(XmlElement e)
		{
			// Loading adds nothing here, and the element names that SaveToXML writes are not
			// consulted by this override.
			base.LoadFromXML(e);
		}
		public override void SaveToXML(ref XmlDocument doc, ref XmlElement e)
		{
			XmlElement oValueNode = null;
			XmlElement oNode      = null;
			// GetType() returns the runtime type, so a subclass saved through this method gets an
			// element with its own full namespace-qualified name rather than DisplacementXYZ.
			oNode = doc.CreateElement(this.GetType().ToString());
			e.AppendChild(oNode);

			// Children are appended in X, Y, Z order, and each is filled by SaveToVectorItemXML
			// with the matching slot index 0, 1 or 2; a wrong index would write one component
			// under another's name.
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
		/// Category, Description and DefaultValue only steer designers such as a PropertyGrid; the
		/// value itself lives in slot 0 of the base vector.
		/// </summary>
		[Category("DisplacementXYZ")]
		[Description("X Displacement")]
		[DefaultValue(0)]
		public double X 
		{
			get {return (get_Value(0));}
			set {set_Value(0, value);}
		}
		[Category("DisplacementXYZ")]
		[Description("Y Displacement")]
		[DefaultValue(0)]
		public double Y 
		{
			get {return (get_Value(1));}
			set {set_Value(1, value);}
		}
		[Category("DisplacementXYZ")]
		[Description("Z Displacement")]
		[DefaultValue(0)]
		public double Z 
		{
			get {return (get_Value(2));}
			set {set_Value(2, value);}
		}

		/// <summary>
		/// The indexer yields a bool for each slot, which these properties expose as each
		/// component's validity; there is no setter, so the flags can change only through the base.
		/// </summary>
		[Category("DisplacementXYZ")]
		[Description("X Displacement Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public bool XValid 
		{
			get {return (this[0]);}
		}
		[Category("DisplacementXYZ")]
		[Description("Y Displacement Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public bool YValid 
		{
			get {return (this[1]);}
		}
		[Category("DisplacementXYZ")]
		[Description("Z Displacement Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public bool ZValid 
		{
			get {return (this[2]);}
		}

		#endregion

	}
}
