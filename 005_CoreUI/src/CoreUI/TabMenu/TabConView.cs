/*
 * Hosts a set of tabbed pages: a TabConX strip along the top lists the tabs, and each tab's
 * content control lives in panel1 underneath, where only the selected one is visible. Adding,
 * selecting and closing work by title or by control: they look up the matching entry in
 * tabConX1.TabList, let the strip act on that index, and then ShowSelectedTab syncs which page is
 * visible. Closing flows through the strip's OnTabClose back into this view, where TabCloseEvent
 * subscribers can veto it before the control leaves panel1. Each repaint stretches every content
 * control to panel1's current size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace CoreUI.TabMenu
{
	public class TabConView : UserControl
	{
		/// <summary>
		/// 关闭选项卡回调
		/// </summary>
		/// <param name="i">页签序号，如果为-1则是节点删除</param>
		/// <param name="p">页签对应的用户内容</param>
		public delegate bool TabCloseFun(int i,TabPar p);
		public event TabCloseFun TabCloseEvent;
        /// <summary>
        /// Height given to the tab strip each time a tab is added.
        /// </summary>
        public int TabPYL = 25;
		
		/// <summary>
		/// 是否已激活选项按钮控件
		/// </summary>
        private bool isAddTabbox = false;

        /// <summary>
        /// 背景颜色
        /// </summary>
        public ARGB bkColor = new ARGB(80, 157, 185);
        /// <summary>
        /// 文本颜色
        /// </summary>
        public ARGB tcColor = new ARGB(255, 255, 255);
        private PELVILIAFont textFont;
        private ARGB textColor;

        public int widthPYL = 0;
        public int heightPYL = 0;

        private IContainer components = null;
        private Panel panel1;
        public TabConX tabConX1;
		
		
		/// <summary>
		/// 构造方法
		/// </summary>
		public TabConView():base()
		{
			InitializeComponent();
			
			// Forces a full repaint on resize, which is what lets OnPaint re-fit every tab's
			// control to the new panel size.
			this.SetStyle(ControlStyles.ResizeRedraw,true);
			
			// Closes raised by the strip come back through this handler, so TabCloseEvent gets a
			// chance to veto them.
			this.tabConX1.OnTabClose += new TabConX.TabEventHanel(this.tabConX1_OnTabClose);
		}
		
		/// <summary>
		/// 添加选项卡
		/// </summary>
		/// <param name="title">标题</param>
		/// <param name="con">选项卡对应的用户控件</param>
		public bool AddTab(string title,Control con,ARGB backColor=null,bool isSel=true)
		{
			// A control that is already a tab is just selected, and false tells the caller nothing
			// was added.
			if(this.SelectTab(con))
				return false;
				
			if(isAddTabbox)
			{
				this.panel1.Location = new Point(0,TabPYL);
				this.panel1.Height = this.Height-this.panel1.Location.Y;
				this.isAddTabbox=false;
			}
			this.tabConX1.Height = TabPYL;
			this.tabConX1.Refresh();
			
			//设置背景色
			if(backColor==null)
				con.BackColor=Color.FromArgb(248,248,248);
			else
				con.BackColor=backColor.Color;
				
			// Hidden here; ShowSelectedTab below turns it on only if it became the selected tab.
			con.Visible=false;
			
			this.SetALLCon(con);
			this.panel1.Controls.Add(con);
				
			// The strip owns the TabList entry and, through isSel, decides whether the new tab
			// becomes selected.
			this.tabConX1.AddTab(new TabPar(title,con),isSel,-1);
			
			con.BringToFront();
			
			this.ShowSelectedTab();
			// The strip may have been hidden when an earlier close left it with one tab, so it is
			// shown again.
			if(!tabConX1.Visible)
			{
				tabConX1.Visible=true;
			}
			this.Invalidate();
			
			return true;
		}
		
		/// <summary>
		/// 获取页签
		/// </summary>
		/// <param name="title">标题</param>
		public TabPar GetPar(string title)
		{
			// Linear search returning the first tab whose text equals title, or null when none
			// does, so a duplicate title never reaches later tabs.
			for(int i=0;i<this.tabConX1.TabList.Count;i++)
			{
				if(this.tabConX1.TabList[i].text==title)
					return this.tabConX1.TabList[i];
			}
			
			return null;
		}
		
		/// <summary>
		/// 选中选项卡
		/// </summary>
		/// <param name="title">标题</param>
		public bool SelectTab(string title)
		{
			// Only the first tab with a matching title is selected; false means no tab has that
			// title.
			for(int i=0;i<this.tabConX1.TabList.Count;i++)
			{
				if(this.tabConX1.TabList[i].text==title)
				{
					tabConX1.SelectTab_=i;
					this.ShowSelectedTab();
					return true;
				}
			}
				
			return false;
		}
		
		/// <summary>
		/// 选中选项卡
		/// </summary>
		/// <param name="con">对应的控件</param>
		public bool SelectTab(Control con)
		{
			for(int i=0;i<this.tabConX1.TabList.Count;i++)
			{
				if(this.tabConX1.TabList[i].con==con)
				{
					tabConX1.SelectTab_=i;
					this.ShowSelectedTab();
					return true;
				}
			}
			
			return false;
		}
		
		#region 选项卡关闭
		/// <summary>
		/// 选项卡事件
		/// </summary>
		/// <param name="title">标题</param>
		/// <returns>返回是否成功关闭</returns>
		public bool tabConX1_OnTabClose(string title)
		{
			for(int i=0;i<this.tabConX1.TabList.Count;i++)
			{
				if(this.tabConX1.TabList[i].text==title)
				{
					// Runs the veto-and-remove handler directly; this method reports true once a
					// title matches, whatever the handler decided.
					this.tabConX1_OnTabClose(i,this.tabConX1.TabList[i]);
					return true;
				}
			}
				
			return false;
		}
		
		/// <summary>
		/// 选项卡事件
		/// </summary>
		public bool tabConX1_OnTabClose(int i,TabPar sender)
		{
			bool allowClose = true;
			
			if(TabCloseEvent!=null)
			{
				// With several subscribers, only the last one's return value counts, as with any
				// multicast delegate.
				allowClose = this.TabCloseEvent(i,sender);
			}
			
			if(allowClose)
			{
				this.panel1.Controls.Remove(sender.con);
				
				// When the strip lists exactly one tab at this point it is hidden; AddTab makes it
				// visible again.
				if(this.tabConX1.TabList.Count==1)
					tabConX1.Visible=false;
				else
					this.tabConX1.Visible=true;
			}
			
			// Runs even after a veto, so visibility again matches the strip's selected tab.
			this.ShowSelectedTab();
			
			return allowClose;
		}
		
		/// <summary>
		/// 关闭指定选项卡
		/// </summary>
		public bool CloseTab(string title)
		{
			for(int i=0;i<this.tabConX1.TabList.Count;i++)
			{
				if(this.tabConX1.TabList[i].text==title)
				{
					// Delegates to the strip's CloseTab; true only means a tab with that title was
					// found, not that it closed.
					this.tabConX1.CloseTab(i);
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// 关闭指定选项卡
		/// </summary>
		public bool CloseTab(Control con)
		{
			for(int i=0;i<this.tabConX1.TabList.Count;i++)
			{
				if(this.tabConX1.TabList[i].con==con)
				{
					// Same as the title overload, but matches by reference to the content control.
					this.tabConX1.CloseTab(i);
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// 关闭全部选项卡
		/// </summary>
		public void CloseTabAll()
		{
			for(int i=0;i<this.tabConX1.TabList.Count;i++)
			{
				this.tabConX1.CloseTab(i);
				// Decrementing after each close brings i back to 0, so every pass closes whichever
				// tab now sits first.
				i--;
			}
		}
		#endregion
		
		#region 私有函数
		public void SetALLCon(Control con)
		{
			// Layout is suspended while the control is moved and sized, then run once.
			this.SuspendLayout();
			
			con.Location=new Point(0,0);
			
			// Fills panel1 exactly; OnPaint reapplies this size on later resizes.
			con.Size = new Size(this.panel1.Width,this.panel1.Height);
			
			if(!this.Controls.Contains(con))
				this.panel1.Controls.Add(con);
			
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		/// <summary>
		/// Shows only the tab at index; par is not read.
		/// </summary>
		private void ShowTab(int index,TabPar par)
		{
			for(int i=0;i<this.tabConX1.TabList.Count;i++)
			{
				if(index!=i)
				{
					this.tabConX1.TabList[i].con.Visible=false;
				}
				else
				{
					this.tabConX1.TabList[i].con.Visible=true;
				}
			}
		}
		
		private void ShowSelectedTab()
		{
			for(int i=0;i<this.tabConX1.TabList.Count;i++)
			{
				// Only the control at the strip's SelectTab index is shown; an index outside the
				// list hides every page.
				if(i!=this.tabConX1.SelectTab)
				{
					this.tabConX1.TabList[i].con.Visible=false;
				}
				else
				{
					this.tabConX1.TabList[i].con.Visible=true;
				}
			}
		}
		
		private void Control_Changed(object sender,EventArgs e)
		{
			this.Invalidate();
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			//背景
			Rectangle rect = new Rectangle(0,0,this.Width-1,this.Height-1);
            Dr.DrawRectangleBKorTC(rect, e.Graphics, this.bkColor, this.tcColor);
			
			Dr.DrawString("图号",this.textFont,this.textColor,rect, e.Graphics,AliType.中,AliType.中,0,StringFormatFlags.NoWrap);
			
			//页签框
			for(int i=0;i<tabConX1.TabList.Count;i++)
			{
				Size a = this.panel1.Size;
				Size b = this.tabConX1.TabList[i].con.Size;
				
				// Only mismatched sizes are written, so a repaint leaves pages that already fit
				// untouched.
				if(b.Width!=a.Width || b.Height!=a.Height)
				{
					this.tabConX1.TabList[i].con.Size=a;
				}
			}
		}

        #endregion

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// panel1 starts at (1,24) with 718x426, so inside the 720x451 view its right edge is 719
        /// and its bottom 450, one pixel in from the right and bottom; anchored on all four sides
        /// it grows with the view, while the strip, anchored top, left and right, keeps its height.
        /// </summary>
        private void InitializeComponent()
        {
        	this.panel1 = new Panel();
        	this.tabConX1 = new TabConX();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.Location = new Point(1, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(718, 426);
            this.panel1.TabIndex = 3;
            // 
            // tabConX1
            // 
            this.tabConX1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tabConX1.Location = new Point(0, 0);
            this.tabConX1.Name = "";
            this.tabConX1.SelectTab_ = 0;
            this.tabConX1.Size = new Size(720, 25);
            this.tabConX1.TabIndex = 2;
            this.tabConX1.Text = "";
            // 
            // TabConView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tabConX1);
            this.Name = "TabConView";
            this.Size = new Size(720, 451);
            this.ResumeLayout(false);
        }
    }
}
