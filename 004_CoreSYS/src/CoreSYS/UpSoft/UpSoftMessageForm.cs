/*
 * Shows a notice dialog: it downloads a remote document, shows it in a read-only rich text box,
 * and lets the user snooze the notice by saving a future time to the UpTimeLog passed in. The
 * UpTimeLog constructor builds the controls through StartForm, saves a time one day in the past,
 * then fetches and loads the document through LoadUrl. Button1_Click reads the combo box choice to
 * decide whether to push the saved time forward one or seven days before closing. ButtonOK_Click
 * asks for confirmation and sets isOK before closing.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using CoreNet;
using Ui.Captions;

namespace CoreSYS.UpSoft
{
    public partial class UpSoftMessageForm : Form
    {
        /// <summary>
        /// Log passed to the UpTimeLog constructor; Button1_Click writes its time and saves it. The
        /// parameterless constructor leaves it unset.
        /// </summary>
        private UpTimeLog UPSOFT;
        /// <summary>
        /// Set to true only by ButtonOK_Click after the confirmation box returns true, so a caller
        /// can read it once the form closes.
        /// </summary>
        public bool isOK;
        private System.ComponentModel.IContainer components = null;
        private Panel headerPanel;
        private Label label;
        private RichTextBox richTextBox;
        private CaptionPanel unPanel;
        private Button Button2;
        private Button Button1;
        private ComboBox comboBox;
        private Label labelMessage;

        /// <summary>
        /// Builds the controls only: no document is loaded and the combo box keeps SelectedIndex
        /// -1, so Button1_Click matches no branch and just closes.
        /// </summary>
        public UpSoftMessageForm()
        {
            StartForm();
        }

        public UpSoftMessageForm(UpTimeLog ut)
        {
            // Must come first: LoadUrl writes into richTextBox, and SelectedIndex = 0 needs the
            // three items that StartForm adds.
            StartForm();
            //
            ut.time = new Time(DateTime.Now.AddDays(-1));
            //
            ut.Save();
            //
            UPSOFT = ut;
            //
            LoadUrl("aHR0cHM6Ly9tbWdyb3VwLmNjL0VycmVyL05vdGljZS9pbmRleC5odG1s");
            //
            comboBox.SelectedIndex = 0;
            //
            richTextBox.LinkClicked += delegate (object a, LinkClickedEventArgs b) { if (IsWebLink(b.LinkText)) OSEnvironment.OpenUrl(b.LinkText); };
        }

        /// <summary>
        /// Only absolute URIs with an http or https scheme pass. Relative text and other schemes
        /// such as file or mailto return false, so the LinkClicked handler ignores them.
        /// </summary>
        private static bool IsWebLink(string link)
        {
            Uri uri;
            return Uri.TryCreate(link, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Builds the last path segment by walking backwards and prepending characters until the
        /// first '/' from the end. For example, "a/b/c.html" gives "c.html". A string with no '/'
        /// comes back whole, and one ending in '/' gives "".
        /// </summary>
        private string GetFileName(string inputUrl)
        {
            string fileName = "";
            for (int i = inputUrl.Length - 1; i >= 0; i--)
            {
                if (inputUrl[i] == '/') break;
                //
                fileName = inputUrl[i] + fileName;
            }
            return fileName;
        }

        /// <summary>
        /// Downloads into "&lt;name&gt;.temp" in the directory from OSEnvironment, and only on
        /// success replaces the final file. Because of this, a failed download leaves any earlier
        /// copy in place, and that copy is still shown.
        /// </summary>
        private void LoadUrl(string inputUrl)
        {
            string DirPath = OSEnvironment.GetDir(OSEnvironment.RunPath_Dir());
            string fileName = GetFileName(inputUrl);
            string filePathTemp = DirPath + "/" + fileName + ".temp";
            string fileFinish = DirPath + "/" + fileName;
            //
            HttpClient http = new HttpClient();
            // Get_File's boolean result decides between promoting the temp file and discarding it.
            if (http.Get_File(inputUrl, filePathTemp))
            {
                // File.Delete does not throw when the file is missing, and File.Move fails if the
                // target exists, so the old copy is removed first.
                File.Delete(fileFinish);
                //
                File.Move(filePathTemp, fileFinish);
            }
            else File.Delete(filePathTemp);
            //
            if (File.Exists(fileFinish)) richTextBox.LoadFile(fileFinish);
        }

        /// <summary>
        /// Closes the form only if the confirmation box returns true; otherwise the form stays open
        /// and isOK keeps its value.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            if (OSEnvironment.ShowBox("若要選擇一天內不要提示,請\r\n請選擇「一週內不要提示」.", "警告訊息選項"))
            {
                isOK = true;
                this.Close();
            }
        }

        /// <summary>
        /// Index 0 changes nothing here, so the past time saved by the constructor stands. Index 1
        /// saves now plus one day and index 2 saves now plus seven days. Any other index just
        /// closes.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            if (comboBox.SelectedIndex == 1)
            {
                UPSOFT.time = new Time(DateTime.Now.AddDays(1));
                UPSOFT.Save();
            }
            else if (comboBox.SelectedIndex == 2)
            {
                UPSOFT.time = new Time(DateTime.Now.AddDays(7));
                UPSOFT.Save();
            }
            this.Close();
        }

        /// <summary>
        /// Designer-style setup. The container layouts are suspended while sizes and positions are
        /// set, then resumed at the end so layout runs once.
        /// </summary>
        private void StartForm()
        {
            headerPanel = new Panel();
            label = new Label();
            Button2 = new Button();
            comboBox = new ComboBox();
            Button1 = new Button();
            unPanel = new CaptionPanel();
            richTextBox = new RichTextBox();
            labelMessage = new Label();
            headerPanel.SuspendLayout();
            unPanel.SuspendLayout();
            this.SuspendLayout();
            //
            headerPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            headerPanel.BackColor = System.Drawing.Color.DodgerBlue;
            headerPanel.Controls.Add(this.label);
            // Placed at (-1,-1) and 667 wide against a 658-wide client area, so the blue header
            // overhangs the form's top and side edges.
            headerPanel.Location = new System.Drawing.Point(-1, -1);
            headerPanel.Name = "headerPanel";
            headerPanel.Size = new System.Drawing.Size(667, 70);
            headerPanel.TabIndex = 8;
            //
            label.Anchor = System.Windows.Forms.AnchorStyles.Top;
            label.AutoSize = true;
            label.BackColor = System.Drawing.Color.DodgerBlue;
            label.Font = new System.Drawing.Font("微軟正黑體", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            label.ForeColor = System.Drawing.Color.White;
            label.Location = new System.Drawing.Point(175, 25);
            label.Name = "label";
            label.Size = new System.Drawing.Size(340, 21);
            label.TabIndex = 0;
            label.Text = "通知訊息　畫面";
            //
            Button2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            Button2.Location = new System.Drawing.Point(572, 496);
            Button2.Name = "button";
            Button2.Size = new System.Drawing.Size(74, 42);
            Button2.TabIndex = 31;
            Button2.Text = "OK";
            Button2.UseVisualStyleBackColor = true;
            Button2.Click += new System.EventHandler(this.ButtonOK_Click);
            //
            comboBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBox.Font = new System.Drawing.Font("微軟正黑體", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            comboBox.FormattingEnabled = true;
            comboBox.ItemHeight = 33;
            comboBox.Items.AddRange(new object[] {
                "關閉此訊息視窗，一天後再顯示一次",
                "不要在一天內顯示訊息通知以下訊息",
                "不要在一週內顯示訊息通知以下訊息"});
            comboBox.Location = new System.Drawing.Point(12, 499);
            comboBox.Name = "comboBox";
            comboBox.Size = new System.Drawing.Size(157, 41);
            comboBox.TabIndex = 33;
            //
            Button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            // Starts at x = 169, which is the combo box's left edge of 12 plus its width of 157,
            // so the two sit flush.
            Button1.Location = new System.Drawing.Point(169, 498);
            Button1.Name = "button";
            Button1.Size = new System.Drawing.Size(74, 43);
            Button1.TabIndex = 32;
            Button1.Text = "Next";
            Button1.UseVisualStyleBackColor = true;
            Button1.Click += new System.EventHandler(this.Button1_Click);

            // 取盤區與位置設定
            unPanel.SetRenderMode(Ui.Styles.DrawStyle.Line);
            unPanel.SetContent(this.richTextBox);
            unPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            unPanel.SetSkipChildren(false);
            unPanel.Controls.Add(this.richTextBox);
            unPanel.SetState(PanelState.only_line);
            unPanel.Location = new System.Drawing.Point(12, 82);
            unPanel.Name = "panel";
            unPanel.Size = new System.Drawing.Size(634, 400);
            unPanel.TabIndex = 30;
            unPanel.SetHeaderHeight(0);
            unPanel.SetCaptionText("");
            unPanel.SetBodyColor(Color.FromArgb(250, 250, 250));
            unPanel.SetTextColor(Color.FromArgb(0, 0, 0));
            unPanel.SetRenderChildren(false);
            unPanel.SetHeaderColor(Color.FromArgb(240, 240, 240));
            unPanel.SetBorderColor(Color.FromArgb(180, 180, 180));
            //
            richTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            richTextBox.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            richTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            richTextBox.ForeColor = System.Drawing.Color.Green;
            // Offset by 1 and sized 632x398 inside the 634x400 panel, leaving a one-pixel margin
            // on every side where the panel's border line shows.
            richTextBox.Location = new System.Drawing.Point(1, 1);
            richTextBox.Name = "richTextBox";
            richTextBox.ReadOnly = true;
            richTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            richTextBox.Size = new System.Drawing.Size(632, 398);
            richTextBox.TabIndex = 29;
            richTextBox.Text = "";
            //
            labelMessage.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            labelMessage.AutoSize = true;
            labelMessage.Font = new System.Drawing.Font("微軟正黑體", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            labelMessage.ForeColor = System.Drawing.Color.Maroon;
            labelMessage.Location = new System.Drawing.Point(295, 508);
            labelMessage.Name = "label";
            labelMessage.Size = new System.Drawing.Size(269, 20);
            labelMessage.TabIndex = 34;
            labelMessage.Text = "";
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(658, 552);
            // WinForms stacks controls in the order they are added, earliest on top, so
            // headerPanel, added last, lies beneath every other control.
            this.Controls.Add(labelMessage);
            this.Controls.Add(Button1);
            this.Controls.Add(comboBox);
            this.Controls.Add(Button2);
            this.Controls.Add(unPanel);
            this.Controls.Add(headerPanel);
            this.Name = "FlowLayoutPanelDemo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "使用代碼授權通知";
            TopMost = true;
            headerPanel.ResumeLayout(false);
            headerPanel.PerformLayout();
            unPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The components container is disposed only on an explicit dispose (disposing true). The
        /// child controls are disposed through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (components != null)
            {
                if (disposing)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
