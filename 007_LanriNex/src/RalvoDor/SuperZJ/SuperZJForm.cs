/*
 * A dialog for building and editing an ordered list of MoveBase items, drawn and selected on a
 * ZJDraw canvas (zjDraw). The constructor loads the list from the ZJConf it is given. Each toolbar
 * button opens a type-specific config dialog bound to the shared zdop and appends the result. A
 * context menu, raised by the canvas, edits, deletes or copies the selected item. Lists can be
 * saved to or loaded from .dtg files, or restored from defConfig. Confirming with button16 turns
 * the list into okconf and closes the form, so callers read okconf after the dialog returns.
 */
using App.Dialogs.Cutting;
using App.Dialogs.Distance;
using App.Dialogs.Jzd;
using App.Dialogs.Move1;
using App.Dialogs.Muil;
using App.Dialogs.Zj2;
using App.Dialogs.Zj3;
using CoreUI;
using Resources2;
using RalvoDor._3输出.导航.MapForm;
using BellaLor;
using LanriNex.CADBase.Tool.ZJDraw.CuttingMoveConf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TDQQ.s9.ZDTConfig;

namespace RalvoDor.SuperZJ
{
	public class SuperZJForm : Form
	{
		/// <summary>
		/// Map-cache operation handed to every config dialog through ApplyOperation, SetMapSource
		/// or LoadMapCache, so all dialogs work against the same source.
		/// </summary>
		private zdCachOp zdop;

		/// <summary>
		/// Path of a saved configuration. When it is non-null the restore button (button1) is
		/// shown, and button1_Click reads this file.
		/// </summary>
		private string defConfig;

		/// <summary>
		/// Stays null unless button16 succeeds, so a null value after the dialog closes means the
		/// user did not confirm.
		/// </summary>
		public ZJConf okconf;

		/// <summary>
		/// InitializeComponent must run first, because the title and button1 are only touched after
		/// the controls exist. conf is dereferenced unconditionally, so it must not be null. The
		/// canvas handlers are subscribed last, after the items have been assigned.
		/// </summary>
		public SuperZJForm(zdCachOp zdop, ZJConf conf, string defConfig = null, string title = null)
		{
			this.zdop = zdop;
			InitializeComponent();
			if (title != null)
			{
				this.Text = title;
			}
			this.defConfig = defConfig;
			if (defConfig != null)
			{
				button1.Visible = true;
			}
			this.zjDraw.InitializeDefaults();
			zjDraw.Items = conf.ToMoveBaseList();
			zjDraw.Refresh();
			zjDraw.OnUpZJEvent += this.zjDraw_OnUpZJEvent;
			zjDraw.OnDoubleClickEvent += this.ZjDraw_OnDoubleClickEvent;
		}

		/// <summary>
		/// The item argument is ignored: the menu handlers act on zjDraw.SelectedItem instead. The
		/// menu opens at the screen cursor position, shifted 15 pixels down.
		/// </summary>
		private void zjDraw_OnUpZJEvent(MoveBase a)
		{
			this.contextMenuStrip1.Show(Control.MousePosition.X, Control.MousePosition.Y + 15);
		}

		/// <summary>
		/// Reuses the edit handler, passing null sender and args, which that handler never reads.
		/// </summary>
		private void ZjDraw_OnDoubleClickEvent(MoveBase a)
		{
			this.editToolStripMenuItem_Click(null, null);
		}

		/// <summary>
		/// Every add handler follows the same pattern: seed the dialog with a fresh default config,
		/// show it modally, and append its result only when the dialog's confirmation flag is set.
		/// A cancelled dialog leaves Items unchanged.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			Move1ConfigForm move1Form = new Move1ConfigForm();
			move1Form.SetMapSource(this.zdop);
			move1Form.SetMove1Config(new Move1Config());
			move1Form.ShowDialog(this);
			if (move1Form.ConfirmedClose)
			{
				this.zjDraw.Items.Add(move1Form.GetMove1Config());
				this.zjDraw.Refresh();
			}
		}

