using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TimerWindow
{
    internal class CountdownForm : Form
    {
        public delegate void CloseAction();
        public delegate bool ContinueTickHandler(int count);
        public delegate void TickHandler(int count);

        private Timer timer;
        private int interval;
        private int endCount;
        public static CloseAction PendingClose;
        private int tickCount;
        private IContainer components;

        public event ContinueTickHandler ContinueCheck;
        public event TickHandler Tick;

        private void Timer_Tick(object sender, EventArgs e)
        {
            tickCount++;
            // A true return from ContinueCheck means stop now: the count jumps to endCount and the
            // end path runs on this tick.
            if (ContinueCheck != null && ContinueCheck(tickCount))
            {
                tickCount = endCount;
            }
            if (tickCount >= endCount)
            {
                // Stop the timer first so a slow handler or the close below cannot let another
                // tick reach this branch a second time.
                this.timer.Enabled = false;
                if (Tick != null)
                {
                    Tick(tickCount);
                }
                this.Close();
                if (PendingClose != null)
                {
                    // PendingClose is static and shared by every instance; clearing it after the
                    // call makes it run once and not again for the next window.
                    PendingClose();
                    PendingClose = null;
                }
            }
        }

        private void CountdownForm_Load(object sender, EventArgs e)
        {
        }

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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(187, 82);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = Resources2.StringTable.GetString2(62572);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = Resources2.StringTable.GetString2(62592);
            this.Load += new System.EventHandler(this.CountdownForm_Load);
            this.ResumeLayout(false);
        }
    }
}
