/*
 * Holds a serializable description of a window skin: colours, fonts, image-backed backgrounds and
 * button icon sets for the form, title bar, toolbar, tabs and status bar. FormDefConf is the only
 * place values are filled in. It builds the built-in "Default" skin by appending fixed image file
 * names to one skins directory, so every image path depends on SkinsPath being set first.
 */
using System;
using CoreSYS;

namespace CoreUI
{
	/// <summary>
	/// Marked serializable, with public fields and a parameterless constructor, so a skin can be
	/// saved and restored; for binary serialization every nested style type must be serializable as
	/// well.
	/// </summary>
	[Serializable]
	public class SkinConfig
	{
		public string SkinName;
		/// <summary>
		/// Directory prefix for image files; FormDefConf builds it with a trailing backslash so
		/// file names are appended directly without adding a separator.
		/// </summary>
		public string SkinsPath;
		public FormStylt FormStylt;
		//窗体
		public TileStylt TileStylt;
		//标题栏
		public ButtionStylt ButtionMin;
		//最小化按钮
		public ButtionStylt ButtionMax;
		//最大化按钮
		public ButtionStylt ButtionMaxReset;
		//缩小按钮
		public ButtionStylt ButtionClose;
		//关闭按钮
		public ButtionStylt ButtionCloseLabel;
		//低边关闭按钮
		public HighPanelStyle ToolStylt;
		//工具栏
		public ButtionStylt ButtionTabAdd;
		//新增按钮
		public ButtionStylt ButtionBack;
		//后退按钮
		public ButtionStylt ButtionAdvance;
		//前进按钮
		public ButtionStylt ButtionRefresh;
		//刷新按钮
		public ButtionStylt ButtionStop;
		//停止按钮
		public ButtionStylt ButtionHome;
		//主页按钮
		public ButtionStylt ButtionConfig;
		//设置按钮
		public TabXStyle TabXStyle;
		//选项卡样式
		public TabMenu.TabConf tabConf;
		//选项卡尺寸与间距
		public StatusStyle statusStyle;
		//状态栏

		public SkinConfig()
		{
		}


