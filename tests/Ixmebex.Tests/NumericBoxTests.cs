/*
 * FormTyping feeds keys to a control through PreProcessMessage and then, by reflection, straight
 * into its protected WndProc. This lets a test type and press keys without real input, and Pump
 * runs the message loop until a condition holds. NumericBoxTests uses it to check that a
 * NumericBox filters typed characters, formats, clamps and rounds its display, and commits on
 * Enter. It also checks that the box resets on unparsable text and reverts on Escape.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Ixmebex.UIControls;
using Xunit;

namespace Ixmebex.Tests
{
    /// <summary>
    /// Drives controls the way the message loop does: a key goes through PreProcessMessage, then
    /// WM_KEYDOWN / WM_CHAR reach the control's WndProc.
    /// </summary>
    internal static class FormTyping
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_CHAR = 0x102;
        private static readonly MethodInfo s_WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);

        public static void Type(Control control, string text)
        {
            foreach (char c in text)
            {
                Keys key = KeyFor(c);
                Message down = Message.Create(control.Handle, WM_KEYDOWN, (IntPtr)(int)key, IntPtr.Zero);
                // A key that PreProcessMessage handles gets no WM_KEYDOWN or WM_CHAR, as in the
                // real message loop.
                if (control.PreProcessMessage(ref down))
                {
                    continue;
                }
                Send(control, WM_KEYDOWN, (int)key);
                // WM_CHAR carries the character itself, so '-' arrives as '-' even though its key
                // is OemMinus.
                Send(control, WM_CHAR, c);
            }
        }

        public static void Press(Control control, Keys key)
        {
            Message down = Message.Create(control.Handle, WM_KEYDOWN, (IntPtr)(int)key, IntPtr.Zero);
            if (!control.PreProcessMessage(ref down))
            {
                Send(control, WM_KEYDOWN, (int)key);
                // Only Enter and Escape get a WM_CHAR, because their Keys values 13 and 27 equal
                // the carriage return and escape character codes.
                if (key == Keys.Enter || key == Keys.Escape)
                {
                    Send(control, WM_CHAR, (int)key);
                }
            }
        }

        public static void Pump(Func<bool> done, int timeoutMs = 5000)
        {
            // DoEvents always runs at least once. On timeout the method returns quietly, and the
            // caller's following assert reports the failure.
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            do
            {
                Application.DoEvents();
            }
            while (!done() && DateTime.UtcNow < end);
        }

        private static void Send(Control control, int msg, int wParam)
        {
            Message m = Message.Create(control.Handle, msg, (IntPtr)wParam, IntPtr.Zero);
            s_WndProc.Invoke(control, new object[] { m });
        }

        private static Keys KeyFor(char c)
        {
            if (char.IsDigit(c)) return Keys.D0 + (c - '0');
            // Keys.A to Keys.Z share the codes of uppercase A to Z, so an uppercase letter casts
            // straight to its key.
            if (char.IsLetter(c)) return (Keys)char.ToUpperInvariant(c);
            if (c == '-') return Keys.OemMinus;
            if (c == '.') return Keys.OemPeriod;
            if (c == ',') return Keys.Oemcomma;
            return Keys.Space;
        }
    }

    [Collection("Forms")]
    public class NumericBoxTests
    {
        [Fact]
        public void TypingEnterEscapeAndValidity()
        {
            using (Form form = new Form())
            {
                NumericBox box = new NumericBox { Name = "box", DecimalPlaces = 2, AllowNegative = false, MinValue = 0, MaxValue = 100 };
                form.Controls.Add(box);
                form.Show();
                List<UnitAwareControlChangeEventArgs> changes = new List<UnitAwareControlChangeEventArgs>();
                box.UnitAwareControlChangeEvent += (s, a) => changes.Add(a);

                box.Value = 5;
                Assert.Equal("5.00", box.Text);
                Assert.False(box.UserModified);

                // Letters and, without AllowNegative, the minus sign are refused; digits and the
                // separator are kept.
                box.SelectAll();
                FormTyping.Type(box, "x-12.5");
                Assert.Equal("12.5", box.Text);
                Assert.True(box.UserModified);
                // Typing raises UnitAwareControlChangeEvent, with NewValue as the latest change.
                Assert.Equal(ChangeType.NewValue, changes[changes.Count - 1].ChangeType);

                int validated = 0;
                box.Validated += (s, a) => validated++;
                FormTyping.Press(box, Keys.Enter);
                // Enter commits the text as the value, reformats it to two places and raises
                // Validated once.
                Assert.Equal(12.5, box.Value);
                Assert.Equal("12.50", box.Text);
                Assert.Equal(1, validated);

                // The display is clamped to MaxValue and rounded to DecimalPlaces.
                box.Value = 123.456;
                Assert.Equal("100.00", box.Text);
                box.Value = 7.126;
                // 7.126 rounds up to 7.13 on screen, while Value keeps 7.126, as the later reset
                // shows.
                Assert.Equal("7.13", box.Text);

                // Text that does not parse (a lone sign) goes back to the last good value.
                box.AllowNegative = true;
                box.SelectAll();
                FormTyping.Type(box, "-");
                FormTyping.Press(box, Keys.Enter);
                Assert.Equal(7.126, box.Value);
                Assert.Equal("7.13", box.Text);
                Assert.Equal(ChangeType.Reset, changes[changes.Count - 1].ChangeType);

                // Escape undoes an edit.
                box.SelectAll();
                FormTyping.Type(box, "9");
                FormTyping.Press(box, Keys.Escape);
                Assert.Equal("7.13", box.Text);
                Assert.False(box.UserModified);

                box.Valid = false;
                Assert.Equal("", box.Text);
                Assert.False(box.Valid);

                // Without decimal places the separator is refused; AllowNegative lets the sign in.
                NumericBox whole = new NumericBox { DecimalPlaces = 0, AllowNegative = true };
                form.Controls.Add(whole);
                FormTyping.Type(whole, "-4.2");
                // The period is refused, so typing -4.2 gives -42.
                Assert.Equal("-42", whole.Text);
            }
        }
    }
}
