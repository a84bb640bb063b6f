using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CoreUI;
using CoreUI.Cons;
using CoreUI.Cons.baseCon;
using System.ComponentModel;
namespace SuperExcel.NOPI
{
    partial class CheckGZForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckGZForm));
            skyTitlePanel1 = new SkyTitlePanel();
            textBox3 = new TextBox();
            button4 = new Button();
            button3 = new Button();
            label4 = new Label();
            checkBox1 = new CheckBox();
            button1 = new Button();
            comboBox1 = new ComboBox();
            label1 = new Label();
            helpButtion1 = new HelpButtion();
            button2 = new Button();
            skyTitlePanel1.SuspendLayout();
            SuspendLayout();
            // 
            // skyTitlePanel1
            // 
            skyTitlePanel1.aliType = CoreUI.AliType.Center;
            skyTitlePanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            skyTitlePanel1.Controls.Add(textBox3);
            skyTitlePanel1.Controls.Add(button4);
            skyTitlePanel1.Controls.Add(button3);
            skyTitlePanel1.Controls.Add(label4);
            skyTitlePanel1.Controls.Add(comboBox1);
            skyTitlePanel1.Controls.Add(label1);
            skyTitlePanel1.Controls.Add(helpButtion1);
            skyTitlePanel1.Controls.Add(button2);
            skyTitlePanel1.direction = CoreUI.Direction.Horizontal;
            skyTitlePanel1.Location = new System.Drawing.Point(12, 12);
            skyTitlePanel1.Name = "skyTitlePanel1";
            skyTitlePanel1.Size = new System.Drawing.Size(469, 102);
            skyTitlePanel1.TabIndex = 1;
            skyTitlePanel1.TitleHeight = 30;
            skyTitlePanel1.TitleText = "";
            skyTitlePanel1.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
            skyTitlePanel1.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
            skyTitlePanel1.标题填充颜色 = System.Drawing.Color.FromArgb(255, 255, 255);
            skyTitlePanel1.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
            // 
            // textBox3
            // 
            textBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            textBox3.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            textBox3.Location = new System.Drawing.Point(12, 69);
            textBox3.Name = "textBox3";
            textBox3.Size = new System.Drawing.Size(440, 21);
            textBox3.TabIndex = 15;
            // 
            // button4
            // 
            button4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            button4.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            button4.Location = new System.Drawing.Point(339, 3);
            button4.Name = "button4";
            button4.Size = new System.Drawing.Size(59, 23);
            button4.TabIndex = 19;
            button4.Text = "省";
            button4.UseVisualStyleBackColor = false;
            button4.Click += new System.EventHandler(button4_Click);
            // 
            // button3
            // 
            button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            button3.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            button3.Location = new System.Drawing.Point(277, 3);
            button3.Name = "button3";
            button3.Size = new System.Drawing.Size(59, 24);
            button3.TabIndex = 18;
            button3.Text = "国";
            button3.UseVisualStyleBackColor = false;
            button3.Click += new System.EventHandler(button3_Click);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            label4.Location = new System.Drawing.Point(33, 8);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(89, 12);
            label4.TabIndex = 16;
            label4.Text = "分隔符的位置 ：";
            // 
            // checkBox1
            // 
            checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            checkBox1.AutoSize = true;
            checkBox1.Location = new System.Drawing.Point(12, 132);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new System.Drawing.Size(84, 16);
            checkBox1.TabIndex = 3;
            checkBox1.Text = "中文逗号“、”";
            checkBox1.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            button1.Location = new System.Drawing.Point(406, 132);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(75, 35);
            button1.TabIndex = 2;
            button1.Text = "确定";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new System.EventHandler(button1_Click);
            // 
            // comboBox1
            // 
            comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            comboBox1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            comboBox1.FormattingEnabled = true;
            comboBox1.Items.AddRange(new object[] {
            "中华人民共和国",
            "中华人民共和国(除港澳台)",
            "黑龙江省",
            "吉林省",
            "辽宁省",
            "内蒙古自治区",
            "宁夏回族自治区",
            "新疆维吾尔自治区",
            "甘肃省",
            "陕西省",
            "青海省",
            "西藏自治区",
            "广西壮族自治区",
            "贵州省",
            "四川省",
            "重庆市",
            "云南省",
            "湖南省",
            "湖北省",
            "河南省"});
            comboBox1.Location = new System.Drawing.Point(122, 5);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new System.Drawing.Size(149, 20);
            comboBox1.TabIndex = 17;
            comboBox1.SelectedIndexChanged += new System.EventHandler(comboBox1_SelectedIndexChanged);
            comboBox1.SelectionChangeCommitted += new System.EventHandler(comboBox1_SelectionChangeCommitted);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            label1.Location = new System.Drawing.Point(13, 48);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(65, 12);
            label1.TabIndex = 17;
            label1.Text = "分隔的信息";
            // 
            // helpButtion1
            // 
            helpButtion1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            helpButtion1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpButtion1.BackgroundImage")));
            helpButtion1.HelpCon = null;
            helpButtion1.HelpText = "";
            helpButtion1.Location = new System.Drawing.Point(3, 3);
            helpButtion1.Name = "helpButtion1";
            helpButtion1.Size = new System.Drawing.Size(24, 24);
            helpButtion1.TabIndex = 21;
            helpButtion1.Text = "helpButtion1";
            helpButtion1.Click += new System.EventHandler(helpButtion1_Click);
            // 
            // button2
            // 
            button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            button2.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            button2.Location = new System.Drawing.Point(402, 3);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(59, 24);
            button2.TabIndex = 20;
            button2.Text = "区";
            button2.UseVisualStyleBackColor = false;
            button2.Click += new System.EventHandler(button2_Click);
            // 
            // NPSetRowHeightForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(492, 181);
            Controls.Add(checkBox1);
            Controls.Add(button1);
            Controls.Add(skyTitlePanel1);
            Name = "NPSetRowHeightForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "分区规则";
            Load += new System.EventHandler(CheckGZForm_Load);
            skyTitlePanel1.ResumeLayout(false);
            skyTitlePanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private SkyTitlePanel skyTitlePanel1;
        private Button button1;
        private Button button4;
        private ComboBox comboBox1;
        private TextBox textBox3;
        private Button button3;
        private Label label4;
        private Button button2;
        private Label label1;
        private HelpButtion helpButtion1;
        private CheckBox checkBox1;
    }
}
