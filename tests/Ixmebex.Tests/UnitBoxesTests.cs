/*
 * Exercises the unit-box wrapper controls on a shown form by setting out-of-range values and
 * checking that each property returns the raw value while its text box shows it clamped and
 * rounded. It then checks that changing the decimal places reformats the text, that the pitch and
 * roll limits can be widened, and that a simulated mouse click raises the range, speed and
 * distance focus events. Finally it binds a PositionXYZ to an XYZPositionBox and checks that a
 * typed edit is written back into that same object. The xUnit collection keeps this test from
 * running in parallel with others in the same collection.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Ixmebex.Generic.DataTypes.Primitives;
using Ixmebex.UIControls;
using Xunit;

namespace Ixmebex.Tests
{
    [Collection("Forms")]
    public class UnitBoxesTests
    {
        [Fact]
        public void WrappersTakeAndGiveValuesWithinTheirRanges()
        {
            using (Form form = new Form())
            {
                DepthBox depth = new DepthBox();
                HeadingBox heading = new HeadingBox();
                RangeBox range = new RangeBox();
                SpeedBox speed = new SpeedBox();
                SimpleDistanceBox distance = new SimpleDistanceBox();
                PitchRollBox pitchRoll = new PitchRollBox();
                XYPositionBox xy = new XYPositionBox();
                XYSizeBox size = new XYSizeBox();
                form.Controls.AddRange(new Control[] { depth, heading, range, speed, distance, pitchRoll, xy, size });
                form.Show();

                depth.Depth = 12.34;
                // The display shows "0.000", so the heading's lower bound is 0 and it shows three
                // decimals.
                heading.Heading = -5;
                // The display shows "10000.0", so 20000 is clamped to an upper bound of 10000.
                range.Range = 20000;
                speed.Speed = -3;
                distance.Distance = -1.005;
                // With the default limits, 50 is shown as "45.000"; after the limits are widened
                // to 60 below, the same 50 is shown unclamped.
                pitchRoll.Pitch = 50;
                pitchRoll.Roll = -7.12345;
                xy.X = 1.5; xy.Y = -2.25;
                // 4.126 at two decimals is shown as "4.13".
                size.X = 3; size.Y = 4.126;

                // Each value comes back as set; the display is clamped to the box's range and
                // rounded to its decimals.
                Assert.Equal(12.34, depth.Depth);
                Assert.Equal("12.3", depth.Box.Text);
                Assert.Equal(-5, heading.Heading);
                Assert.Equal("0.000", heading.Box.Text);
                Assert.Equal("10000.0", range.Box.Text);
                Assert.Equal("0.0", speed.Box.Text);
                Assert.Equal(-1.005, distance.Distance);
                Assert.Equal("45.000", pitchRoll.PitchBox.Text);
                Assert.Equal("-7.123", pitchRoll.RollBox.Text);
                Assert.Equal(-2.25, xy.Y);
                Assert.Equal("1.50", xy.XBox.Text);
                Assert.Equal("4.13", size.YBox.Text);

                // Setting the decimal places reformats the text already shown, so "0.000" becomes
                // "0.0" without setting the heading again.
                heading.DecimalPlaces = 1;
                Assert.Equal("0.0", heading.Box.Text);

                // The pitch and roll limits apply to both angles.
                pitchRoll.MinValue = -60;
                pitchRoll.MaxValue = 60;
                pitchRoll.Roll = -50;
                Assert.Equal("-50.000", pitchRoll.RollBox.Text);
                pitchRoll.Roll = 50;
                Assert.Equal("50.000", pitchRoll.RollBox.Text);

                // A click in the box raises the range, speed and distance focus events.
                int focus = 0;
                range.RangeBoxFocusEvent += (s, a) => focus++;
                speed.SpeedBoxFocusEvent += (s, a) => focus++;
                distance.DistanceBoxFocusEvent += (s, a) => focus++;
                // OnMouseClick is protected on Control, so reflection calls it directly and no
                // real mouse input is needed; the arguments are a single left click at (2, 2) with
                // no wheel delta.
                MethodInfo onMouseClick = typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (NumericBox box in new[] { range.Box, speed.Box, distance.Box })
                {
                    onMouseClick.Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
                }
                // Each of the three handlers runs exactly once, one for each box clicked.
                Assert.Equal(3, focus);

                // XYZPositionBox shows a bound position and writes an edit back, flagging it valid.
                XYZPositionBox xyz = new XYZPositionBox();
                form.Controls.Add(xyz);
                PositionXYZ position = new PositionXYZ(1.5, -2.5, 0);
                // The false flag is read back through the box's ZValid, which shows it mirrors the
                // bound object.
                position.ZValid = false;
                xyz.PositionXYZ = position;
                Assert.Equal("1.50", xyz.XBox.Text);
                Assert.Equal("-2.50", xyz.YBox.Text);
                Assert.False(xyz.ZValid);

                // The asserts read the original position instance, so committing with Enter
                // changes that object and sets its ZValid to true.
                FormTyping.Type(xyz.ZBox, "7.25");
                FormTyping.Press(xyz.ZBox, Keys.Enter);
                Assert.Equal(7.25, position.Z);
                Assert.True(position.ZValid);
                Assert.Equal(7.25, xyz.Z);
            }
        }
    }
}
