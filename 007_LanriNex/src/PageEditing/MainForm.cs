/*
 * Hosts an explorer control bound to one script host's source folder, and maps keyboard shortcuts
 * to explorer actions. LoadProject must run before any listing callback, because both callbacks
 * read the scriptHost field it sets.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace PageEditing
{
	internal class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Carries the page built in LoadAssemblyItems into a callback that runs later.
		/// </summary>
		private sealed class PageLoader
		{
			public RalvoDor.ItemPage page;

			internal void AdvancePage()
			{
				// Resets the list view to its main page, so NextPage moves on from there.
				AppLauncher.AppLauncherControl.Instance.ItemListView.page = AppLauncher.AppLauncherControl.Instance.ItemListView.mainPage;
				AppLauncher.AppLauncherControl.Instance.ItemListView.NextPage(page);
			}
		}
		private SkyLoader.ScriptHost scriptHost;
		private System.ComponentModel.IContainer components;
		private ControlShell.ExplorerControl explorerControl;
		/// <summary>
		/// Gets keys before the focused child control because InitializeComponent sets KeyPreview.
		/// </summary>
		private void OnFormKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.S && e.Control)
			{
				// Ctrl+S saves the current file, and Ctrl+Shift+S clears the modified marks
				// instead.
				if (!e.Shift)
				{
					this.explorerControl.SaveCurrentFile();
				}
				else
				{
					this.explorerControl.ClearModifiedMarks();
				}
			}
			if (e.KeyCode == System.Windows.Forms.Keys.F5)
			{
				this.explorerControl.RefreshFileList(null, null);
			}
			if (e.KeyCode == System.Windows.Forms.Keys.F6)
			{
				this.explorerControl.RefreshFileListFromCache(null, null);
			}
		}
		public void LoadProject(SkyLoader.ScriptHost a)
		{
			this.scriptHost = a;
			string text = CoreSYS.OSEnvironment.GetDirName(this.scriptHost.SourcePath);
			base.Text = string.Format(Resources2.StringTable.GetString2(20006), text, Resources2.StringTable.GetString2(20028));
			this.explorerControl.SetRootPath(this.scriptHost.SourcePath);
		}
		/// <summary>
		/// Ignores the argument and compiles the host's sources.
		/// </summary>
		private List<ItemModel.ItemRecord> GetCompiledItems(string a)
		{
			return this.scriptHost.CompileSources();
		}
		private List<ItemModel.ItemRecord> LoadAssemblyItems(string a)
		{
			MainForm.PageLoader pageLoader = new MainForm.PageLoader();
			List<ItemModel.ItemRecord> list = new List<ItemModel.ItemRecord>();
			list = this.scriptHost.LoadAssemblies();
			// An empty load builds a page from the source path and attaches it to this host's list
			// entries.
			if (list.Count == 0)
			{
				pageLoader.page = this.scriptHost.LoadContext.BuildPage(this.scriptHost.SourcePath, null);
				using (List<RalvoDor.ItemBase>.Enumerator enumerator = AppLauncher.AppLauncherControl.Instance.ItemListView.page.Items.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						RalvoDor.ItemBase current = enumerator.Current;
						// A reference comparison, so only entries tagged with this exact host
						// instance get updated.
						if (current.tag is SkyLoader.ScriptHost && (object)(current.tag as SkyLoader.ScriptHost) == (object)this.scriptHost)
						{
							current.icoColor = null;
							current.bodyPage = pageLoader.page;
						}
					}
				}
				// Queues the navigation with a value of 100 rather than running it inline.
				LanveRix.CadUtil.Exp.eve.sRun.AddFunOne(new LanriNex.Engine.Exp.SleepRun.RunFun(pageLoader.AdvancePage), 100);
			}
			return list;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			System.Resources.ResourceManager componentResourceManager = new CoreUI.Properties.BlankResourceManager(typeof(MainForm).FullName, typeof(MainForm).Assembly);
			this.explorerControl = new ControlShell.ExplorerControl();
			this.SuspendLayout();
			this.explorerControl.Dock = DockStyle.Fill;
			this.explorerControl.Location = new System.Drawing.Point(0, 0);
			this.explorerControl.Name = Resources2.StringTable.GetString2(20054);
			this.explorerControl.Size = new System.Drawing.Size(903, 597);
			this.explorerControl.TabIndex = 5;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(903, 597);
			this.Controls.Add(this.explorerControl);
			this.Icon = (System.Drawing.Icon)componentResourceManager.GetObject(Resources2.StringTable.GetString2(16478));
			this.KeyPreview = true;
			this.Name = Resources2.StringTable.GetString2(20088);
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = Resources2.StringTable.GetString2(20124);
			this.ResumeLayout(false);
		}
		static MainForm()
		{
		}
		/// <summary>
		/// 应用编辑窗口：刷新（F5）编译源码列出错误，重载（F6）重新载入应用并打开它的页面
		/// </summary>
		public MainForm()
		{
			// The handlers are wired after InitializeComponent, because explorerControl is created
			// there.
			this.InitializeComponent();
			this.KeyDown += this.OnFormKeyDown;
			this.explorerControl.AddListingRequested(this.GetCompiledItems);
			this.explorerControl.AddRefreshRequested(this.LoadAssemblyItems);
		}
	}
}
