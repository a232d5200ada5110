/*
 * Drives the Standard* controls on a shown form with keys, clicks and property sets to check the
 * edit cycle. A user key or click sets UserModified and a highlight back color. Escape restores
 * the last accepted value and black. Each step raises change events that are collected through
 * Helpers.SubscribeToUnitAwareControlChanges. The last part uses the Helpers that walk the whole
 * control tree to mark, detect and undo edits. The Forms collection keeps these tests from running
 * in parallel with the others in that collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Ixmebex.UIControls;
using Xunit;

namespace Ixmebex.Tests
{
    [Collection("Forms")]
    public class StandardControlsTests
    {
        /// <summary>
        /// This is the back color a control shows while it holds an unsaved user edit, as asserted
        /// after typing in the text box.
        /// </summary>
        private static readonly Color s_Highlight = Color.FromArgb(255, 255, 164, 0);

        /// <summary>
        /// OnClick is protected on Control, so reflection calls it to raise Click the way a user
        /// click would, without needing a mouse.
        /// </summary>
        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void EditsHighlightEscapeUndoesAndFormHelpersWalkTheControls()
        {
            using (Form form = new Form())
            {
                StandardTextBox text = new StandardTextBox { Name = "text" };
                StandardCheckBox check = new StandardCheckBox { Name = "check" };
                StandardRadioButton radio = new StandardRadioButton { Name = "radio" };
                StandardDateTimePicker picker = new StandardDateTimePicker { Name = "picker" };
                ValidatingComboBox combo = new ValidatingComboBox { Name = "combo" };
                StandardGroupBox group = new StandardGroupBox();
                combo.Items.AddRange(new object[] { "Alpha", "Bravo", "Charlie" });
                group.Controls.AddRange(new Control[] { check, radio, picker, combo });
                form.Controls.Add(text);
                form.Controls.Add(group);
                // Showing the form creates the controls' window handles before any input is
                // simulated.
                form.Show();

                List<string> changes = new List<string>();
                // The helper also reaches the children of the group box, so events from check,
                // radio, picker and combo arrive too, as the Contains checks at the end show.
                Ixmebex.UIControls.Helpers.SubscribeToUnitAwareControlChanges(form.Controls, (s, a) => changes.Add(((Control)s).Name + ":" + a.ChangeType));

                text.Text = "start";
                picker.Value = new DateTime(2020, 1, 2, 21, 4, 5);
                combo.Text = "Bravo";
                // The values set above are the ones that Escape and the undo helper later restore.
                // After clearing, no control counts as changed.
                Ixmebex.UIControls.Helpers.ClearUserModified(form.Controls);
                Assert.False(Ixmebex.UIControls.Helpers.HasAtLeastOneUnitAwareControlChanged(form.Controls));
                // The picker writes its text back on a navigation key: an afternoon hour keeps its value.
                FormTyping.Press(picker, Keys.Left);
                Assert.Equal(new DateTime(2020, 1, 2, 21, 4, 5), picker.Value);

                // Text box: a key marks the edit, Escape puts the text back.
                FormTyping.Press(text, Keys.A);
                // The key press alone changes no text. Assigning SelectedText inserts a character
                // so that there is an edit to undo.
                text.SelectedText = "x";
                Assert.True(text.UserModified);
                Assert.Equal(s_Highlight, text.BackColor);
                FormTyping.Press(text, Keys.Escape);
                Assert.Equal("start", text.Text);
                Assert.Equal(Color.Black, text.BackColor);

                // Check box and radio button: a click is a user edit, Escape restores.
                Click(check);
                Assert.True(check.Checked);
                Assert.True(check.UserModified);
                FormTyping.Press(check, Keys.Escape);
                Assert.False(check.Checked);
                Click(radio);
                Assert.True(radio.UserModified);
                FormTyping.Press(radio, Keys.Escape);
                // Escape unchecks the radio button again, which produces the Reset event checked
                // further down.
                Assert.False(radio.Checked);

                // Date picker: a key marks the edit, Escape restores the last good date.
                FormTyping.Press(picker, Keys.D5);
                // The new value is set directly after a key, so it counts as a user edit, and
                // Escape must bring the earlier value back.
                picker.Value = new DateTime(2021, 6, 7, 8, 9, 10);
                Assert.True(picker.UserModified);
                FormTyping.Press(picker, Keys.Escape);
                Assert.Equal(new DateTime(2020, 1, 2, 21, 4, 5), picker.Value);
                Assert.Equal(Color.Black, picker.BackColor);

                // Combo: text that is no item goes back to the last good item on Enter.
                FormTyping.Press(combo, Keys.Z);
                combo.Text = "Zulu";
                FormTyping.Press(combo, Keys.Enter);
                Assert.Equal("Bravo", combo.Text);
                Assert.False(combo.UserModified);
                // A quiet set after a key is no user edit.
                FormTyping.Press(combo, Keys.C);
                combo.FakeQuietUserTextEntry("Charlie");
                Assert.False(combo.UserModified);
                Assert.Equal(Color.Black, combo.BackColor);

                // text and check must report both NewValue and Reset, while radio, picker and
                // combo are only checked for Reset.
                Assert.Contains("text:NewValue", changes);
                Assert.Contains("text:Reset", changes);
                Assert.Contains("check:NewValue", changes);
                Assert.Contains("check:Reset", changes);
                Assert.Contains("radio:Reset", changes);
                Assert.Contains("picker:Reset", changes);
                Assert.Contains("combo:Reset", changes);

                // Form-wide: mark everything, find it, undo it.
                Ixmebex.UIControls.Helpers.Set_UserModified_ForChildren(form.Controls, true);
                Assert.True(combo.UserModified && picker.UserModified && text.UserModified);
                Assert.True(Ixmebex.UIControls.Helpers.HasAtLeastOneUnitAwareControlChanged(form.Controls));
                // Undo restores values as well as clearing the flags: the picker shows its earlier
                // value again.
                Ixmebex.UIControls.Helpers.UndoModification_ForChildren(form.Controls);
                Assert.False(Ixmebex.UIControls.Helpers.HasAtLeastOneUnitAwareControlChanged(form.Controls));
                Assert.Equal(new DateTime(2020, 1, 2, 21, 4, 5), picker.Value);
            }
        }
    }
}
