/*
 * Shows a dialog where the user builds text in textBox3 from the combo box and the three buttons.
 * On confirmation it strips commas, stores the text in the Tag of the caller-supplied cell, sets
 * isOK and closes.
 */
using SourceGrid;
using System;
using System.Windows.Forms;

namespace SuperExcel.NOPI
{
    public partial class CheckGZForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only button1_Click sets this to true, so a caller can tell a confirmed close from any
        /// other close.
        /// </summary>
        public bool isOK;
        /// <summary>
        /// Must be set before button1 is clicked, because the handler casts it and writes its Tag.
        /// </summary>
        public SourceGrid.Cells.ColumnHeader cell;

        public CheckGZForm()
        {
            InitializeComponent();
        }

        private void comboBox1_SelectionChangeCommitted(object sender, EventArgs e)
        {

        }

        private void button3_Click(object sender, EventArgs e)
        {
            textBox3.AppendText("中国");
        }

        private void button4_Click(object sender, EventArgs e)
        {
            textBox3.AppendText("省");
        }

        private void button2_Click(object sender, EventArgs e)
        {
            textBox3.AppendText("区");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string str = textBox3.Text;
            // Removes both ASCII commas and "、", so "省,区" becomes "省区".
            str = str.Replace("" + ",", "");
            str = str.Replace("" + "、", "");
            if (checkBox1.Checked)
            {
                str = "" + str;
            }
            else
            {
                str = "" + str;
            }
            ((SourceGrid.Cells.Cell)this.cell).Tag = str;
            isOK = true;
            base.Close();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Appends the chosen item's text without clearing, so picking two items appends both.
            textBox3.AppendText(comboBox1.Text);
        }

        private void helpButtion1_Click(object sender, EventArgs e)
        {
        }

        private void CheckGZForm_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
