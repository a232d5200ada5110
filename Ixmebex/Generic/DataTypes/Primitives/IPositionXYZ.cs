namespace Ixmebex.Generic.DataTypes.Primitives
{
	/// <summary>
	/// A 3D position in metres with a validity flag per axis (PositionXYZ; edited by XYZPositionBox)
	/// </summary>
	public interface IPositionXYZ
	{
		double X { get; set; }
		double Y { get; set; }
		double Z { get; set; }
		bool XValid { get; set; }
		bool YValid { get; set; }
		bool ZValid { get; set; }
	}

	/// <summary>
	/// An attitude with a validity flag per angle (PitchRollHeading)
	/// </summary>
	public interface IPitchRollHeading
	{
		double Pitch { get; set; }
		double Roll { get; set; }
		double Heading { get; set; }
		bool PitchValid { get; }
		bool RollValid { get; }
		bool HeadingValid { get; }
	}
}
