/*
 * Names the overall kind of an observation, each value carrying display text through
 * DescriptionAttribute; numbers run from 0 to 14 without gaps.
 */
using System.ComponentModel;

namespace Ixmebex.UID
{
	/// <summary>
	/// Use this to identify an observation with a known type
	/// </summary>
	public enum EObservationType
	{
		/// <summary>
		/// Unknown is 0, the value an unset field of this enum holds.
		/// </summary>
		[Description("Unknown")]			Unknown						= 0,
		[Description("Raw  Grid Position")]	RawGridPosition				= 1,
		[Description("Filtered Grid Position")]FilteredGridPosition		= 2,
		[Description("Heading")]			Heading						= 3,
        [Description("Attitude")]			PitchRoll					= 4,
        [Description("Attitude/Heading")]	PitchRollHeading			= 5,
        [Description("Lat/Long")]			LatLong						= 6,
        /// <summary>
        /// GPSLatLong shows the same text as LatLong, so the description alone does not identify
        /// the value.
        /// </summary>
        [Description("Lat/Long")]			GPSLatLong					= 7,
        [Description("Noise Measurement")]	NoiseMeasurment				= 8,
        [Description("Heave")]				Heave						= 9,
        [Description("Displacement")]		SurgeSway					= 10, 	 	
        [Description("Reference Frame")]	ReferenceFrame				= 11,
        [Description("Position")]			Position					= 12,
        [Description("Velocity")]			Velocity					= 13,
        [Description("Position (E)")]		ePosition					= 14,
	}
}
