/*
 * Builds one form holding each custom layout and display control, shows it, and checks each
 * control by what it lays out or paints. Paint renders a control to a bitmap, CountPixels and Near
 * measure colours in it with a tolerance, and ClickBar raises a click without a mouse. Animations
 * are driven by pumping the message loop through FormTyping.Pump until an event count or a
 * condition is reached. All the controls share the form, so each section works on state left by
 * the sections before it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ixmebex.UIControls;
using Xunit;

namespace Ixmebex.Tests
{
    [Collection("Forms")]
    public class LayoutControlsTests
    {
        /// <summary>
        /// Draws the control at its own size into a new bitmap, which the caller must dispose.
        /// </summary>
        private static Bitmap Paint(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        /// <summary>
        /// Counts the matching pixels in a rectangle given in bitmap coordinates. The area must lie
        /// inside the bitmap, because GetPixel throws for points outside it.
        /// </summary>
        private static int CountPixels(Bitmap bitmap, Rectangle area, Func<Color, bool> match)
        {
            int count = 0;
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (match(bitmap.GetPixel(x, y))) count++;
            return count;
        }

        /// <summary>
        /// Two colours count as near when their summed red, green and blue differences are under
        /// 60, which tolerates small shading differences.
        /// </summary>
        private static bool Near(Color a, Color b)
        {
            return Math.Abs(a.R - b.R) + Math.Abs(a.G - b.G) + Math.Abs(a.B - b.B) < 60;
        }

        private static void ClickBar(Control bar)
        {
            // OnClick is protected, so it is reached by reflection; calling it raises the Click
            // event directly, as a mouse click on the bar would.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void LayoutAndDisplayControlsWork()
        {
            using (Form form = new Form { ClientSize = new Size(900, 700) })
            {
                DistributePanel distribute = new DistributePanel { Bounds = new Rectangle(0, 0, 300, 100) };
                Button[] buttons = Enumerable.Range(0, 3).Select(i => new Button { Size = new Size(20, 20) }).ToArray();
                distribute.Controls.AddRange(buttons);

                ExpandCollapsePanelEx expandPanel = new ExpandCollapsePanelEx { Location = new Point(300, 0) };
                List<int> expandWidths = new List<int>();
                // The handlers record each reported width and apply the offset and width
                // themselves, so the panels move only as the events say.
                expandPanel.ExpandCollapsePanelEvent += (x, width) => { expandWidths.Add(width); expandPanel.Left += x; expandPanel.Width = width; };

                AnimatedPanelControl animated = new AnimatedPanelControl { Location = new Point(600, 0), AnimationFrames = 4, RefreshInterval = 10 };
                List<int> animatedWidths = new List<int>();
                animated.PanelAnimationFrame += (x, width) => { animatedWidths.Add(width); animated.Left += x; animated.Width = width; };

                RoundPanelControl round = new RoundPanelControl { Bounds = new Rectangle(0, 300, 80, 80), BorderWidth = 3, BorderColour = Color.Red };
                TableLayoutPanelWithBorder table = new TableLayoutPanelWithBorder { Bounds = new Rectangle(100, 300, 100, 60), ColumnCount = 2, RowCount = 2, BackColor = Color.White };
                ProgressIndicator progress = new ProgressIndicator { Bounds = new Rectangle(0, 400, 150, 25) };
                HemispherePlotCtrl hemisphere = new HemispherePlotCtrl { Bounds = new Rectangle(300, 300, 175, 173) };
                AnimatedImage animatedImage = new AnimatedImage { Bounds = new Rectangle(200, 400, 16, 16), Looping = false, TimerInterval = 10 };
                ImageList frames = new ImageList { ImageSize = new Size(16, 16) };
                foreach (Color colour in new[] { Color.Red, Color.Lime, Color.Blue })
                {
                    Bitmap frame = new Bitmap(16, 16);
                    using (Graphics g = Graphics.FromImage(frame)) g.Clear(colour);
                    frames.Images.Add(frame);
                }
                animatedImage.ImageList = frames;

                MenuStripClickThrough menu = new MenuStripClickThrough();
                ToolStripMenuItem file = new ToolStripMenuItem("File");
                file.DropDownItems.Add("Open");
                menu.Items.Add(file);
                ToolStripEx toolStrip = new ToolStripEx();
                ToolStripButton toolButton = new ToolStripButton("Run");
                int toolClicks = 0;
                toolButton.Click += (s, e) => toolClicks++;
                toolStrip.Items.Add(toolButton);

                form.Controls.AddRange(new Control[] { distribute, expandPanel, animated, round, table, progress, hemisphere, animatedImage, toolStrip, menu });
                form.MainMenuStrip = menu;
                form.Show();
                // One pass of the message loop lets layout and the first paint happen before
                // anything is measured.
                Application.DoEvents();

                // DistributePanel: equal slices, highest index first, each child centred.
                Assert.Equal(new[] { 240, 140, 40 }, buttons.Select(b => b.Left).ToArray());
                // With 300 pixels over three buttons, each slice is 100 wide, and a 20-pixel
                // button sits 40 in. Button 0 lands in the last slice at 200 + 40, and button 2 in
                // the first slice at 40. Vertically, (100 - 20) / 2 gives 40.
                Assert.All(buttons, b => Assert.Equal(40, b.Top));
                distribute.FlowDirection = FlowDirection.BottomUp;
                // Bottom-up, the 100-pixel height gives slices whose tops step by 33, with each
                // button 6 below its slice top.
                Assert.Equal(new[] { 6, 39, 72 }, buttons.Select(b => b.Top).ToArray());

                // ExpandCollapsePanelEx: its bar collapses and expands it in four frames.
                Control bar = expandPanel.Controls.OfType<ExpandCollapseBarEx>().Single();
                // Clicking the bar starts a collapse, reported by four ExpandCollapsePanelEvent
                // calls whose widths drop by 50 each.
                ClickBar(bar);
                FormTyping.Pump(() => expandWidths.Count == 4);
                Assert.Equal(new[] { 173, 123, 73, 23 }, expandWidths.ToArray());
                Assert.False(expandPanel.IsExpanded());
                // The test waits until the bar is enabled again, which it treats as the end of the
                // animation, before expanding.
                FormTyping.Pump(() => bar.Enabled);
                expandPanel.ExpandPanel();
                FormTyping.Pump(() => expandWidths.Count == 8);
                Assert.Equal(224, expandPanel.Width);
                Assert.True(expandPanel.IsExpanded());

                // AnimatedPanelControl: narrower on every collapse frame, back to full on expand.
                int fullWidth = animated.Width, barWidth = animated.Controls[0].Width, step = (fullWidth - barWidth) / 4;
                animated.CollapsePanel();
                FormTyping.Pump(() => animatedWidths.Count == 4);
                Assert.Equal(new[] { fullWidth - step, fullWidth - 2 * step, fullWidth - 3 * step, barWidth }, animatedWidths.ToArray());
                // Controls[0] is taken as the panel's bar; it is clicked only once it is enabled,
                // to expand the panel again.
                FormTyping.Pump(() => animated.Controls[0].Enabled);
                ClickBar(animated.Controls[0]);
                FormTyping.Pump(() => animatedWidths.Count == 8);
                Assert.Equal(fullWidth, animated.Width);
                Assert.True(animated.IsExpanded());

                // RoundPanelControl and TableLayoutPanelWithBorder paint their panel and lines.
                using (Bitmap bitmap = Paint(round))
                {
                    // (40, 40) is the centre of the 80 × 80 panel, and (40, 2) lies in its 3-pixel
                    // top border.
                    Assert.True(Near(bitmap.GetPixel(40, 40), round.PanelColour));
                    Assert.True(Near(bitmap.GetPixel(40, 2), Color.Red));
                }
                using (Bitmap bitmap = Paint(table))
                {
                    // More than 100 dim grey pixels over the 100 × 60 table are taken as its cell
                    // lines being drawn.
                    Assert.True(CountPixels(bitmap, new Rectangle(0, 0, 100, 60), c => Near(c, Color.DimGray)) > 100);
                }

                // ProgressIndicator: a bar for a percent; LOW and OVERIDDEN as red text.
                progress.Percent = 50;
                using (Bitmap bitmap = Paint(progress))
                {
                    // At 50 percent, blue fills the left part of the 150-wide bar's inside, from x
                    // 3 to 75, and none of it reaches the right part from x 76 onwards.
                    Assert.True(CountPixels(bitmap, new Rectangle(3, 3, 72, 19), c => Near(c, Color.SteelBlue)) > 300);
                    Assert.Equal(0, CountPixels(bitmap, new Rectangle(76, 3, 71, 19), c => Near(c, Color.SteelBlue)));
                }
                progress.Percent = 100;
                using (Bitmap bitmap = Paint(progress))
                {
                    Assert.True(CountPixels(bitmap, new Rectangle(145, 3, 2, 19), c => Near(c, Color.SteelBlue)) > 0);
                }
                progress.Critical = true;
                int lowRed;
                using (Bitmap bitmap = Paint(progress))
                {
                    // Strongly red pixels, with red above 150 and green below 80, stand for the
                    // red text. This count is the baseline for the next paint.
                    lowRed = CountPixels(bitmap, new Rectangle(0, 0, 150, 25), c => c.R > 150 && c.G < 80);
                }
                progress.Overriden = true;
                using (Bitmap bitmap = Paint(progress))
                {
                    Assert.True(CountPixels(bitmap, new Rectangle(0, 0, 150, 25), c => c.R > 150 && c.G < 80) > lowRed);
                }
                Assert.True(lowRed > 20);

                // AnimatedImage steps to its last frame and stops there.
                int paints = 0;
                animatedImage.Paint += (s, e) => paints++;
                // Pumping until three paints have happened gives the 10 ms timer time to step
                // through the red, lime and blue frames.
                animatedImage.Start();
                FormTyping.Pump(() => paints >= 3, 3000);
                using (Bitmap bitmap = Paint(animatedImage))
                {
                    // Pixel (8, 8) is the centre of the 16 × 16 image, which shows the last, blue
                    // frame.
                    Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(8, 8).ToArgb());
                }
                // Started again, it plays from its first frame.
                animatedImage.TimerInterval = 200;
                animatedImage.Start();
                // The slower 200 ms interval keeps the lime second frame on screen long enough for
                // this polling check to see it.
                Func<bool> showsLime = () => { using (Bitmap bitmap = Paint(animatedImage)) return bitmap.GetPixel(8, 8).ToArgb() == Color.Lime.ToArgb(); };
                FormTyping.Pump(showsLime, 1000);
                Assert.True(showsLime());
                animatedImage.Stop();
                Assert.False(animatedImage.Running);

                // HemispherePlotCtrl: a sample right of centre (L = 0.5) and the mean above it (M = 0.5).
                hemisphere.PutSample(0, 0.5, 0, true);
                // The final true passed to PutSample and PutMeanSample marks both points as
                // accepted, so they are drawn in the accepted colours checked below.
                hemisphere.PutMeanSample(0, 0.5, true);
                using (Bitmap bitmap = Paint(hemisphere))
                {
                    Assert.True(Near(bitmap.GetPixel(112, 90), hemisphere.SampleAcceptedColour));
                    Assert.True(CountPixels(bitmap, new Rectangle(93, 60, 4, 4), c => Near(c, hemisphere.AcceptedMeanColor)) > 0);
                }
                hemisphere.EraseSamples();
                using (Bitmap bitmap = Paint(hemisphere))
                {
                    Assert.False(Near(bitmap.GetPixel(112, 90), hemisphere.SampleAcceptedColour));
                }

                // MenuStripClickThrough hosts a menu whose items open and click; ToolStripEx passes
                // clicks on.
                int openClicks = 0;
                file.DropDownItems[0].Click += (s, e) => openClicks++;
                // ShowDropDown opens the File menu so that its Open item can be clicked;
                // PerformClick then raises the item's Click handler once.
                file.ShowDropDown();
                Assert.True(file.DropDown.Visible);
                file.DropDownItems[0].PerformClick();
                Assert.Equal(1, openClicks);
                toolButton.PerformClick();
                Assert.Equal(1, toolClicks);
            }
        }
    }
}
