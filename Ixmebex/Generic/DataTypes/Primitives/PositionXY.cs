/*
 * Holds a planar position as a two-slot ValidDoubleVector, with X in slot 0 and Y in slot 1, each
 * with a validity flag from the base. Unlike the three-component types, it sizes the base to 2 and
 * checks arrays against a length of 2. SaveToXML writes X and Y children under an element named
 * after the runtime type, and reading is left to the base.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Ixmebex.Generic.DataTypes.Primitives
{
	/// <summary>
	/// Information about a 2D position: X Y in metres
	/// </summary>
	[Serializable()]
	[DefaultMember("Item")]
	public class PositionXY : ValidDoubleVector
	{
		#region Construction and Destruction
		/// <summary>
		/// Normal XML constructor
		/// </summary>
		public PositionXY(XmlElement e) : base(e)
		{
		}
		/// <summary>
		/// Normal copy constructor
		/// </summary>
		public PositionXY(PositionXY val) : base(val)
		{
		}
		/// <summary>
		/// Normal Constructor
		/// </summary>
		public PositionXY(double[] vals) : base(vals)
		{
			// A three-element array, such as the values of an XYZ position, is rejected here; only
			// length 2 passes, and the check runs after the base has already taken the array.
			if(vals.Length != 2)
			{
				throw new IndexOutOfRangeException("Error constructing PositionXY() with an array length != 2");
			}
		}

		/// <summary>
		/// Normal Constructor
		/// </summary>
		public PositionXY(double dX, double dY) : base(2)
		{
			// Only two slots are filled, and MakeAllInValid is not called on this path.
			set_Value(0, dX);
			set_Value(1, dY);
		}
		/// <summary>
		/// Standard Serialisation Constructor
		/// </summary>
		public PositionXY(SerializationInfo info, StreamingContext context) : base(info,context)
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public PositionXY() : base(2)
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
			// GetType() names the element after the runtime type, including its namespace, so a
			// subclass writes its own name.
			oNode = doc.CreateElement(this.GetType().ToString());
			e.AppendChild(oNode);

			// X and then Y are written from slots 0 and 1; a third child would need a slot the
			// two-element base does not have.
			oValueNode = doc.CreateElement("X");
			oNode.AppendChild(oValueNode);
			SaveToVectorItemXML(0,ref doc, ref oValueNode);

			oValueNode = doc.CreateElement("Y");
			oNode.AppendChild(oValueNode);
			SaveToVectorItemXML(1,ref doc, ref oValueNode);
		}
		#endregion 
		#region Properties
		/// <summary>
		/// X is slot 0 of the two-element base vector.
		/// </summary>
		[Category("PositionXY")]
		[Description("X Position")]
		[DefaultValue(0)]
		public double X 
		{
			get {return (get_Value(0));}
			set {set_Value(0, value);}
		}
		[Category("PositionXY")]
		[Description("Y Position")]
		[DefaultValue(0)]
		public double Y 
		{
			get {return (get_Value(1));}
			set {set_Value(1, value);}
		}

		/// <summary>
		/// Validity is read from the bool indexer and has no setter here.
		/// </summary>
		[Category("PositionXY")]
		[Description("X Position Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public bool XValid 
		{
			get {return (this[0]);}
		}
		[Category("PositionXY")]
		[Description("Y Position Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public bool YValid 
		{
			get {return (this[1]);}
		}
		#endregion

	}
}
