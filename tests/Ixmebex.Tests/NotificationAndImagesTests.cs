/*
 * Shows the topmost notification form and checks that its message box holds a timestamp line, a
 * blank line and then the message. It then walks every static Bitmap property of the AlarmImages
 * and HardwareImages classes and checks that each one loads at the size its name ends with.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Ixmebex.Helpers;
using Ixmebex.UIControls;
using Xunit;

namespace Ixmebex.Tests
{
    [Collection("Forms")]
    public class NotificationAndImagesTests
    {
        [Fact]
        public void NotificationShowsItsMessageAndImageResourcesGiveEachBitmap()
        {
            using (TopMostNotificationForm form = new TopMostNotificationForm("Transceiver lost"))
            {
                form.Show();
                Application.DoEvents();
                TextBox message = form.Controls.OfType<TextBox>().Single();
                Assert.True(form.Visible);
                Assert.True(form.TopMost);
                Assert.EndsWith("\n\nTransceiver lost", message.Text);
                // The text up to the first newline must parse as a date and time.
                Assert.True(DateTime.TryParse(message.Text.Substring(0, message.Text.IndexOf('\n')), out DateTime _));
            }

            // Every getter of AlarmImages and HardwareImages finds its bitmap, sized as its name says.
            foreach (string className in new[] { "Ixmebex.UIControls.AlarmImages", "Ixmebex.UIControls.HardwareImages" })
            {
                // Both classes are looked up by name in the assembly of ImageProvider, and their
                // bitmaps are read through non-public static properties.
                Type images = typeof(ImageProvider).Assembly.GetType(className);
                PropertyInfo[] bitmaps = images.GetProperties(BindingFlags.Static | BindingFlags.NonPublic).Where(p => p.PropertyType == typeof(Bitmap)).ToArray();
                Assert.Equal(className.EndsWith("AlarmImages") ? 12 : 11, bitmaps.Length);
                foreach (PropertyInfo property in bitmaps)
                {
                    Bitmap bitmap = (Bitmap)property.GetValue(null);
                    Assert.NotNull(bitmap);
                    // A name ending in, for example, 16x16 must give a 16 by 16 bitmap. Names
                    // without such a suffix are only checked for a non-null bitmap.
                    Match size = Regex.Match(property.Name, @"(\d+)x(\d+)$");
                    if (size.Success)
                    {
                        Assert.Equal(new Size(int.Parse(size.Groups[1].Value), int.Parse(size.Groups[2].Value)), bitmap.Size);
                    }
                }
            }
        }
    }
}
