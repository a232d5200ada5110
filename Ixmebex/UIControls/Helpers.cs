using System.Windows.Forms;
using System.ComponentModel;


using Ixmebex.UIControls;


namespace Ixmebex.UIControls
{
    /// <summary>
    /// Gives the property grid a fixed dropdown for decimal places.
    /// </summary>
    internal class DecimalPlacesProvider : UInt32Converter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive, so the designer accepts only the listed values and rejects free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Allowed decimal places run from 0 to 12.
            uint[] items = new uint[] { 
                0,  1,  2,  3,  
                4,  5,  6,  7,  
                8,  9,  10, 11, 12
            };
            return new TypeConverter.StandardValuesCollection(items);
        }
    }

    /// <summary>
    /// Useful Utility/Helper functions for various binary UIControl controllers
    /// </summary>
    public class Helpers
    {
        /// <summary>
        /// Subscribes to 'unit aware control change related' events for all controls contained
        /// in that collection - and any children of that collection, all the way down. This
        /// functionality will become standard and should be done for all incoming controls.
        /// </summary>
        /// <param name="controls">The collection of controls of the parent Form</param>
        /// <param name="del">The subscription delegate</param>
        public static void SubscribeToUnitAwareControlChanges(Control.ControlCollection controls, UnitAwareControlChangeDelegate del)
        {
            // Walks the whole tree, but stops at each unit aware control and does not enter its
            // children. Those children forward their events through the parent instead.
            IUnitAwareControl unitAwareCtrl;

            foreach (Control ctrl in controls)
            {
                if (ctrl as IUnitAwareControl != null)
                {
                    unitAwareCtrl = ctrl as IUnitAwareControl;
                    // If this is called twice with the same delegate, the delegate is added twice
                    // and runs twice per event.
                    unitAwareCtrl.UnitAwareControlChangeEvent += del; // standard: needs to set in form__load
                }
                else
                {   // recurse down
                    // Containers such as panels and group boxes are searched below this level.
                    SubscribeToUnitAwareControlChanges(ctrl.Controls, del);
                }
            }
        }

        /// <summary>
        /// Unsubscribes to 'unit aware control change related' events for all controls contained
        /// in that collection - and any children of that collection, all the way down.
        /// </summary>
        /// <param name="controls">The collection of controls of the parent Form</param>
        /// <param name="del">The subscription delegate</param>
        public static void UnSubscribeToUnitAwareControlChanges(Control.ControlCollection controls, UnitAwareControlChangeDelegate del)
        {
            // Must mirror the subscribe walk, so that it reaches exactly the same controls.
            IUnitAwareControl unitAwareCtrl;

            foreach (Control ctrl in controls)
            {
                if (ctrl as IUnitAwareControl != null)
                {
                    unitAwareCtrl = ctrl as IUnitAwareControl;
                    // Removes one copy of the delegate. Removing a delegate that was never added
                    // does nothing.
                    unitAwareCtrl.UnitAwareControlChangeEvent -= del; 
                }
                else
                {   // recurse down
                    // Recurses only into controls that are not unit aware, like the subscribe
                    // walk.
                    UnSubscribeToUnitAwareControlChanges(ctrl.Controls, del);
                }
            }
        }

        /// <summary>
        /// Returns false for an empty collection. A unit aware control is asked for its own
        /// UserModified, and its children are not searched separately.
        /// </summary>
        public static bool HasAtLeastOneUnitAwareControlChanged(Control.ControlCollection controls)
        {
            bool returnVal = false;
            IUnitAwareControl unitAwareCtrl;

            foreach (Control ctrl in controls)
            {
                if (ctrl as IUnitAwareControl != null)
                {
                    unitAwareCtrl = ctrl as IUnitAwareControl;
                    if (unitAwareCtrl.UserModified)
                    {
                        // Stops at the first modified control. No other controls are checked after
                        // that.
                        returnVal = true; break;
                    }
                }
                else
                {   // recurse down
                    // Searches inside plain containers and stops as soon as a nested modified
                    // control is found.
                    if (HasAtLeastOneUnitAwareControlChanged(ctrl.Controls))
                    {
                        returnVal = true; break;
                    }
                }
            }

            return returnVal;
        }

        public static void ClearUserModified(Control.ControlCollection controls)
        {
            // Null is tolerated, so callers can pass any control's Controls without checking.
            if (controls == null)
                return;

            IUnitAwareControl unitAwareCtrl;

            foreach (Control ctrl in controls)
            {
                if (ctrl as IUnitAwareControl != null)
                {
                    unitAwareCtrl = ctrl as IUnitAwareControl;
                    // A unit aware control's setter may itself clear its own children.
                    unitAwareCtrl.UserModified = false;
                }

                // Recurses into every control, including unit aware ones, so their children are
                // cleared too.
                ClearUserModified(ctrl.Controls);
            }
        }

        public static void Set_UserModified_ForChildren(Control.ControlCollection controls, bool bState)
        {
            // Null is tolerated, so the recursion ends safely on any branch.
            if (controls == null)
                return;

            IUnitAwareControl unitAwareCtrl;

            foreach (Control ctrl in controls)
            {
                if (ctrl as IUnitAwareControl != null)
                {
                    unitAwareCtrl = ctrl as IUnitAwareControl;
                    // For SpeedBox and PitchRollBox, this setter calls back into this helper for
                    // their own children.
                    unitAwareCtrl.UserModified = bState;
                }

                // Children of unit aware controls are visited again here, which is harmless
                // because setting the same flag twice gives the same result.
                Set_UserModified_ForChildren(ctrl.Controls, bState);
            }
        }

        public static void UndoModification_ForChildren(Control.ControlCollection controls)
        {
            // Null is tolerated, so the recursion ends safely on any branch.
            if (controls == null)
                return;

            IUnitAwareControl unitAwareCtrl;

            foreach (Control ctrl in controls)
            {
                if (ctrl as IUnitAwareControl != null)
                {
                    unitAwareCtrl = ctrl as IUnitAwareControl;
                    // SpeedBox and PitchRollBox pass this call on to their own children.
                    unitAwareCtrl.UndoModification();
                }

                // Recurses into every child, so the children of a unit aware control get
                // UndoModification both from their parent and from this walk.
                UndoModification_ForChildren(ctrl.Controls);
            }
        }

    }
}
