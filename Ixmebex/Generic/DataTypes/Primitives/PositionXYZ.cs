/*
 * Holds a 3D position as a three-slot ValidDoubleVector, with X, Y and Z in slots 0 to 2, and
 * implements IPositionXYZ so that any implementation can be copied in, values and validity flags
 * together. The other constructors either delegate to the base or fill the three slots, and only
 * the parameterless one invalidates them. SaveToXML writes X, Y and Z children under an element
 * named after the runtime type, and loading is left to the base. Unlike the sibling XYZ types, its
 * validity properties have setters, so callers can change a flag without touching the value.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Runtime.Serialization;
using System.ComponentModel;


namespace Ixmebex.Generic.DataTypes.Primitives
{
	/// <summary>
	/// Information about a 3D position: X Y Z in metres
	/// </summary>
	[Serializable()]
	[DefaultMember("Item")]
	public class PositionXYZ : ValidDoubleVector, IPositionXYZ
	{
		#region Construction and Destruction
		/// <summary>
		/// Builds from an XML element entirely through the base constructor.
		/// </summary>
		public PositionXYZ(XmlElement e) : base(e)
		{
		}
		/// <summary>
		/// Normal copy constructor
		/// </summary>
		public PositionXYZ(IPositionXYZ val) : base(3)
		{
			// All three values are set before any flag, so the flags assigned next are the ones
			// that remain.
			set_Value(0, val.X);
			set_Value(1, val.Y);
			set_Value(2, val.Z);
			// The flags are copied straight from the source's XValid, YValid and ZValid, so an
			// invalid component stays invalid in the copy even though its value was copied.
			this.ValidArray[0] = val.XValid;			
			this.ValidArray[1] = val.YValid;			
			this.ValidArray[2] = val.ZValid;			
		}
		/// <summary>
		/// Normal Constructor
		/// </summary>
		public PositionXYZ(double[] vals) : base(vals)
		{
			// The array is read as {X, Y, Z}; any length other than 3 throws after the base has
			// already consumed the array.
			if(vals.Length != 3)
			{
				throw new IndexOutOfRangeException("Error constructing PositionXYZ() with an array length != 3");
			}
		}

		/// <summary>
		/// Normal Constructor
		/// </summary>
		public PositionXYZ(double dX, double dY, double dZ) : base(3)
		{
			// This path does not call MakeAllInValid.
			set_Value(0, dX);
			set_Value(1, dY);
			set_Value(2, dZ);
		}
		/// <summary>
		/// Standard Serialisation Constructor
		/// </summary>
		public PositionXYZ(SerializationInfo info, StreamingContext context) : base(info,context)
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public PositionXYZ() : base(3)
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
			// The element is named from GetType(), so a subclass writes its own full type name.
			oNode = doc.CreateElement(this.GetType().ToString());
			e.AppendChild(oNode);

			// The X, Y, Z children are written from slots 0, 1 and 2 in that order.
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
		/// These properties are virtual, and the interface copy constructor reads through them, so
		/// an override in the source decides what gets copied.
		/// </summary>
		[Category("PositionXYZ")]
		[Description("X Position")]
		[DefaultValue(0)]
		public virtual double X 
		{
			get {return (get_Value(0));}
			set {set_Value(0, value);}
		}
		[Category("PositionXYZ")]
		[Description("Y Position")]
		[DefaultValue(0)]
		public virtual double Y 
		{
			get {return (get_Value(1));}
			set {set_Value(1, value);}
		}
		[Category("PositionXYZ")]
		[Description("Z Position")]
		[DefaultValue(0)]
		public virtual double Z 
		{
			get {return (get_Value(2));}
			set {set_Value(2, value);}
		}

		/// <summary>
		/// ReadOnly(true) only affects designers such as a PropertyGrid; code can still change the
		/// flag through this setter, which writes the bool indexer for slot 0.
		/// </summary>
		[Category("PositionXYZ")]
		[Description("X Position Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public virtual bool XValid 
		{
			get {return (this[0]);}
			set {this[0] = value;}
		}
		[Category("PositionXYZ")]
		[Description("Y Position Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public virtual bool YValid 
		{
			get {return (this[1]);}
			set {this[1] = value;}
		}
		[Category("PositionXYZ")]
		[Description("Z Position Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public virtual bool ZValid 
		{
			get {return (this[2]);}
			set {this[2] = value;}
		}

		#endregion
	}
}
