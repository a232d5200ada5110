/*
 * Round-trips each ValidDoubleVector type through XML and through BinaryFormatter, then compares
 * every component's value and indexer result. XmlRoundTrip saves into a fresh parent and checks
 * that the saved element is named by the type's full name. It then rebuilds the value with the
 * type's XmlElement constructor. SerializationRoundTrip writes to memory and reads the value back.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using Ixmebex.Generic.DataTypes.Primitives;
using Xunit;

namespace Ixmebex.Tests
{
    public class PrimitivesTests
    {
        private static T XmlRoundTrip<T>(T value, Func<XmlElement, T> load) where T : ValidDoubleVector
        {
            var doc = new XmlDocument();
            XmlElement parent = doc.CreateElement("Parent");
            doc.AppendChild(parent);
            value.SaveToXML(ref doc, ref parent);
            var saved = (XmlElement)parent.FirstChild;
            Assert.Equal(typeof(T).ToString(), saved.Name);
            return load(saved);
        }

        private static T SerializationRoundTrip<T>(T value)
        {
            var bf = new BinaryFormatter();
            using (var ms = new MemoryStream())
            {
                bf.Serialize(ms, value);
                // Deserialize reads from the current position, so the stream has to be rewound
                // after writing or it would start at the end.
                ms.Position = 0;
                return (T)bf.Deserialize(ms);
            }
        }

        /// <summary>
        /// Checks the runtime type, then the first n components through both get_Value(i) and the
        /// indexer. n is the component count: 2 for PositionXY and 3 for the other types.
        /// </summary>
        private static void AssertSame(ValidDoubleVector expected, ValidDoubleVector actual, int n)
        {
            Assert.Equal(expected.GetType(), actual.GetType());
            for (int i = 0; i < n; i++)
            {
                Assert.Equal(expected.get_Value(i), actual.get_Value(i));
                Assert.Equal(expected[i], actual[i]);
            }
        }

        [Fact]
        public void ValueTypesKeepValuesAndValidityThroughXmlAndSerialization()
        {
            var xy = new PositionXY(1.5, -2.25);
            var xyz = new PositionXYZ(1, 2, 3);
            var vel = new VelocityXYZ(new double[] { 0.1, 0.2, 0.3 });
            var disp = new DisplacementXYZ(4, 5, 6);
            var acc = new AccelerationXYZ(new XYZ(7, 8, 9));
            var ll = new LatLong(51.5, -1.25, 30);
            var prh = new PitchRollHeading(1, 2, 359.5);
            // One component of xyz and of ll is marked invalid, so the round trips must carry a
            // false flag and not only the numbers.
            xyz.YValid = false;
            ll.ValidArray[2] = false;

            // LatLong takes latitude first in its constructor, and ValidArray[2] is the flag that
            // AltitudeValid reports.
            Assert.Equal(-1.25, ll.Longitude);
            Assert.Equal(51.5, ll.Latitude);
            Assert.False(ll.AltitudeValid);
            Assert.Equal(8, acc.Y);
            // Default constructors leave components marked invalid.
            Assert.False(new PositionXYZ().XValid);
            Assert.False(new PitchRollHeading().HeadingValid);

            AssertSame(xy, XmlRoundTrip(xy, e => new PositionXY(e)), 2);
            AssertSame(xyz, XmlRoundTrip(xyz, e => new PositionXYZ(e)), 3);
            AssertSame(vel, XmlRoundTrip(vel, e => new VelocityXYZ(e)), 3);
            AssertSame(disp, XmlRoundTrip(disp, e => new DisplacementXYZ(e)), 3);
            AssertSame(acc, XmlRoundTrip(acc, e => new AccelerationXYZ(e)), 3);
            AssertSame(ll, XmlRoundTrip(ll, e => new LatLong(e)), 3);
            AssertSame(prh, XmlRoundTrip(prh, e => new PitchRollHeading(e)), 3);

            foreach (ValidDoubleVector v in new ValidDoubleVector[] { xy, xyz, vel, disp, acc, ll, prh })
            {
                AssertSame(v, SerializationRoundTrip(v), v is PositionXY ? 2 : 3);
            }
        }
    }
}
