/*
 * A DataGridView subclass whose paint override only defers to the base grid painting.
 */
namespace CoreUI
{
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class SkyGrid : DataGridView
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
    }
}
