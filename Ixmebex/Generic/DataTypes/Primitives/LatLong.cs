/*
 * Holds a geographic point as a three-slot ValidDoubleVector, with longitude in slot 0, latitude
 * in slot 1 and altitude in slot 2, each with a validity flag from the base. The constructors
 * either delegate to the base or size the vector to 3 and then fill it or invalidate it. SaveToXML
 * writes an element named after the runtime type, with Long, Lat and Alt children in slot order;
 * loading is left to the base.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Ixmebex.Generic.DataTypes.Primitives
{
	/// <summary>
	/// Contains a Latitude and a Longitude
	/// </summary>
	[Serializable()]
	[DefaultMember("Item")]
	public class LatLong : ValidDoubleVector
	{
		#region Construction and Destruction
		/// <summary>
		/// Builds from an XML element entirely through the base constructor.
		/// </summary>
		public LatLong(XmlElement e) : base(e)
		{
		}
		/// <summary>
		/// Normal copy constructor
		/// </summary>
		public LatLong(LatLong val) : base(val)
		{
		}
		/// <summary>
		/// Normal Constructor
		/// </summary>
		public LatLong(double[] vals) : base(vals)
		{
			// The array is read in slot order, so it must be {longitude, latitude, altitude}
			// rather than latitude first; any other length throws after the base has already taken
			// the array.
			if(vals.Length != 3)
			{
				throw new IndexOutOfRangeException("Error constructing LatLong() with an array length != 3");
			}
		}

		/// <summary>
		/// Normal Constructor
		/// </summary>
		public LatLong(double dLat, double dLong, double dAlt) : base(3)
		{
			// The parameters arrive latitude first but are stored longitude first, so LatLong(10,
			// 20, 5) gives Longitude 20, Latitude 10 and Altitude 5, matching the property and XML
			// slot layout.
			set_Value(0, dLong);
			set_Value(1, dLat);
			set_Value(2, dAlt);
		}
		/// <summary>
		/// Standard Serialisation Constructor
		/// </summary>
		public LatLong(SerializationInfo info, StreamingContext context) : base(info,context)
		{
		}
		/// <summary>
		/// Default Constructor
		/// </summary>
		public LatLong() : base(3)
		{
			// Only the parameterless constructor calls MakeAllInValid; the three-value constructor
			// leaves that step out.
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

			// The Long, Lat, Alt order mirrors slots 0, 1 and 2 and differs from the constructor's
			// argument order, so keep each index passed to SaveToVectorItemXML tied to its element
			// name, not to the parameter order.
			oValueNode = doc.CreateElement("Long");
			oNode.AppendChild(oValueNode);
			SaveToVectorItemXML(0,ref doc, ref oValueNode);

			oValueNode = doc.CreateElement("Lat");
			oNode.AppendChild(oValueNode);
			SaveToVectorItemXML(1,ref doc, ref oValueNode);

			oValueNode = doc.CreateElement("Alt");
			oNode.AppendChild(oValueNode);
			SaveToVectorItemXML(2,ref doc, ref oValueNode);
		}
		#endregion 
		#region Properties
		/// <summary>
		/// Slot 0 holds longitude even though the three-value constructor takes latitude first.
		/// </summary>
		[Category("LatLong")]
		[Description("Longitude")]
		[DefaultValue(0)]
		public double Longitude 
		{
			get 
			{
				return (get_Value(0));
			}
			set 
			{
				set_Value(0, value);
			}
		}
		[Category("LatLong")]
		[Description("Latitude")]
		[DefaultValue(0)]
		public double Latitude 
		{
			get 
			{
				return (get_Value(1));
			}
			set
			{
				set_Value(1, value);
			}
		}
		[Category("LatLong")]
		[Description("Altitude")]
		[DefaultValue(0)]
		public double Altitude 
		{
			get {return (get_Value(2));}
			set {set_Value(2, value);}
		}

		/// <summary>
		/// Each validity flag comes from the bool indexer for the same slot as its value, and none
		/// of them can be set here.
		/// </summary>
		[Category("LatLong")]
		[Description("Longitude Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public bool LongitudeValid 
		{
			get {return (this[0]);}
		}
		[Category("LatLong")]
		[Description("Latitude Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public bool LatitudeValid 
		{
			get {return (this[1]);}
		}
		[Category("LatLong")]
		[Description("Altitude Valid")]
		[DefaultValue(0)]
		[ReadOnly(true)]
		public bool AltitudeValid 
		{
			get {return (this[2]);}
		}

		#endregion

	}
}