		/// <summary>
		/// Returns a new, fully populated instance on each call and sets every field, including
		/// SkinName and SkinsPath, so callers may change the result without affecting later
		/// defaults.
		/// </summary>
		public static SkinConfig FormDefConf()
		{
			var skinConfig = new SkinConfig();
			skinConfig.SkinName = "Default";
			// Must run before any style below, because each image path is formed as SkinsPath plus
			// a file name at this moment; changing SkinsPath afterwards does not move paths
			// already passed to the style constructors.
			skinConfig.SkinsPath = OSEnvironment.RunPath_Dir() + @"Skins\Default\";
			skinConfig.FormStylt = new FormStylt(new BackStylt(new ARGB(246, 246, 247)), new ARGB(73, 73, 73), new ARGB(97, 136, 210), new ARGB(59, 101, 181), new ARGB(46, 79, 140));
			//窗体
			BackStylt back1 = new BackStylt(new ARGB(82, 129, 210), skinConfig.SkinsPath + "form.bg.png", ImgStylt.Tile);
			// The style argument is passed as the int value of System.Drawing.FontStyle.Regular;
			// the tab and status-bar fonts omit it.
			FontStylt font1 = new FontStylt(new ARGB(0, 0, 0), new ARGB(100, 100, 100, 100), new PELVILIAFont("微软雅黑", 10, (int)System.Drawing.FontStyle.Regular));
			skinConfig.TileStylt = new TileStylt(36, 20, back1, 4, 5, font1);
			//标题栏
			skinConfig.ButtionMin = new ButtionStylt(new IcoStylt(skinConfig.SkinsPath + "lrm-min.png"), new IcoStylt(skinConfig.SkinsPath + "lrm-min-1.png"), new IcoStylt(skinConfig.SkinsPath + "lrm-min-2.png"), ClickType.BoxC, "最小化");
			// Each title-bar button takes three icon files named base, base-1 and base-2, a
			// ClickType of BoxC and a caption string.
			skinConfig.ButtionMax = new ButtionStylt(new IcoStylt(skinConfig.SkinsPath + "lrm-max.png"), new IcoStylt(skinConfig.SkinsPath + "lrm-max-1.png"), new IcoStylt(skinConfig.SkinsPath + "lrm-max-2.png"), ClickType.BoxC, "最大化");
			skinConfig.ButtionMaxReset = new ButtionStylt(new IcoStylt(skinConfig.SkinsPath + "lrm-max-re.png"), new IcoStylt(skinConfig.SkinsPath + "lrm-max-re-1.png"), new IcoStylt(skinConfig.SkinsPath + "lrm-max-re-2.png"), ClickType.BoxC, "默认");
			skinConfig.ButtionClose = new ButtionStylt(new IcoStylt(skinConfig.SkinsPath + "lrm-cls.png"), new IcoStylt(skinConfig.SkinsPath + "lrm-cls-1.png"), new IcoStylt(skinConfig.SkinsPath + "lrm-cls-2.png"), ClickType.BoxC, "关闭");
			skinConfig.ButtionCloseLabel = new ButtionStylt(new IcoStylt(skinConfig.SkinsPath + "cls.png"), new IcoStylt(skinConfig.SkinsPath + "cls-1.png"), new IcoStylt(skinConfig.SkinsPath + "cls-2.png"), ClickType.BoxC, "关闭");
			//工具栏
			skinConfig.TabXStyle = new TabXStyle(
				new HighPanelStyle(skinConfig.SkinsPath + "tabX.back.png"
					, skinConfig.SkinsPath + "tabX.back-1.png"
					, skinConfig.SkinsPath + "tab.back1.png"
					, ImgStylt.Tile),
				new HighPanelStyle(skinConfig.SkinsPath + "tabX.back2.png"
					, skinConfig.SkinsPath + "tabX.back2-1.png"
					, skinConfig.SkinsPath + "tab.back2.png"
					, ImgStylt.Tile),
				new IcoStylt(skinConfig.SkinsPath + "tab.close.png"),
				new ButtionStylt(
					new IcoStylt(skinConfig.SkinsPath + "tabX.close.png"),
					new IcoStylt(skinConfig.SkinsPath + "tabX.close-1.png", true),
					new IcoStylt(skinConfig.SkinsPath + "tabX.close-2.png"),
					ClickType.PixeYes, "关闭"),
				new IcoStylt(skinConfig.SkinsPath + "tab.line.png"),
				new IcoStylt(skinConfig.SkinsPath + "tab.lineSelect.png"),
				new ARGB(0, 0, 0),
				new PELVILIAFont("微软雅黑", 10)
			);
			skinConfig.tabConf = new TabMenu.TabConf(205, -12, -4);
			skinConfig.ToolStylt = new HighPanelStyle(skinConfig.SkinsPath + "tool.back.png"
				, skinConfig.SkinsPath + "tool.back-1.png"
				, skinConfig.SkinsPath + "tool.back.png", ImgStylt.Tile);
			// The add-tab button uses ClickType.PixeYes, as does the tab close button above, while
			// the other toolbar buttons use BoxC.
			skinConfig.ButtionTabAdd = new ButtionStylt(new IcoStylt(skinConfig.SkinsPath + "tool.tab.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.tab-1.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.tab-2.png"),
				ClickType.PixeYes, "新增选项卡");
			// Back and forward use a four-icon ButtionStylt overload, with an extra base3 file
			// after the base, -1 and -2 images.
			skinConfig.ButtionBack = new ButtionStylt(new IcoStylt(skinConfig.SkinsPath + "tool.back.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.back-1.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.back-2.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.back3.png"),
				ClickType.BoxC, "后退");
			skinConfig.ButtionAdvance = new ButtionStylt(new IcoStylt(skinConfig.SkinsPath + "tool.next.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.next-1.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.next-2.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.next3.png"),
				ClickType.BoxC, "前进");
			skinConfig.ButtionHome = new ButtionStylt(new IcoStylt(skinConfig.SkinsPath + "tool.home.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.home-1.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.home-2.png"),
				ClickType.BoxC, "主页");
			skinConfig.ButtionConfig = new ButtionStylt(new IcoStylt(skinConfig.SkinsPath + "tool.set.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.set-1.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.set-2.png"),
				ClickType.BoxC, "设置");
			skinConfig.ButtionRefresh = new ButtionStylt(new IcoStylt(skinConfig.SkinsPath + "tool.refresh.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.refresh-1.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.refresh3.png"),
				ClickType.BoxC, "刷新");
			skinConfig.ButtionStop = new ButtionStylt(new IcoStylt(skinConfig.SkinsPath + "tool.stop.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.stop-2.png"),
				new IcoStylt(skinConfig.SkinsPath + "tool.stop3.png"),
				ClickType.BoxC, "停止");
			//状态栏
			skinConfig.statusStyle = new StatusStyle(0.7, new PELVILIAFont("微软雅黑", 9), new ARGB(188, 188, 188), new ARGB(0, 0, 0));
			// Fields are assigned in a different order from their declarations; nothing here
			// depends on that order except the SkinsPath rule above.
			return skinConfig;
		}

	}
}
