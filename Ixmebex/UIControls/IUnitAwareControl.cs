/*
 * Contract for editing controls that track whether the user changed their value, recolour
 * themselves while it is changed, can undo the change, and report changes to subscribers.
 */
using System.Drawing;

namespace Ixmebex.UIControls
{
    /// <summary>
    /// In ValidatingComboBox, Reset reports a revert to the last good value, and NewValue reports
    /// an edit.
    /// </summary>
    public enum ChangeType {None, Reset, NewValue};
    public delegate void UnitAwareControlChangeDelegate(object sender, UnitAwareControlChangeEventArgs args);      // The event delegate
    public interface IUnitAwareControl
    {
        event UnitAwareControlChangeDelegate UnitAwareControlChangeEvent;

        bool HighlightOnUserModify { set; get;}
        Color HighlightForeColor { set; get; }
        Color HighlightBackColor { set; get; }
        bool UserModified {set; get;}
        void UndoModification();
        void FireUACChangeEvent(UnitAwareControlChangeEventArgs value);
    }

}
