/*
 * Names the kind of quantity an observation carries, each value paired with display text through
 * DescriptionAttribute. Numbers are set explicitly and run without gaps from 0 to 22.
 */
using System.ComponentModel;

namespace Ixmebex.UID
{
	/// <summary>
	/// Use this on an appropriate observation to identify the data it represents
	/// </summary>
	public enum EObservationSubType
	{
		/// <summary>
		/// Unknown is 0, so it is the value any unset field of this enum holds.
		/// </summary>
		[Description("Unknown")]			Unknown						= 0,
		[Description("Eastings")]			X							= 1,
		[Description("Northings")]			Y							= 2,
		[Description("Depth")]				Z							= 3,
		
		[Description("Pitch")]				Pitch						= 4,
		[Description("Roll")]				Roll						= 5,
		[Description("Heading")]			Heading						= 6,
		
		[Description("Latitude")]			Latitude					= 7,
		[Description("Longitude")]			Longitude					= 8,
		
		/// <summary>
		/// Depth shows the same description as Z, so the text alone cannot tell these two apart.
		/// </summary>
		[Description("Depth")]				Depth						= 9,
		[Description("Altitude")]			Altitude					= 10,
		
		[Description("HDOP")]				HDOP						= 11,
		
		[Description("Heading SD")]			HeadingSD					= 12,
		[Description("Horizontal SD")]		HorizontalPositionSD		= 13,
		[Description("Vertical SD")]		VerticalPositionSD			= 14,
		
		[Description("Wideband Noise dB")]	WidebandNoisedB				= 15,
		[Description("Wideband Level dB")]	WidebandLeveldB				= 16,
		[Description("Wideband Gain dB")]	WidebandGaindB				= 17,
		
		[Description("Heave")]				Heave						= 18,
		
		[Description("Surge")]				Surge						= 19,
		[Description("Sway")]				Sway						= 20,
		
		[Description("Position")]			Position					= 21,
		/// <summary>
		/// eEasting and X show nearly the same text but are separate values.
		/// </summary>
		[Description("Easting")]			eEasting					= 22,
	}
}
