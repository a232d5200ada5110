/*
 * Checks the degrees-minutes-seconds field and the paired latitude/longitude control on a shown
 * form. A decimal value is split into degree, minute and second boxes plus a hemisphere letter,
 * and joined back without loss. After a resize the pair keeps both fields inside its bounds, and
 * keys typed into a hemisphere box flip the sign of the value.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ixmebex.UIControls;
using Xunit;

namespace Ixmebex.Tests
{
    /// <summary>
    /// Tests in the Forms collection run one after another, so no two of them drive WinForms
    /// controls at the same time.
    /// </summary>
    [Collection("Forms")]
    public class LatLongTests
    {
        [Fact]
        public void SplitJoinAndHemisphereKey()
        {
            using (Form form = new Form())
            {
                DegreesMinutesSeconds dms = new DegreesMinutesSeconds { Direction = LatLongDirection.Latitude };
                LatitudeLongitude latLong = new LatitudeLongitude();
                form.Controls.Add(dms);
                form.Controls.Add(latLong);
                form.Show();

                dms.DecimalDegrees = -12.5125;
                // Ordering by Left gives the boxes in degree, minute, second order. For -12.5125,
                // 0.5125 × 60 = 30.75 gives 30 minutes, and the remaining 0.75 × 60 gives 45
                // seconds.
                NumericBox[] parts = dms.Controls.OfType<NumericBox>().OrderBy(b => b.Left).ToArray();
                NSEW hemisphere = dms.Controls.OfType<NSEW>().Single();
                Assert.Equal(new[] { "12", "30", "45.0000" }, parts.Select(b => b.Text).ToArray());
                Assert.Equal("S", hemisphere.Text);
                Assert.Equal(-12.5125, dms.DecimalDegrees);
                // Float error in the minutes of 51.3 does not take a minute off.
                dms.DecimalDegrees = 51.3;
                Assert.Equal(new[] { "51", "18", "0.0000" }, parts.Select(b => b.Text).ToArray());
                // The value is restored so that the hemisphere keys below start from a southern
                // value.
                dms.DecimalDegrees = -12.5125;

                // A resize goes back to the laid-out size, so both fields stay whole.
                latLong.Size = new Size(100, 20);
                foreach (DegreesMinutesSeconds field in latLong.Controls.OfType<DegreesMinutesSeconds>())
                {
                    Assert.True(latLong.ClientRectangle.Contains(field.Bounds), field.Name);
                }

                latLong.DecimalLatitude = 51.5;
                latLong.DecimalLongitude = -0.1275;
                Assert.Equal(51.5, latLong.DecimalLatitude);
                Assert.Equal(-0.1275, latLong.DecimalLongitude);

                // Typing N, then S, in the hemisphere box turns the value's sign.
                FormTyping.Press(hemisphere, Keys.N);
                Assert.Equal("N", hemisphere.Text);
                Assert.Equal(12.5125, dms.DecimalDegrees);
                FormTyping.Press(hemisphere, Keys.S);
                Assert.Equal(-12.5125, dms.DecimalDegrees);

                // The longitude NSEW box sits inside one of the pair's DegreesMinutesSeconds
                // children, so the search goes one level down.
                NSEW longitudeBox = latLong.Controls.OfType<DegreesMinutesSeconds>().SelectMany(c => c.Controls.OfType<NSEW>()).Single(b => b.Direction == LatLongDirection.Longitude);
                FormTyping.Press(longitudeBox, Keys.E);
                Assert.Equal(0.1275, latLong.DecimalLongitude);
                FormTyping.Press(longitudeBox, Keys.W);
                Assert.Equal(-0.1275, latLong.DecimalLongitude);
            }
        }
    }
}