		private void button30_Click(object sender, EventArgs e)
		{
			MultiMoveForm moveMuilForm = new MultiMoveForm();
			moveMuilForm.ApplyOperation(this.zdop);
			moveMuilForm.SetConfig(new MoveMuilConfig());
			moveMuilForm.ShowDialog(this);
			if (moveMuilForm.Confirmed)
			{
				this.zjDraw.Items.Add(moveMuilForm.GetConfig());
				this.zjDraw.Refresh();
			}
		}

		private void button31_Click(object sender, EventArgs e)
		{
			MoveForm moveJZDForm = new MoveForm();
			moveJZDForm.ApplyOperation(this.zdop);
			moveJZDForm.SetConfig(new MoveJZDConfig());
			moveJZDForm.ShowDialog(this);
			if (moveJZDForm.Confirmed)
			{
				this.zjDraw.Items.Add(moveJZDForm.GetConfig());
				this.zjDraw.Refresh();
			}
		}

		/// <summary>
		/// The confirmation flag differs per dialog (here DisConfigConfirmed, elsewhere
		/// ConfirmedClose, Confirmed or Accepted), so the right property must be checked for each
		/// type.
		/// </summary>
		private void button5_Click(object sender, EventArgs e)
		{
			MoveDisConfigForm moveDisForm = new MoveDisConfigForm();
			moveDisForm.SetMapSource(this.zdop);
			moveDisForm.SetMoveDisConfig(new MoveDisConfig());
			moveDisForm.ShowDialog(this);
			if (moveDisForm.DisConfigConfirmed)
			{
				this.zjDraw.Items.Add(moveDisForm.GetMoveDisConfig());
				this.zjDraw.Refresh();
			}
		}

		private void button7_Click(object sender, EventArgs e)
		{
			MoveConfigForm moveZJ2Form = new MoveConfigForm();
			moveZJ2Form.ApplyOperation(this.zdop);
			moveZJ2Form.SetConfig(new MoveZJ2Config());
			moveZJ2Form.ShowDialog(this);
			if (moveZJ2Form.Confirmed)
			{
				this.zjDraw.Items.Add(moveZJ2Form.GetConfig());
				this.zjDraw.Refresh();
			}
		}

		private void button12_Click(object sender, EventArgs e)
		{
			MoveMapForm moveZJ3Form = new MoveMapForm();
			moveZJ3Form.ApplyOperation(this.zdop);
			moveZJ3Form.SetConfig(new MoveZJ3Config());
			moveZJ3Form.ShowDialog(this);
			if (moveZJ3Form.Accepted)
			{
				this.zjDraw.Items.Add(moveZJ3Form.GetConfig());
				this.zjDraw.Refresh();
			}
		}

		/// <summary>
		/// An empty list is refused with a bubble on button16. Otherwise a fresh ZJConf is built
		/// from the current canvas items before closing.
		/// </summary>
		private void button16_Click(object sender, EventArgs e)
		{
			if (this.zjDraw.Items.Count == 0)
			{
				UiHelper.qpk气泡框(this.button16, StringTable.GetString2(21806));
				return;
			}
			this.okconf = new ZJConf();
			this.okconf.FromMoveBaseList(this.zjDraw.Items);
			this.Close();
		}

