// Stand-in for Ookii.Dialogs (VistaFolderBrowserDialog, ProgressDialog): the members that
// NorvaFen.Dop/DialogHelper call, over WinForms' FolderBrowserDialog and a small form that runs
// the work on a BackgroundWorker.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ookii.Dialogs
{
    /// <summary>Folder picker: hands on to FolderBrowserDialog.</summary>
    public class VistaFolderBrowserDialog
    {
        public string Description { get; set; } = "";
        public string SelectedPath { get; set; } = "";
        public bool ShowNewFolderButton { get; set; } = true;
        /// <summary>
        /// This has no effect in this stub. In Ookii it shows Description in the title bar instead
        /// of above the folder tree.
        /// </summary>
        public bool UseDescriptionForTitle { get; set; }

        public DialogResult ShowDialog()
        {
            using (var box = new FolderBrowserDialog())
            {
                box.Description = Description;
                box.SelectedPath = SelectedPath;
                box.ShowNewFolderButton = ShowNewFolderButton;
                DialogResult r = box.ShowDialog();
                if (r == DialogResult.OK) SelectedPath = box.SelectedPath;
                return r;
            }
        }
    }

    /// <summary>Modal progress window; DoWork runs on a BackgroundWorker and the window closes when it ends.</summary>
    public class ProgressDialog : Component
    {
        readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        Form form;
        Label text, description;
        ProgressBar bar;
        Button cancel;
        Exception error;

        public ProgressDialog() { }
        public ProgressDialog(IContainer container) { container?.Add(this); }

        public string WindowTitle { get; set; } = "";
        public string Text { get; set; } = "";
        public string Description { get; set; } = "";
        /// <summary>
        /// This is ignored in this stub, while Ookii's dialog shows an estimate of the time left.
        /// </summary>
        public bool ShowTimeRemaining { get; set; }
        public bool ShowCancelButton { get; set; } = true;
        public string CancellationText { get; set; } = "";
        public bool CancellationPending => worker.CancellationPending;

        public event DoWorkEventHandler DoWork;

        public void ReportProgress(int percentProgress, string text, string description)
        {
            worker.ReportProgress(percentProgress, new[] { text, description });
        }

        public void ShowDialog() { ShowDialog(null); }

        public void ShowDialog(IWin32Window owner)
        {
            form = new Form { Text = WindowTitle, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false,
                              StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(380, 120), ShowInTaskbar = false };
            text = new Label { Left = 12, Top = 10, Width = 356, Text = Text };
            description = new Label { Left = 12, Top = 32, Width = 356, Text = Description };
            bar = new ProgressBar { Left = 12, Top = 56, Width = 356, Height = 18 };
            cancel = new Button { Left = 288, Top = 84, Width = 80, Text = "取消", Visible = ShowCancelButton };
            cancel.Click += (a, b) => Cancel();
            form.Controls.AddRange(new Control[] { text, description, bar, cancel });
            form.FormClosing += (a, b) => { if (worker.IsBusy) { b.Cancel = true; Cancel(); } };
            worker.DoWork += OnDoWork;
            worker.ProgressChanged += OnProgress;
            worker.RunWorkerCompleted += OnCompleted;
            form.Shown += (a, b) => worker.RunWorkerAsync();
            error = null;
            try { form.ShowDialog(owner); }
            finally
            {
                worker.DoWork -= OnDoWork;
                worker.ProgressChanged -= OnProgress;
                worker.RunWorkerCompleted -= OnCompleted;
                form.Dispose();
                form = null;
            }
            // An exception of DoWork comes out of ShowDialog, on the caller's thread.
            if (error != null) throw new System.Reflection.TargetInvocationException(error);
        }

        void Cancel()
        {
            worker.CancelAsync();
            if (!string.IsNullOrEmpty(CancellationText)) description.Text = CancellationText;
            cancel.Enabled = false;
        }

        void OnDoWork(object sender, DoWorkEventArgs e) { DoWork?.Invoke(this, e); }

        void OnProgress(object sender, ProgressChangedEventArgs e)
        {
            bar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
            var t = (string[])e.UserState;
            if (t[0] != null) text.Text = t[0];
            if (t[1] != null && !worker.CancellationPending) description.Text = t[1];
        }

        void OnCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            error = e.Error;
            form.Close();
        }
    }
}
