// Stand-in for AutoCAD (not Autodesk code): a script answers the file dialog that is open (Mono's
// open/save dialog, whose boxes have no names), and fills the cells of a table in a dialog:
//   @file PATH              type PATH as the file name and press Save (or Open)
//   @cell ROW COLUMN VALUE  set a cell of the dialog's (first) table; COLUMN is its name or index
using System.Linq;
using System.Windows.Forms;
using AcadStandIn;

namespace AcadHost
{
    public partial class Script
    {
        bool Answer(string[] words, Control root)
        {
            if (words[0] == "@cell") return Cell(string.Join(" ", words.Skip(1)).Split(new[] { ' ' }, 3), root);
            if (words[0] != "@file") return false;
            var all = All(root).ToList();
            var label = all.FirstOrDefault(c => c is Label && c.Text == "File name:");
            var box = label == null ? null : all.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.Top < label.Bottom && c.Bottom > label.Top);
            var button = all.OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open");
            if (box == null || button == null) { CommandLine.Write("[no file dialog]\n"); return true; }
            box.Text = string.Join(" ", words.Skip(1));
            button.PerformClick();
            return true;
        }

        static bool Cell(string[] a, Control root)
        {
            var grid = All(root).OfType<DataGridView>().FirstOrDefault();
            if (grid == null || a.Length < 3) { CommandLine.Write("[no table]\n"); return true; }
            var row = grid.Rows[int.Parse(a[0])];
            int col;
            (int.TryParse(a[1], out col) ? row.Cells[col] : row.Cells[a[1]]).Value = a[2];
            return true;
        }
    }
}
