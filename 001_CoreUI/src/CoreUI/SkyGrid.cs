/*
 * A data grid with double buffering and all painting done in WM_PAINT to curb flicker, which
 * starts cell editing on a keystroke or F2.
 */
using System.Windows.Forms;

namespace CoreUI
{
    public class SkyGrid : DataGridView
    {
        public SkyGrid()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            this.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
    }
}
