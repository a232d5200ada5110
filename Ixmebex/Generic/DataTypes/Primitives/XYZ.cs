using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Ixmebex.Generic.DataTypes.Primitives
{
	/// <summary>
	/// A plain X Y Z triple the typed vectors (e.g. AccelerationXYZ) can be built from
	/// </summary>
	[Serializable()]
	[DefaultMember("Item")]
	public class XYZ : ValidDoubleVector
	{
		public XYZ(double dX, double dY, double dZ) : base(new double[] {dX, dY, dZ})
		{
		}
		public XYZ(SerializationInfo info, StreamingContext context) : base(info,context)
		{
		}
		public double X
		{
			get {return (get_Value(0));}
			set {set_Value(0, value);}
		}
		public double Y
		{
			get {return (get_Value(1));}
			set {set_Value(1, value);}
		}
		public double Z
		{
			get {return (get_Value(2));}
			set {set_Value(2, value);}
		}
	}
}
