/*
 * Lets the user pick an xls or xlsx file, a worksheet, the row that holds field names and, when
 * 是否有挂接 is set, a link field, then stores them in ec. Choosing a path runs cx_xsb, which opens the
 * file as excel, fills the sheet list and sets the sheet text; that text change runs gjsz_ZD,
 * which reads the field names into tabZDnames and the link-field list. Editing the sheet or row
 * text re-runs gjsz_ZD, and each combo turns red while its text is not accepted. IsOKToSave checks
 * all choices in turn and calls SaveConfig only if each check passes.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using System.Drawing;
using CoreUI.Cons.baseCon;
using CoreSYS;
using CoreSYS;

namespace SuperExcel.NOPI
{
    public partial class ExcelOpen : UserControl
    {
        public ExcleConfig ec;
        bool _是否有挂接 = false;
        public Sky.Script.ExcelPar excel;
        public List<string> tabNames;
        public List<string> tabZDnames;
        public ExcelOpen()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 是否有挂接
        /// </summary>
        public bool 是否有挂接
        {
            get { return _是否有挂接; }
            set {
                // Returns early when the value is unchanged, so the link label, combo and clear
                // button are only toggled on a real change.
                if (value == _是否有挂接) {
                    return;
                }
                _是否有挂接 = value;
                if (_是否有挂接)
                {
                    lb_挂接字段.Visible = true;
                    cmb_挂接字段.Visible = true;
                    helpbt_工作薄清除.Visible = true;
                }
                else
                {
                    lb_挂接字段.Visible = false;
                    cmb_挂接字段.Visible = false;
                    helpbt_工作薄清除.Visible = false;
                }
            }
        }
        public override string Text
        {
            get { return skyTitlePanel1.TitleText; }
            set { skyTitlePanel1.TitleText = value; }
        }
        /// <summary>
        /// 检查所有配置项是否都合法
        /// </summary>
        /// <returns></returns>
        public bool IsOKToSave()
        {
            //数据源检查
            if (excel == null)
            {
                Steep.SteepShowhd(SuperFile1, "数据源丢失请重新选择");
                return false;
            }
            //是否可以打开
            if (!excel.IsOpen())
            {
                Steep.SteepShowhd(SuperFile1, "打开文件不存在");
                return false;
            }
            // The path is written before the later checks, so ec.路径 is updated even when
            // IsOKToSave then returns false.
            ec.路径 = SuperFile1.Text;

            //检查字段名重复性
            List<string> a =  tabZDnames.Distinct<string>().ToList<string>();

            // Distinct drops repeats, so a shorter list means a repeated field name; for example
            // id, name, id gives 2 against 3 and the save is refused.
            if (a.Count != tabZDnames.Count)
            {
                Steep.SteepShowhd(SuperFile1, "与数据库中的字段重复");
                return false;
            }
            //工作薄选择合法性
            if (!strSaveToF(cmb_工作薄, ref ec.工作薄)) return false;
            //字段行数字格式检查
            if (!intSaveToF(cmb_列名, ref ec.列名)) return false;
            //字段下拉检查
            if (是否有挂接 && !strSaveToF(cmb_挂接字段, ref ec.挂接字段)) return false;

            // By this point the row text has parsed as an integer of at least 1, and the sheet,
            // plus the link field when linking is on, match list entries.
            SaveConfig();
            return true;
        }

        /// <summary>
        /// Writes to the ref target only on success; "3" stores 3, while "0" or "x" shows a
        /// message, leaves the target unchanged and returns false.
        /// </summary>
        private bool intSaveToF(ComboBox com, ref int a) {
            int c;
            if (int.TryParse(com.Text, out c) && c >= 1)
            {
                a = c;
            }
            else {
                Steep.SteepShowhd(com, "错误,字段位置为数字,且大于等于1");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts the text only if it equals the string form of one of the combo's items; free
        /// text typed into the box is refused.
        /// </summary>
        private bool strSaveToF(  ComboBox com ,ref string a) {
            foreach (var c in com.Items)
            {
                if (com.Text == c.ToString())
                {
                    a = com.Text;
                    return true;
                }
            }
            Steep.SteepShowhd(com, "选择不合法");
            return false;
        }

        /// <summary>
        /// 保存当前配置
        /// </summary>
        public void SaveConfig()
        {
            ec.路径 = SuperFile1.Text;
            ec.工作薄 = cmb_工作薄.Text;
            int i = int.Parse(cmb_列名.Text);
            if (i <= 0) i = 1;
            ec.列名 = i;
            ec.挂接字段 = cmb_挂接字段.Text;
            ec.Save();
        }

        private bool cx_xsb() {
            excel = new Sky.Script.ExcelPar();
            excel.path = SuperFile1.Text;
            if (!excel.Open()) {
                cmb_工作薄.Enabled= cmb_列名.Enabled = cmb_挂接字段.Enabled = false;
                return false;
            }
            cmb_工作薄.Enabled = cmb_列名.Enabled = cmb_挂接字段.Enabled = true;
            tabNames = excel.GetTableNames();
            cmb_工作薄.Items.Clear();
            cmb_工作薄.Items.AddRange(tabNames.ToArray());
            ec.路径 = SuperFile1.Text;
            // Restores the sheet saved in ec when exactly one sheet has that name, otherwise falls
            // back to the first sheet; either assignment raises the sheet TextChanged handler,
            // which loads the field names.
            if (tabNames.ToList().Where(t => t == ec.工作薄).Count() == 1) {
                cmb_工作薄.Text = ec.工作薄;
            }
            else
            {
                cmb_工作薄.Text = tabNames[0];
            }
            return true;
        }
        void i5_PathChangeEvent(SkyFileDialog sender, string path, bool OK)
        {
            // Only a confirmed path (OK true) triggers reopening; a path change with OK false does
            // nothing.
            if (OK && !cx_xsb())
            {
                Steep.SteepShowhd(SuperFile1, "文件可能被占用或不合法");
                return;
            }
        }
        void gjsz_ZD() {
            if (excel == null) return;

            int i;
            // Falls back to row 1 when the text is not a number or is below 1, so "0" or "" reads
            // the header from row 1 and "3" reads it from row 3.
            if (!int.TryParse(cmb_列名.Text, out i) || i < 1) i = 1;
            excel.字段所在列 = i;

            tabZDnames = excel.GetTableZD(cmb_工作薄.Text);
            cmb_挂接字段.Items.Clear();
            cmb_挂接字段.Items.AddRange(tabZDnames.ToArray());
        }

        void cmb_工作薄_TextChanged(object sender, EventArgs e)
        {
            if (excel == null) return;
            if (tabNames == null) return;
            if (tabNames.Count == 0) return;
            // Only a name matching exactly one sheet turns the box white and reloads the fields;
            // any other text turns it red and keeps the old field list.
            if (tabNames.Where(t => t == cmb_工作薄.Text).Count() == 1)
            {
                cmb_工作薄.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
                gjsz_ZD();
            }
            else
            {
                cmb_工作薄.BackColor = System.Drawing.Color.Red;
            }
        }

        void cmb_列名_TextChanged(object sender, EventArgs e)
        {
            if (excel == null ) return;

            if (Z.isInt(cmb_列名.Text))
            {
                cmb_列名.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
                gjsz_ZD();
            }
            else {
                cmb_列名.BackColor = System.Drawing.Color.Red;
            }
        }
        void cmb_挂接字段_TextChanged(object sender, EventArgs e)
        {
            if (excel == null || tabZDnames == null) return;

            // The link field is shown white only when its text matches exactly one loaded field
            // name, and red otherwise.
            if (tabZDnames.Where(t => t == cmb_挂接字段.Text).Count() == 1)
            {
                cmb_挂接字段.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            }
            else
            {
                cmb_挂接字段.BackColor= System.Drawing.Color.Red;
            }
        }
    }
}
