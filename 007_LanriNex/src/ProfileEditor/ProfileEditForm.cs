/*
 * Edits a profile held in a zmq登录信息 object and uploads the changes. The data constructor copies
 * the object's fields into the controls, with the phone box read-only. On OK, a new object is
 * built from the controls and validated, then sent as a 客户修改 request. The handler loops, pumping
 * UI messages, until ReplyState's callback stores the reply text, then compares that text against
 * a string-table entry to report success or failure.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SkyNet;
using CoreSYS;
using CoreUI;

namespace ProfileEditor
{
    internal class ProfileEditForm : Form
	{
		#region --SYou Add Const Define 自已添加的常数定义--
        /// <summary>
        /// The object passed to the data constructor; only its 手机号 is reused when building the
        /// upload.
        /// </summary>
        private zmq登录信息 上传的数据 = null;
		#endregion

        private System.ComponentModel.IContainer components = null;
        private Label lbl姓名;
        private Button btnOK;
        private TextBox txt姓名;
        private SkyTitlePanel panelTitle;
        private Label lbl生日;
        private Label lbl单位;
        private DateTimePicker dtp;
        private Label lbl职务;
        private TextBox txt单位;
        private TextBox txt介绍;
        private Label lbl介绍;
        private ComboBox cb职务;
        private TextBox txt手机;
        private Label lbl手机;

		#region << 构造函数(创建实例时,运行的方法) >>
        public ProfileEditForm()
        {
            InitializeComponent();
        }
		public ProfileEditForm(zmq登录信息 data) : this()
        {
            上传的数据 = data;
            txt手机.Text = data.手机号;
            txt姓名.Text = data.姓名;
            dtp.Value = data.生日;
            txt单位.Text = data.单位名称;
            cb职务.Text = data.职务;
            txt介绍.Text = data.介绍;
        }
		#endregion

		#region << 窗口初始化 >>

		#region --按钮事件--
        /// <summary>
        /// 确定按钮事件
        /// </summary>
		private void BtnOK_Click(object sender, EventArgs e)
		{
            ReplyState 回复 = new ReplyState();
            zmq登录信息 修改的数据 = new zmq登录信息();
            // The phone number is copied from the original object, not from the read-only phone
            // box.
            修改的数据.手机号 = 上传的数据.手机号;
            修改的数据.姓名 = txt姓名.Text;
            修改的数据.生日 = dtp.Value;
            修改的数据.单位名称 = txt单位.Text;
            修改的数据.职务 = cb职务.Text;
            修改的数据.介绍 = txt介绍.Text;
            修改的数据.服务码 = GalvaLia.SkyZmq.ClientHost.login.服务码;
            修改的数据.客户码 = GalvaLia.SkyZmq.ClientHost.login.客户码;

			// A non-empty result is an error message, shown beside the button, and nothing is
			// sent.
			string 验证结果 = 修改的数据.验证_修改();
			if (验证结果 != "")
            {
                Steep.SteepShowhd(btnOK, 验证结果);
                return;
            }

            回复.msg = "";
            回复.isSendOK = false;
            btnOK.Text = "正在上传中, 请稍候...";
            // Disabling the button keeps DoEvents in the loop below from starting a second upload.
            btnOK.Enabled = false;
            GalvaLia.SkyZmq.ClientHost.msg.SendObject(修改的数据, RequestType.客户修改, 回复.OnReceive);

            // DoEvents keeps the form painting while waiting, and Sleep(10) stops the loop from
            // spinning a core.
            while (!回复.isSendOK)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }

            // On a match the button stays disabled, so the same data cannot be uploaded again.
            if (回复.msg == Resources2.StringTable.GetString2(18092))
            {
                MessageBox.Show(Resources2.StringTable.GetString2(18208));
                btnOK.Text = "上传成功";
                return;
            }

            btnOK.Text = Resources2.StringTable.GetString2(8098);
            btnOK.Enabled = true;
            MessageBox.Show(Resources2.StringTable.GetString2(18230) + 回复.msg);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbl姓名 = new Label();
            this.btnOK = new Button();
            this.txt姓名 = new TextBox();
            this.panelTitle = new SkyTitlePanel();
            this.txt手机 = new TextBox();
            this.lbl手机 = new Label();
            this.cb职务 = new ComboBox();
            this.txt介绍 = new TextBox();
            this.lbl介绍 = new Label();
            this.lbl职务 = new Label();
            this.txt单位 = new TextBox();
            this.lbl单位 = new Label();
            this.dtp = new DateTimePicker();
            this.lbl生日 = new Label();
            this.panelTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl姓名
            // 
            this.lbl姓名.AutoSize = true;
            this.lbl姓名.BackColor = Color.White;
            this.lbl姓名.ForeColor = Color.FromArgb(56, 158, 172);
            this.lbl姓名.Location = new Point(11, 84);
            this.lbl姓名.Name = Resources2.StringTable.GetString2(3526);
            this.lbl姓名.Size = new Size(35, 12);
            this.lbl姓名.TabIndex = 7;
            this.lbl姓名.Text = Resources2.StringTable.GetString2(17820);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.BackColor = Color.DodgerBlue;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.ForeColor = Color.White;
            this.btnOK.Location = new Point(353, 340);
            this.btnOK.Name = Resources2.StringTable.GetString2(5754);
            this.btnOK.Size = new Size(74, 43);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = Resources2.StringTable.GetString2(8098);
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.BtnOK_Click);
            // 
            // txt姓名
            // 
            this.txt姓名.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txt姓名.ForeColor = Color.FromArgb(56, 158, 172);
            this.txt姓名.Location = new Point(52, 80);
            this.txt姓名.Name = Resources2.StringTable.GetString2(18258);
            this.txt姓名.Size = new Size(340, 21);
            this.txt姓名.TabIndex = 2;
            // 
            // panelTitle
            // 
            this.panelTitle.aliType = AliType.中;
            this.panelTitle.AllCon = null;
            this.panelTitle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelTitle.BodyNoBackColor = false;
            this.panelTitle.Controls.Add(this.txt手机);
            this.panelTitle.Controls.Add(this.lbl手机);
            this.panelTitle.Controls.Add(this.cb职务);
            this.panelTitle.Controls.Add(this.txt介绍);
            this.panelTitle.Controls.Add(this.lbl介绍);
            this.panelTitle.Controls.Add(this.lbl职务);
            this.panelTitle.Controls.Add(this.txt单位);
            this.panelTitle.Controls.Add(this.lbl单位);
            this.panelTitle.Controls.Add(this.dtp);
            this.panelTitle.Controls.Add(this.lbl生日);
            this.panelTitle.Controls.Add(this.txt姓名);
            this.panelTitle.Controls.Add(this.lbl姓名);
            this.panelTitle.direction = Direction.横向;
            this.panelTitle.Location = new Point(19, 17);
            this.panelTitle.Name = Resources2.StringTable.GetString2(5264);
            this.panelTitle.Size = new Size(408, 310);
            this.panelTitle.TabIndex = 15;
            this.panelTitle.TitleHeight = 32;
            this.panelTitle.TitleText = Resources2.StringTable.GetString2(18280);
            this.panelTitle.内容填充颜色 = Color.FromArgb(255, 255, 255);
            this.panelTitle.字体颜色 = Color.FromArgb(56, 158, 172);
            this.panelTitle.是否自动颜色 = false;
            this.panelTitle.标题填充颜色 = Color.FromArgb(248, 249, 249);
            this.panelTitle.边框颜色 = Color.FromArgb(180, 180, 180);
            // 
            // txt手机
            // 
            this.txt手机.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txt手机.BackColor = Color.White;
            this.txt手机.ForeColor = Color.FromArgb(56, 158, 172);
            this.txt手机.Location = new Point(52, 44);
            this.txt手机.Name = Resources2.StringTable.GetString2(18292);
            this.txt手机.ReadOnly = true;
            this.txt手机.Size = new Size(340, 21);
            this.txt手机.TabIndex = 1;
            // 
            // lbl手机
            // 
            this.lbl手机.AutoSize = true;
            this.lbl手机.BackColor = Color.White;
            this.lbl手机.ForeColor = Color.FromArgb(56, 158, 172);
            this.lbl手机.Location = new Point(11, 48);
            this.lbl手机.Name = Resources2.StringTable.GetString2(3962);
            this.lbl手机.Size = new Size(35, 12);
            this.lbl手机.TabIndex = 20;
            this.lbl手机.Text = Resources2.StringTable.GetString2(17440);
            // 
            // cb职务
            // 
            this.cb职务.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cb职务.ForeColor = Color.FromArgb(56, 158, 172);
            this.cb职务.FormattingEnabled = true;
            this.cb职务.Items.AddRange(new object[] {
                Resources2.StringTable.GetString2(18314),
                Resources2.StringTable.GetString2(18332),
                Resources2.StringTable.GetString2(18350),
                Resources2.StringTable.GetString2(18364),
                Resources2.StringTable.GetString2(18376),
                Resources2.StringTable.GetString2(17680),
                Resources2.StringTable.GetString2(18384),
                Resources2.StringTable.GetString2(18398)});
            this.cb职务.Location = new Point(52, 194);
            this.cb职务.Name = Resources2.StringTable.GetString2(18420);
            this.cb职务.Size = new Size(340, 20);
            this.cb职务.TabIndex = 4;
            // 
            // txt介绍
            // 
            this.txt介绍.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txt介绍.ForeColor = Color.FromArgb(56, 158, 172);
            this.txt介绍.Location = new Point(52, 231);
            this.txt介绍.Multiline = true;
            this.txt介绍.Name = Resources2.StringTable.GetString2(18444);
            this.txt介绍.Size = new Size(340, 66);
            this.txt介绍.TabIndex = 5;
            // 
            // lbl介绍
            // 
            this.lbl介绍.AutoSize = true;
            this.lbl介绍.BackColor = Color.White;
            this.lbl介绍.ForeColor = Color.FromArgb(56, 158, 172);
            this.lbl介绍.Location = new Point(9, 232);
            this.lbl介绍.Name = Resources2.StringTable.GetString2(17780);
            this.lbl介绍.Size = new Size(35, 12);
            this.lbl介绍.TabIndex = 16;
            this.lbl介绍.Text = Resources2.StringTable.GetString2(18466);
            // 
            // lbl职务
            // 
            this.lbl职务.AutoSize = true;
            this.lbl职务.BackColor = Color.White;
            this.lbl职务.ForeColor = Color.FromArgb(56, 158, 172);
            this.lbl职务.Location = new Point(9, 196);
            this.lbl职务.Name = Resources2.StringTable.GetString2(3624);
            this.lbl职务.Size = new Size(35, 12);
            this.lbl职务.TabIndex = 14;
            this.lbl职务.Text = Resources2.StringTable.GetString2(17796);
            // 
            // txt单位
            // 
            this.txt单位.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txt单位.ForeColor = Color.FromArgb(56, 158, 172);
            this.txt单位.Location = new Point(52, 156);
            this.txt单位.Name = Resources2.StringTable.GetString2(18476);
            this.txt单位.Size = new Size(340, 21);
            this.txt单位.TabIndex = 4;
            // 
            // lbl单位
            // 
            this.lbl单位.AutoSize = true;
            this.lbl单位.BackColor = Color.White;
            this.lbl单位.ForeColor = Color.FromArgb(56, 158, 172);
            this.lbl单位.Location = new Point(9, 159);
            this.lbl单位.Name = Resources2.StringTable.GetString2(3680);
            this.lbl单位.Size = new Size(35, 12);
            this.lbl单位.TabIndex = 11;
            this.lbl单位.Text = Resources2.StringTable.GetString2(18498);
            // 
            // dtp
            // 
            this.dtp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dtp.CalendarForeColor = Color.FromArgb(56, 158, 172);
            this.dtp.CalendarTitleForeColor = Color.FromArgb(56, 158, 172);
            this.dtp.CalendarTrailingForeColor = Color.FromArgb(56, 158, 172);
            this.dtp.Location = new Point(52, 117);
            this.dtp.Name = Resources2.StringTable.GetString2(18508);
            this.dtp.Size = new Size(340, 21);
            this.dtp.TabIndex = 3;
            // 
            // lbl生日
            // 
            this.lbl生日.AutoSize = true;
            this.lbl生日.BackColor = Color.White;
            this.lbl生日.ForeColor = Color.FromArgb(56, 158, 172);
            this.lbl生日.Location = new Point(11, 123);
            this.lbl生日.Name = Resources2.StringTable.GetString2(8740);
            this.lbl生日.Size = new Size(35, 12);
            this.lbl生日.TabIndex = 9;
            this.lbl生日.Text = Resources2.StringTable.GetString2(18544);
            // 
            // ProfileEditForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(235, 240, 242);
            this.ClientSize = new Size(443, 397);
            this.Controls.Add(this.panelTitle);
            this.Controls.Add(this.btnOK);
            this.Name = Resources2.StringTable.GetString2(18554);
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Resources2.StringTable.GetString2(10864);
            this.panelTitle.ResumeLayout(false);
            this.panelTitle.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private sealed class ReplyState
        {
            public string msg;
            public bool isSendOK;

            /// <summary>
            /// msg is set before isSendOK, so the waiting loop never sees the flag without the
            /// reply text.
            /// </summary>
            internal void OnReceive(MsgDat t)
            {
                msg = t.dat;
                isSendOK = true;
            }
        }
    }
}
