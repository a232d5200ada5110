/*
 * Enums naming which coordinate a latitude/longitude value is, and its sign.
 */
namespace Ixmebex.UIControls
{
    public enum LatLongDirection { Latitude, Longitude }; 
    public enum LatLongSign { Positive, Negative };

 
}
