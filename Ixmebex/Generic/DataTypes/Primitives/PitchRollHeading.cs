/*
 * Holds the attitude of a navigated unit as a three-slot ValidDoubleVector, with pitch in slot 0,
 * roll in slot 1 and heading in slot 2, each with a validity flag, and exposes them through
 * IPitchRollHeading. The interface-based constructor copies any implementation, including another
 * instance of this class, together with its flags; the other constructors either delegate to the
 * base or fill the three slots. SaveToXML writes Pitch, Roll and Heading children under an element
 * named after the runtime type, and loading is left to the base. The properties are virtual, and
 * the copy constructor reads its source only through those interface members.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Ixmebex.Generic.DataTypes.Primitives
{
	/// <summary>
	/// Attitude of the Subsea Unit being navigated
	/// </summary>
	[Serializable()]
	[DefaultMember("Item")]
	public class PitchRollHeading : ValidDoubleVector, IPitchRollHeading
	{
		#region Construction and Destruction
		public PitchRollHeading(XmlElement e) : base(e)
		{
		}
		/// <summary>
		/// Copy constructor
		/// </summary>
		public PitchRollHeading(IPitchRollHeading val) : base(3)
		{
			// The values are copied before the flags, so the flags written afterwards decide the
			// final validity, whatever set_Value does to it.
			set_Value(0, val.Pitch);
			set_Value(1, val.Roll);
			set_Value(2, val.Heading);

			// ValidArray is written directly because PitchValid, RollValid and HeadingValid have
			// no setter in this class.
			this.ValidArray[0] = val.PitchValid;			
			this.ValidArray[1] = val.RollValid;			
			this.ValidArray[2] = val.HeadingValid;			
		}
		/// <summary>
		/// Normal Constructor
		/// </summary>
		public PitchRollHeading(double[] vals) : base(vals)
		{
			// The array is read as {pitch, roll, heading} in slot order; any length other than 3
			// throws after the base has already consumed the array.
			if(vals.Length != 3)
			{
				throw new IndexOutOfRangeException("Error constructing PitchRollHeading() with an array length != 3");
			}
		}

		/// <summary>
		/// Normal Constructor
		/// </summary>
		public PitchRollHeading(double dPitch, double dRoll, double dHeading) : base(3)
		{
			// No MakeAllInValid call here, unlike the parameterless constructor.
			set_Value(0, dPitch);
			set_Value(1, dRoll);
			set_Value(2, dHeading);
		}
		/// <summary>
		/// Standard Serialisation Constructor
		/// </summary>
		public PitchRollHeading(SerializationInfo info, StreamingContext context) : base(info,context)
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public PitchRollHeading() : base(3)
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
			// The element is named from GetType(), so a subclass is written under its own full
			// type name.
			oNode = doc.CreateElement(this.GetType().ToString());
			e.AppendChild(oNode);

			// Children follow slot order 0, 1, 2, so each element name must stay paired with the
			// index passed to SaveToVectorItemXML.
			oValueNode = doc.CreateElement("Pitch");
			oNode.AppendChild(oValueNode);
			SaveToVectorItemXML(0,ref doc, ref oValueNode);

			oValueNode = doc.CreateElement("Roll");
			oNode.AppendChild(oValueNode);
			SaveToVectorItemXML(1,ref doc, ref oValueNode);

			oValueNode = doc.CreateElement("Heading");
			oNode.AppendChild(oValueNode);
			SaveToVectorItemXML(2,ref doc, ref oValueNode);
		}
		#endregion 
		#region Properties
		/// <summary>
		/// These properties are virtual so a subclass can redirect a component; because the copy
		/// constructor reads through the interface, an override in the source changes what gets
		/// copied.
		/// </summary>
		[Category("PitchRollHeading")]
		[Description("Pitch")]
		[DefaultValue(0)]
		public virtual double Pitch 
		{
			get {return (get_Value(0));}
			set {set_Value(0, value);}
		}
		[Category("PitchRollHeading")]
		[Description("Roll")]
		[DefaultValue(0)]
		public virtual double Roll 
		{
			get {return (get_Value(1));}
			set {set_Value(1, value);}
		}
		[Category("PitchRollHeading")]
		[Description("Heading")]
		[DefaultValue(0)]
		public virtual double Heading 
		{
			get {return (get_Value(2));}
			set {set_Value(2, value);}
		}

		/// <summary>
		/// Validity is read from the bool indexer for the same slot and cannot be set through these
		/// properties.
		/// </summary>
		[Category("PitchRollHeading")]
		[Description("Pitch Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public virtual bool PitchValid 
		{
			get {return (this[0]);}
		}
		[Category("PitchRollHeading")]
		[Description("Roll Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public virtual bool RollValid 
		{
			get {return (this[1]);}
		}
		[Category("PitchRollHeading")]
		[Description("Heading Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public virtual bool HeadingValid 
		{
			get {return (this[2]);}
		}

		#endregion

	}
}
