/*
 * A group box whose constructor applies a black background, steel-blue text and a 9-point regular
 * Microsoft Sans Serif font, a dark style like the date-time picker's.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixmebex.UIControls
{
    public class StandardGroupBox : GroupBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public StandardGroupBox()
        {
            BackColor = System.Drawing.Color.Black;
            ForeColor = System.Drawing.Color.SteelBlue;
            Font = new Font("Microsoft Sans Serif", 9.0F, FontStyle.Regular, GraphicsUnit.Point);
        }
    }
}