		/// <summary>
		/// A null result from reading defConfig is treated as a missing file and reported with its
		/// path. The user must confirm before the whole current list is replaced.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			ZJConf zjconf = FileUtil.wjddx文件到对象<ZJConf>(this.defConfig);
			if (zjconf == null)
			{
				UiHelper.qpk气泡框(this.button1, "还原配置文件失败，该文件不存在？可能该文件已被删除！" + this.defConfig);
				return;
			}
			if (!UiHelper.sfk是否框("你将还原到保存的配置，还原后当前配置将被替换成保存的配置，你确定要还原吗？" + this.defConfig))
			{
				return;
			}
			this.zjDraw.Items = zjconf.ToMoveBaseList();
			this.zjDraw.Refresh();
			UiHelper.qpk气泡框(this.button1, "还原配置成功，文件路径：" + this.defConfig);
		}

		/// <summary>
		/// An empty path means the file dialog was cancelled. Any exception while reading or
		/// converting the file is caught and reported. Both bubbles here anchor on button30.
		/// </summary>
		private void buttonOpen_Click(object sender, EventArgs e)
		{
			string text = FileUtil.dkwj打开文件对话框("选择一个配置文件", this.Text, "气滓配置机械化施工轨迹文件(*.dtg)|*.dtg");
			if (text == "")
			{
				return;
			}
			try
			{
				ZJConf zjconf = FileUtil.wjddx文件到对象<ZJConf>(text);
				if (UiHelper.sfk是否框("你将还原到保存的配置，还原后当前配置将被替换成保存的配置，你确定要还原吗？" + text))
				{
					this.zjDraw.Items = zjconf.ToMoveBaseList();
					this.zjDraw.Refresh();
					UiHelper.qpk气泡框(this.button30, "加载配置文件成功，并已应用！");
				}
			}
			catch (Exception)
			{
				UiHelper.qpk气泡框(this.button30, "读取文件失败");
			}
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			// The suggested file name is the form title followed by a timestamp-based name built
			// from DateTime.Now.
			string text = FileUtil.bcwj保存文件对话框("请你选择一个保存方案文件路径", this.Text, "气滓配置机械化施工轨迹文件(*.dtg)|*.dtg", this.Text + SkyExtensions.get年月日时分秒文件名(DateTime.Now), "");
			if (text == "")
			{
				return;
			}
			ZJConf zjconf = new ZJConf();
			zjconf.FromMoveBaseList(this.zjDraw.Items);
			// The boolean result of writing the file chooses between the success and failure
			// messages, both shown on button4.
			if (FileUtil.dxdwj对象到文件<ZJConf>(zjconf, text))
			{
				UiHelper.qpk气泡框(this.button4, StringTable.GetString2(21960));
				return;
			}
			UiHelper.qpk气泡框(this.button4, StringTable.GetString2(21972));
		}

		/// <summary>
		/// Dispatches on the runtime type of the selected item. The dialog receives the live
		/// object, but on confirmation only 注记 and 定位 are copied back from the returned config
		/// before the canvas is redrawn. A null selection, or a type with no branch such as
		/// TableConfig, opens nothing.
		/// </summary>
		private void editToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MoveBase selZJ = this.zjDraw.SelectedItem;
			if (selZJ is Move1Config)
			{
				Move1Config config = selZJ as Move1Config;
				Move1ConfigForm move1Form = new Move1ConfigForm();
				move1Form.SetMapSource(this.zdop);
				move1Form.SetMove1Config(config);
				move1Form.ShowDialog(this);
				if (move1Form.ConfirmedClose)
				{
					Move1Config move1Config = move1Form.GetMove1Config();
					config.注记 = move1Config.注记;
					config.定位 = move1Config.定位;
					this.zjDraw.Refresh();
					return;
				}
			}
			else if (selZJ is MoveMuilConfig)
			{
				MoveMuilConfig moveMuilConfig = selZJ as MoveMuilConfig;
				MultiMoveForm moveMuilForm = new MultiMoveForm();
				moveMuilForm.ApplyOperation(this.zdop);
				moveMuilForm.SetConfig(moveMuilConfig);
				moveMuilForm.ShowDialog(this);
				if (moveMuilForm.Confirmed)
				{
					MoveMuilConfig moveMuilConfig2 = moveMuilForm.GetConfig();
					moveMuilConfig.注记 = moveMuilConfig2.注记;
					moveMuilConfig.定位 = moveMuilConfig2.定位;
					this.zjDraw.Refresh();
					return;
				}
			}
			else if (selZJ is MoveJZDConfig)
			{
				MoveJZDConfig moveJZDConfig = selZJ as MoveJZDConfig;
				MoveForm moveJZDForm = new MoveForm();
				moveJZDForm.ApplyOperation(this.zdop);
				moveJZDForm.SetConfig(moveJZDConfig);
				moveJZDForm.ShowDialog(this);
				if (moveJZDForm.Confirmed)
				{
					MoveJZDConfig moveJZDConfig2 = moveJZDForm.GetConfig();
					moveJZDConfig.注记 = moveJZDConfig2.注记;
					moveJZDConfig.定位 = moveJZDConfig2.定位;
					this.zjDraw.Refresh();
					return;
				}
			}
			else if (selZJ is MoveDisConfig)
			{
				MoveDisConfig moveDisConfig = selZJ as MoveDisConfig;
				MoveDisConfigForm moveDisForm = new MoveDisConfigForm();
				moveDisForm.SetMapSource(this.zdop);
				moveDisForm.SetMoveDisConfig(moveDisConfig);
				moveDisForm.ShowDialog(this);
				if (moveDisForm.DisConfigConfirmed)
				{
					MoveDisConfig moveDisConfig2 = moveDisForm.GetMoveDisConfig();
					moveDisConfig.注记 = moveDisConfig2.注记;
					moveDisConfig.定位 = moveDisConfig2.定位;
					this.zjDraw.Refresh();
					return;
				}
			}
			else if (selZJ is MoveZJ2Config)
			{
				MoveZJ2Config moveZJ2Config = selZJ as MoveZJ2Config;
				MoveConfigForm moveZJ2Form = new MoveConfigForm();
				moveZJ2Form.ApplyOperation(this.zdop);
				moveZJ2Form.SetConfig(moveZJ2Config);
				moveZJ2Form.ShowDialog(this);
				if (moveZJ2Form.Confirmed)
				{
					MoveZJ2Config moveZJ2Config2 = moveZJ2Form.GetConfig();
					moveZJ2Config.注记 = moveZJ2Config2.注记;
					moveZJ2Config.定位 = moveZJ2Config2.定位;
					this.zjDraw.Refresh();
					return;
				}
			}
			else if (selZJ is MoveZJ3Config)
			{
				MoveZJ3Config moveZJ3Config = selZJ as MoveZJ3Config;
				MoveMapForm moveZJ3Form = new MoveMapForm();
				moveZJ3Form.ApplyOperation(this.zdop);
				moveZJ3Form.SetConfig(moveZJ3Config);
				moveZJ3Form.ShowDialog(this);
				if (moveZJ3Form.Accepted)
				{
					MoveZJ3Config moveZJ3Config2 = moveZJ3Form.GetConfig();
					moveZJ3Config.注记 = moveZJ3Config2.注记;
					moveZJ3Config.定位 = moveZJ3Config2.定位;
					this.zjDraw.Refresh();
					return;
				}
			}
		}

		/// <summary>
		/// The selection is cleared after removal, so the canvas no longer points at an item that
		/// is not in Items.
		/// </summary>
		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.zjDraw.Items.Remove(this.zjDraw.SelectedItem);
			this.zjDraw.SelectedItem = null;
			this.zjDraw.Refresh();
		}

		/// <summary>
		/// Returns the type-specific Copy for seven known MoveBase subtypes, tested in the order
		/// shown. For any other type, or for null, it returns null.
		/// </summary>
		private MoveBase Copy(MoveBase sc)
		{
			if (sc is Move1Config)
			{
				return (sc as Move1Config).Copy();
			}
			if (sc is MoveMuilConfig)
			{
				return (sc as MoveMuilConfig).Copy();
			}
			if (sc is MoveZJ2Config)
			{
				return (sc as MoveZJ2Config).Copy();
			}
			if (sc is MoveZJ3Config)
			{
				return (sc as MoveZJ3Config).Copy();
			}
			if (sc is TableConfig)
			{
				return (sc as TableConfig).Copy();
			}
			if (sc is MoveDisConfig)
			{
				return (sc as MoveDisConfig).Copy();
			}
			if (sc is MoveJZDConfig)
			{
				return (sc as MoveJZDConfig).Copy();
			}
			return null;
		}

		/// <summary>
		/// The clone is offset by 0.02 on both axes so it does not sit exactly on the original. For
		/// example, a selection at (0.50, 0.30) yields a copy at (0.52, 0.32).
		/// </summary>
		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MoveBase moveBase = this.Copy(this.zjDraw.SelectedItem);
			moveBase.BaseX = this.zjDraw.SelectedItem.BaseX + 0.02;
			moveBase.BaseY = this.zjDraw.SelectedItem.BaseY + 0.02;
			this.zjDraw.Items.Add(moveBase);
			this.zjDraw.Refresh();
		}

		/// <summary>
		/// buttonTable starts hidden in the designer. It follows the add pattern, using
		/// LoadMapCache and ConfirmedClose.
		/// </summary>
		private void buttonTable_Click(object sender, EventArgs e)
		{
			TableConfigDialog part2Form = new TableConfigDialog();
			part2Form.LoadMapCache(this.zdop);
			part2Form.SetTableConfig(new TableConfig());
			part2Form.ShowDialog(this);
			if (part2Form.ConfirmedClose)
			{
				this.zjDraw.Items.Add(part2Form.GetTableConfig());
				this.zjDraw.Refresh();
			}
		}

		/// <summary>
		/// Releases the components container, which owns contextMenuStrip1, before the base Form
		/// cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// titlePanel hosts the add buttons and panel1, which in turn holds label1 and zjDraw. The
		/// open, save, restore and OK buttons sit on the form, anchored to the bottom edge. button1
		/// and buttonTable start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(SuperZJForm).FullName, typeof(SuperZJForm).Assembly);
			this.titlePanel = new SkyTitlePanel();
			this.panel1 = new Panel();
			this.label1 = new Label();
			this.buttonTable = new Button();
			this.button12 = new Button();
			this.button7 = new Button();
			this.button31 = new Button();
			this.button5 = new Button();
			this.button30 = new Button();
			this.button4 = new Button();
			this.button16 = new Button();
			this.buttonOpen = new Button();
			this.buttonSave = new Button();
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.editToolStripMenuItem = new ToolStripMenuItem();
			this.deleteToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.copyToolStripMenuItem = new ToolStripMenuItem();
			this.button1 = new Button();
			this.zjDraw = new ZJDraw();
			this.titlePanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// titlePanel
			// 
			this.titlePanel.aliType = AliType.Center;
			this.titlePanel.AllCon = this.panel1;
			this.titlePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.titlePanel.BodyNoBackColor = false;
			this.titlePanel.Controls.Add(this.buttonTable);
			this.titlePanel.Controls.Add(this.button12);
			this.titlePanel.Controls.Add(this.button7);
			this.titlePanel.Controls.Add(this.button31);
			this.titlePanel.Controls.Add(this.button5);
			this.titlePanel.Controls.Add(this.button30);
			this.titlePanel.Controls.Add(this.button4);
			this.titlePanel.Controls.Add(this.panel1);
			this.titlePanel.direction = Direction.Top;
			this.titlePanel.Location = new Point(8, 12);
			this.titlePanel.Name = StringTable.GetString2(8672);
			this.titlePanel.Size = new Size(930, 647);
			this.titlePanel.TabIndex = 2;
			this.titlePanel.TitleHeight = 37;
			this.titlePanel.TitleText = "";
			this.titlePanel.内容填充颜色 = Color.FromArgb(250, 250, 250);
			this.titlePanel.字体颜色 = Color.FromArgb(0, 0, 0);
			this.titlePanel.是否自动颜色 = false;
			this.titlePanel.标题填充颜色 = Color.FromArgb(230, 230, 230);
			this.titlePanel.边框颜色 = Color.FromArgb(180, 180, 180);
			// 
			// panel1
			// 
			this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.panel1.BackColor = Color.FromArgb(255, 255, 255);
			this.panel1.BackgroundImage = (Image)resources.GetObject(StringTable.GetString2(21984));
			this.panel1.BorderStyle = BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.zjDraw);
			this.panel1.Location = new Point(1, 38);
			this.panel1.Name = StringTable.GetString2(3408);
			this.panel1.Size = new Size(928, 608);
			this.panel1.TabIndex = 15;
			// 
			// label1
			// 
			this.label1.Anchor = AnchorStyles.Top;
			this.label1.AutoSize = true;
			this.label1.BackColor = Color.FromArgb(136, 136, 136);
			this.label1.ForeColor = Color.FromArgb(224, 224, 224);
			this.label1.Location = new Point(173, 6);
			this.label1.Name = StringTable.GetString2(17220);
			this.label1.Size = new Size(569, 12);
			this.label1.TabIndex = 60;
			this.label1.Text = StringTable.GetString2(22032);
			// 
			// buttonTable
			// 
			this.buttonTable.BackColor = Color.FromArgb(255, 255, 255);
			this.buttonTable.ForeColor = Color.Black;
			this.buttonTable.Location = new Point(414, 4);
			this.buttonTable.Name = StringTable.GetString2(22130);
			this.buttonTable.Size = new Size(62, 31);
			this.buttonTable.TabIndex = 88;
			this.buttonTable.Text = StringTable.GetString2(22150);
			this.buttonTable.UseVisualStyleBackColor = false;
			this.buttonTable.Visible = false;
			this.buttonTable.Click += new EventHandler(this.buttonTable_Click);
			// 
			// button12
			// 
			this.button12.BackColor = Color.FromArgb(255, 255, 255);
			this.button12.ForeColor = Color.Brown;
			this.button12.Location = new Point(324, 4);
			this.button12.Name = StringTable.GetString2(22162);
			this.button12.Size = new Size(88, 31);
			this.button12.TabIndex = 87;
			this.button12.Text = StringTable.GetString2(22180);
			this.button12.UseVisualStyleBackColor = false;
			this.button12.Click += new EventHandler(this.button12_Click);
			// 
			// button7
			// 
			this.button7.BackColor = Color.FromArgb(255, 255, 255);
			this.button7.ForeColor = Color.Fuchsia;
			this.button7.Location = new Point(260, 4);
			this.button7.Name = StringTable.GetString2(5936);
			this.button7.Size = new Size(62, 31);
			this.button7.TabIndex = 86;
			this.button7.Text = StringTable.GetString2(22196);
			this.button7.UseVisualStyleBackColor = false;
			this.button7.Click += new EventHandler(this.button7_Click);
			// 
			// button31
			// 
			this.button31.BackColor = Color.FromArgb(255, 255, 255);
			this.button31.ForeColor = Color.RoyalBlue;
			this.button31.Location = new Point(132, 4);
			this.button31.Name = StringTable.GetString2(5910);
			this.button31.Size = new Size(62, 31);
			this.button31.TabIndex = 85;
			this.button31.Text = StringTable.GetString2(22208);
			this.button31.UseVisualStyleBackColor = false;
			this.button31.Click += new EventHandler(this.button31_Click);
			// 
			// button5
			// 
			this.button5.BackColor = Color.FromArgb(255, 255, 255);
			this.button5.ForeColor = Color.DarkOrange;
			this.button5.Location = new Point(196, 4);
			this.button5.Name = StringTable.GetString2(3574);
			this.button5.Size = new Size(62, 31);
			this.button5.TabIndex = 84;
			this.button5.Text = StringTable.GetString2(22220);
			this.button5.UseVisualStyleBackColor = false;
			this.button5.Click += new EventHandler(this.button5_Click);
			// 
			// button30
			// 
			this.button30.BackColor = Color.FromArgb(255, 255, 255);
			this.button30.ForeColor = Color.ForestGreen;
			this.button30.Location = new Point(68, 4);
			this.button30.Name = StringTable.GetString2(5754);
			this.button30.Size = new Size(62, 31);
			this.button30.TabIndex = 79;
			this.button30.Text = StringTable.GetString2(22232);
			this.button30.UseVisualStyleBackColor = false;
			this.button30.Click += new EventHandler(this.button30_Click);
			// 
			// button4
			// 
			this.button4.BackColor = Color.FromArgb(255, 255, 255);
			this.button4.ForeColor = Color.Black;
			this.button4.Location = new Point(4, 4);
			this.button4.Name = StringTable.GetString2(4964);
			this.button4.Size = new Size(62, 31);
			this.button4.TabIndex = 78;
			this.button4.Text = StringTable.GetString2(22244);
			this.button4.UseVisualStyleBackColor = false;
			this.button4.Click += new EventHandler(this.button4_Click);
			// 
			// button16
			// 
			this.button16.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button16.BackColor = Color.FromArgb(255, 255, 255);
			this.button16.ForeColor = Color.Black;
			this.button16.Location = new Point(842, 672);
			this.button16.Name = StringTable.GetString2(22256);
			this.button16.Size = new Size(94, 44);
			this.button16.TabIndex = 79;
			this.button16.Text = StringTable.GetString2(22274);
			this.button16.UseVisualStyleBackColor = false;
			this.button16.Click += new EventHandler(this.button16_Click);
			// 
			// buttonOpen
			// 
			this.buttonOpen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonOpen.BackColor = Color.FromArgb(255, 255, 255);
			this.buttonOpen.ForeColor = Color.Black;
			this.buttonOpen.Location = new Point(8, 672);
			this.buttonOpen.Name = StringTable.GetString2(22286);
			this.buttonOpen.Size = new Size(81, 44);
			this.buttonOpen.TabIndex = 80;
			this.buttonOpen.Text = StringTable.GetString2(13308);
			this.buttonOpen.UseVisualStyleBackColor = false;
			this.buttonOpen.Click += new EventHandler(this.buttonOpen_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonSave.BackColor = Color.FromArgb(255, 255, 255);
			this.buttonSave.ForeColor = Color.Black;
			this.buttonSave.Location = new Point(95, 672);
			this.buttonSave.Name = StringTable.GetString2(22304);
			this.buttonSave.Size = new Size(81, 44);
			this.buttonSave.TabIndex = 81;
			this.buttonSave.Text = StringTable.GetString2(4956);
			this.buttonSave.UseVisualStyleBackColor = false;
			this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new ToolStripItem[]
			{
				this.editToolStripMenuItem,
				this.deleteToolStripMenuItem,
				this.toolStripSeparator1,
				this.copyToolStripMenuItem
			});
			this.contextMenuStrip1.Name = StringTable.GetString2(10804);
			this.contextMenuStrip1.Size = new Size(101, 76);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.Name = StringTable.GetString2(22322);
			this.editToolStripMenuItem.Size = new Size(100, 22);
			this.editToolStripMenuItem.Text = StringTable.GetString2(8098);
			this.editToolStripMenuItem.Click += new EventHandler(this.editToolStripMenuItem_Click);
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Name = StringTable.GetString2(22364);
			this.deleteToolStripMenuItem.Size = new Size(100, 22);
			this.deleteToolStripMenuItem.Text = StringTable.GetString2(8114);
			this.deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = StringTable.GetString2(12764);
			this.toolStripSeparator1.Size = new Size(97, 6);
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Name = StringTable.GetString2(22406);
			this.copyToolStripMenuItem.Size = new Size(100, 22);
			this.copyToolStripMenuItem.Text = StringTable.GetString2(8106);
			this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
			// 
			// button1
			// 
			this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.button1.BackColor = Color.FromArgb(255, 255, 255);
			this.button1.ForeColor = Color.Black;
			this.button1.Location = new Point(186, 672);
			this.button1.Name = StringTable.GetString2(22448);
			this.button1.Size = new Size(81, 44);
			this.button1.TabIndex = 82;
			this.button1.Text = StringTable.GetString2(16458);
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Visible = false;
			this.button1.Click += new EventHandler(this.button1_Click);
			// 
			// zjDraw
			// 
			this.zjDraw.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.zjDraw.Location = new Point(3, 27);
			this.zjDraw.Name = StringTable.GetString2(22468);
			this.zjDraw.Size = new Size(918, 575);
			this.zjDraw.TabIndex = 0;
			this.zjDraw.TimeLeft = -1L;
			// 
			// SuperZJForm
			// 
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(949, 728);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonOpen);
			this.Controls.Add(this.button16);
			this.Controls.Add(this.titlePanel);
			this.Name = StringTable.GetString2(22486);
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = StringTable.GetString2(22512);
			this.titlePanel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Holds designer-created components such as the context menu, so that Dispose frees them
		/// together.
		/// </summary>
		private IContainer components;

		private SkyTitlePanel titlePanel;

		private Panel panel1;

		private Label label1;

		private ZJDraw zjDraw;

		private Button button12;

		private Button button7;

		private Button button31;

		private Button button5;

		private Button button30;

		private Button button4;

		private Button button16;

		private Button buttonOpen;

		private Button buttonSave;

		private ContextMenuStrip contextMenuStrip1;

		private ToolStripMenuItem editToolStripMenuItem;

		private ToolStripMenuItem deleteToolStripMenuItem;

		private ToolStripSeparator toolStripSeparator1;

		private ToolStripMenuItem copyToolStripMenuItem;

		private Button button1;

		private Button buttonTable;
	}
}
