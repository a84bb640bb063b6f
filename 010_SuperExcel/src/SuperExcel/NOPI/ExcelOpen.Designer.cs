using System.ComponentModel;
using System.Windows.Forms;

namespace SuperExcel.NOPI
{

    public partial class ExcelOpen
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(ExcelOpen).FullName, typeof(ExcelOpen).Assembly);
            this.skyTitlePanel1 = new CoreUI.SkyTitlePanel();
            this.helpbt_挂接选择 = new CoreUI.Cons.baseCon.HelpButtion();
            this.cmb_工作薄 = new System.Windows.Forms.ComboBox();
            this.helpbt_工作薄清除 = new CoreUI.Cons.baseCon.HelpButtion();
            this.cmb_挂接字段 = new System.Windows.Forms.ComboBox();
            this.helpbt_字段行选择 = new CoreUI.Cons.baseCon.HelpButtion();
            this.cmb_列名 = new System.Windows.Forms.ComboBox();
            this.lable_字段行 = new System.Windows.Forms.Label();
            this.lb_挂接字段 = new System.Windows.Forms.Label();
            this.lb_数据路径 = new System.Windows.Forms.Label();
            this.SuperFile1 = new CoreUI.Cons.baseCon.SkyFileDialog();
            this.lable_工作薄 = new System.Windows.Forms.Label();
            this.skyTitlePanel1.SuspendLayout();
            this.SuspendLayout();
            //  
            // skyTitlePanel1
            //  
            this.skyTitlePanel1.aliType = CoreUI.AliType.Middle;
            this.skyTitlePanel1.AllCon = null;
            this.skyTitlePanel1.BodyNoBackColor = false;
            this.skyTitlePanel1.Controls.Add(this.helpbt_挂接选择);
            this.skyTitlePanel1.Controls.Add(this.helpbt_工作薄清除);
            this.skyTitlePanel1.Controls.Add(this.helpbt_字段行选择);
            this.skyTitlePanel1.Controls.Add(this.cmb_列名);
            this.skyTitlePanel1.Controls.Add(this.lable_字段行);
            this.skyTitlePanel1.Controls.Add(this.cmb_挂接字段);
            this.skyTitlePanel1.Controls.Add(this.lb_挂接字段);
            this.skyTitlePanel1.Controls.Add(this.cmb_工作薄);
            this.skyTitlePanel1.Controls.Add(this.lb_数据路径);
            this.skyTitlePanel1.Controls.Add(this.SuperFile1);
            this.skyTitlePanel1.Controls.Add(this.lable_工作薄);
            this.skyTitlePanel1.direction = CoreUI.Direction.Top;
            this.skyTitlePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skyTitlePanel1.Location = new System.Drawing.Point( 0, 0);
            this.skyTitlePanel1.Name = "skyTitlePanel1";
            this.skyTitlePanel1.Size = new System.Drawing.Size( 602, 149);
            this.skyTitlePanel1.TabIndex = 0;
            this.skyTitlePanel1.TitleHeight = 25;
            this.skyTitlePanel1.TitleText = "数据库挂接条件";
            this.skyTitlePanel1.内容填充颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.skyTitlePanel1.字体颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.skyTitlePanel1.是否自动颜色 = false;
            this.skyTitlePanel1.标题填充颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.skyTitlePanel1.边框颜色 = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            //  
            // helpbt_挂接选择
            //  
            this.helpbt_挂接选择.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpbt_挂接选择.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.helpbt_挂接选择.BackgroundImage = ( (System.Drawing.Image)(resources.GetObject("helpbt_挂接选择.BackgroundImage")));
            this.helpbt_挂接选择.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpbt_挂接选择.HelpCon = this.cmb_工作薄;
            this.helpbt_挂接选择.HelpText = "打开文件";
            this.helpbt_挂接选择.Location = new System.Drawing.Point( 564, 78);
            this.helpbt_挂接选择.Name = "helpbt_挂接选择";
            this.helpbt_挂接选择.Size = new System.Drawing.Size( 24, 24);
            this.helpbt_挂接选择.TabIndex = 62;
            this.helpbt_挂接选择.Text = "helpbt_挂接选择";
            //  
            // cmb_工作薄
            //  
            this.cmb_工作薄.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmb_工作薄.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.cmb_工作薄.Enabled = false;
            this.cmb_工作薄.FormattingEnabled = true;
            this.cmb_工作薄.Location = new System.Drawing.Point( 116, 78);
            this.cmb_工作薄.Name = "cmb_工作薄";
            this.cmb_工作薄.Size = new System.Drawing.Size( 437, 20);
            this.cmb_工作薄.TabIndex = 56;
            this.cmb_工作薄.TextChanged += new System.EventHandler( this.cmb_工作薄_TextChanged);
            //  
            // helpbt_工作薄清除
            //  
            this.helpbt_工作薄清除.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpbt_工作薄清除.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.helpbt_工作薄清除.BackgroundImage = ( (System.Drawing.Image)(resources.GetObject("helpbt_工作薄清除.BackgroundImage")));
            this.helpbt_工作薄清除.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpbt_工作薄清除.HelpCon = this.cmb_挂接字段;
            this.helpbt_工作薄清除.HelpText = "清空数据";
            this.helpbt_工作薄清除.Location = new System.Drawing.Point( 564, 109);
            this.helpbt_工作薄清除.Name = "helpbt_工作薄清除";
            this.helpbt_工作薄清除.Size = new System.Drawing.Size( 24, 24);
            this.helpbt_工作薄清除.TabIndex = 63;
            this.helpbt_工作薄清除.Text = "helpbt_工作薄清除";
            //  
            // cmb_挂接字段
            //  
            this.cmb_挂接字段.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmb_挂接字段.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.cmb_挂接字段.Enabled = false;
            this.cmb_挂接字段.FormattingEnabled = true;
            this.cmb_挂接字段.Location = new System.Drawing.Point( 427, 111);
            this.cmb_挂接字段.Name = "cmb_挂接字段";
            this.cmb_挂接字段.Size = new System.Drawing.Size( 126, 20);
            this.cmb_挂接字段.TabIndex = 58;
            this.cmb_挂接字段.TextChanged += new System.EventHandler( this.cmb_挂接字段_TextChanged);
            //  
            // helpbt_字段行选择
            //  
            this.helpbt_字段行选择.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.helpbt_字段行选择.BackgroundImage = ( (System.Drawing.Image)(resources.GetObject("helpbt_字段行选择.BackgroundImage")));
            this.helpbt_字段行选择.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpbt_字段行选择.HelpCon = this.cmb_列名;
            this.helpbt_字段行选择.HelpText = "选择字段所在行";
            this.helpbt_字段行选择.Location = new System.Drawing.Point( 246, 108);
            this.helpbt_字段行选择.Name = "helpbt_字段行选择";
            this.helpbt_字段行选择.Size = new System.Drawing.Size( 24, 24);
            this.helpbt_字段行选择.TabIndex = 61;
            this.helpbt_字段行选择.Text = "helpbt_字段行选择";
            //  
            // cmb_列名
            //  
            this.cmb_列名.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.cmb_列名.Enabled = false;
            this.cmb_列名.FormattingEnabled = true;
            this.cmb_列名.Items.AddRange(new object[] {
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I"});
            this.cmb_列名.Location = new System.Drawing.Point( 116, 110);
            this.cmb_列名.Name = "cmb_列名";
            this.cmb_列名.Size = new System.Drawing.Size( 123, 20);
            this.cmb_列名.TabIndex = 60;
            this.cmb_列名.Text = "A";
            this.cmb_列名.TextChanged += new System.EventHandler( this.cmb_列名_TextChanged);
            //  
            // lable_字段行
            //  
            this.lable_字段行.AutoSize = true;
            this.lable_字段行.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.lable_字段行.Location = new System.Drawing.Point( 39, 114);
            this.lable_字段行.Name = "lable_字段行";
            this.lable_字段行.Size = new System.Drawing.Size( 71, 12);
            this.lable_字段行.TabIndex = 59;
            this.lable_字段行.Text = "选择字段行";
            //  
            // lb_挂接字段
            //  
            this.lb_挂接字段.AutoSize = true;
            this.lb_挂接字段.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.lb_挂接字段.Location = new System.Drawing.Point( 290, 114);
            this.lb_挂接字段.Name = "lb_挂接字段";
            this.lb_挂接字段.Size = new System.Drawing.Size( 131, 12);
            this.lb_挂接字段.TabIndex = 57;
            this.lb_挂接字段.Text = "选择用于挂接的数据库字段";
            //  
            // lb_数据路径
            //  
            this.lb_数据路径.AutoSize = true;
            this.lb_数据路径.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.lb_数据路径.Location = new System.Drawing.Point( 27, 81);
            this.lb_数据路径.Name = "lb_数据路径";
            this.lb_数据路径.Size = new System.Drawing.Size( 83, 12);
            this.lb_数据路径.TabIndex = 55;
            this.lb_数据路径.Text = "选择数据文件";
            //  
            // SuperFile1
            //  
            this.SuperFile1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SuperFile1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.SuperFile1.DefName = null;
            this.SuperFile1.KZMALL = "xls|xlsx|";
            this.SuperFile1.Location = new System.Drawing.Point( 113, 38);
            this.SuperFile1.Name = "SuperFile1";
            this.SuperFile1.otype = CoreUI.Cons.baseCon.OpenFileType.FILE;
            this.SuperFile1.Size = new System.Drawing.Size( 475, 30);
            this.SuperFile1.TabIndex = 54;
            this.SuperFile1.Title = "打开";
            this.SuperFile1.PathChangeEvent += new CoreUI.Cons.baseCon.SkyFileDialog.PathChange( this.i5_PathChangeEvent);
            //  
            // lable_工作薄
            //  
            this.lable_工作薄.AutoSize = true;
            this.lable_工作薄.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.lable_工作薄.Location = new System.Drawing.Point( 18, 46);
            this.lable_工作薄.Name = "lable_工作薄";
            this.lable_工作薄.Size = new System.Drawing.Size( 89, 12);
            this.lable_工作薄.TabIndex = 53;
            this.lable_工作薄.Text = "选择当前工作薄";
            //  
            // ExcelOpen
            //  
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.skyTitlePanel1);
            this.Name = "ExcelOpen";
            this.Size = new System.Drawing.Size( 602, 149);
            this.skyTitlePanel1.ResumeLayout(false);
            this.skyTitlePanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CoreUI.Cons.baseCon.HelpButtion helpbt_挂接选择;
        private ComboBox cmb_工作薄;
        private CoreUI.Cons.baseCon.HelpButtion helpbt_工作薄清除;
        private ComboBox cmb_挂接字段;
        private CoreUI.Cons.baseCon.HelpButtion helpbt_字段行选择;
        private ComboBox cmb_列名;
        private Label lable_字段行;
        private Label lb_挂接字段;
        private Label lb_数据路径;
        private CoreUI.Cons.baseCon.SkyFileDialog SuperFile1;
        private Label lable_工作薄;
        public CoreUI.SkyTitlePanel skyTitlePanel1;

    }
}
