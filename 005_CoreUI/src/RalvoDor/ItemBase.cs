/*
 * ItemBase holds the data behind one menu or list item: its text, remarks, icon source, type,
 * links to other pages, drawing rectangles and an optional HelpTextBox editor. The constructors
 * choose the type, and an empty Text always turns the item into a 标题项. Height is worked out from
 * an explicit override, from TextHeight for input and browse items, or else from a fixed default.
 * IcoImage loads its bitmap from disk the first time it is read. initHdd fills a HelpDat from the
 * Text* fields and hosts the text box on a control, and it does this only once per item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using CoreUI;
using HelpEditLib;
using System.Reflection;
using System.Windows.Forms;

namespace RalvoDor
{
    public partial class ItemBase
    {
        public delegate bool IsFunction();
        public delegate bool isONfunctiondelegate();
        public delegate void expFunction(bool isExp);
   
        

        public System.Reflection.FieldInfo field; //有值的地方，是对应的变量，改变变量的值，该项跟着改变
       public ItemBase.IsFunction IsDrawFavoritesFunction; //是否显示到收藏管理页面的检测函数
        public object tag;
        /// <summary>
        /// Each new instance gets a fresh GUID, but Copy carries the original id over, so a copy
        /// has the same id as its source.
        /// </summary>
        public string id = Guid.NewGuid().ToString();
        public string Text = "";           //显示文本

        public string Remarks = "";      //备注

        public string 订阅提示 = "";        //显示输出文本_标题的订阅提示,不写入文件
       
        public RectangleF 订阅提示_rect;     //订阅提示
        public bool isRightMenuIco; //是否可用右键菜单
        public string ico = '\uF013'.ToString();        //图标字符，字体为   allico
        public string icoDir = ""; //图标物理目录
        public string icoFile = "";    //图标物理文件名
        /// <summary>
        /// Cache for IcoImage; once a load succeeds, the file is not read again.
        /// </summary>
        Bitmap icoBitmap;

        public Bitmap IcoImage
        {
            get
            {
                // If the file is missing or fails to load, the cache stays null and the next read
                // tries again.
                if (icoBitmap == null)
                {
                    string f = "";
                    f = icoDir + "\\" + icoFile;

                    if (System.IO.File.Exists(f))
                    {
                        try
                        {

                            // Any exception from loading the image is swallowed, so an unreadable
                            // file makes IcoImage return null.
                            icoBitmap = new Bitmap(f);
                        }
                        catch { }
                    }
                }
                return icoBitmap;
            }
        }

        /// <summary>
        /// 如果没有写文件名记录。用颜色来显示图标
        /// </summary>
        public CoreUI.ARGB icoColor;   //图标颜色
        public string MenuButtionText = ""; //MenuButtion是示文本
        public bool isON;     //是否开启，只有当这个项目用于菜单开关时才有用
        public isONfunctiondelegate isONfun;//用于判断 isON 的函数
        public ItemType type;
        public bool isExp; //是否允许展开
        public ItemBase.expFunction ExpFun;  //用于判断是否允许展开 的函数
        public int expLevel;   //展开级数
        
        public ItemPage parPage;  //父级页。microItemBase这里必定是Null的
        public ItemPage backPage; //如果不为空，可以返回到所指页
        public ItemPage bodyPage; //如果不为空，打开一个新的ItemPage
        public Rectangle rectDraw;  //绘制的范围
        public RectangleF butRect;  //绘制的范围
        public int TextHeight;   //输入框的高度
        public List<string> TextList = new List<string>();//下拉列表;  可设置
        public string TextYZ = ""; //验证源
        public string TextHelpYZ = "";
        public string TextDefValue = "";

        public bool TextisList;
        public string TextHelpText = "";

        
        public Control con;
        /// <summary>
        /// Created on demand by GetHelpTextBox, which both textBox and initHdd use.
        /// </summary>
        HelpTextBox helpTextBox;
        public HelpTextBox textBox
        {
            get { return GetHelpTextBox(); }
        }
        /// <summary>
        /// Reports only whether the text box has been created, through textBox or initHdd, not
        /// whether it is visible.
        /// </summary>
        public bool isTextBoxShow
        {
            get
            {
                if (helpTextBox == null) return false;
                return true;
            }
        }
        HelpTextBox GetHelpTextBox()
        {
            if (helpTextBox == null)
                helpTextBox = new HelpTextBox();
            return helpTextBox;
        }
        public string filekzm;  //文件后缀名，用于限制打开这种类型的文件(或保存到这种类型的文件)
      
        /// <summary>
        /// Guard that makes initHdd run once; later calls do nothing, even when they pass a
        /// different control.
        /// </summary>
        bool ist;

        /// <summary>
        /// Copies the title, validation, default value, help text and list entries into a HelpDat,
        /// initialises the text box with it, then adds the box to con's Controls.
        /// </summary>
        public void initHdd(Control con)
        {
            if (!ist)
            {
                ist = true;
                HelpDat dat = new HelpDat();
                dat = new HelpDat();
                dat.TileText = this.Text;
                dat.YZText = this.TextYZ;
                dat.YZHelpText = TextHelpYZ;
                dat.isTextList = TextisList;
                dat.DefValue = TextDefValue;
                dat.tagText = TextHelpText;
                dat.hop = new PublicLib.HelpTextOp();
                dat.hop.Add(TextList.ToArray());
                GetHelpTextBox().init(dat, con);
                con.Controls.Add(this.GetHelpTextBox());
            }
        }
        /// <summary>
        /// Parameterless constructor used by Copy, which then fills in the fields.
        /// </summary>
        ItemBase()
        {
        }

        public List<string> buts = new List<string>();      //用于显示多个按钮
        public List<RectangleF> butsRect = new List<RectangleF>();  //按钮们的绘制坐标，自动填充
        /// <summary>
        /// The height goes into TextHeight, but Height only reads TextHeight for input and browse
        /// types, so with an empty Text this item reports 36 unless Height is set.
        /// </summary>
        public ItemBase(Control con,int height=100)
        {

            this.con = con;
      
            type = ItemType.自定义控件;
    
            TextHeight = height;
           
        }

        /// <summary>
        /// This constructor does not chain to the main one, so no 标题项 forcing or icon choice takes
        /// place.
        /// </summary>
        public ItemBase(string Text, string Remarks, string MenuButtionText)
        {
            this.Text = Text;
            this.Remarks = Remarks;
            this.type = ItemType.菜单按钮项;
            this.MenuButtionText = MenuButtionText;
        }
        /// <summary>
        /// 带备注的项
        /// </summary>
        public ItemBase(string Text, string Remarks, ItemType type) : this(Text, type)
        {
            this.Remarks = Remarks;
        }

        public ItemBase(string Text,ItemType type=ItemType.菜单项,int TextHeight=0,string TextYZ="")
        {
            this.Text = Text;
            this.type = type;


            // An empty Text forces a title row whatever type was passed; for example ItemBase("",
            // ItemType.菜单项) ends up as a 标题项.
            if (Text == "" || type == ItemType.标题项)
            {
                this.type = ItemType.标题项;
            }

            this.TextHeight = TextHeight;

            this.TextYZ = TextYZ;

            // This tests the type parameter, so an empty-Text 菜单录入项 becomes a 标题项 but still gets
            // this icon.
            if (type == ItemType.菜单录入项)
            {
                ico = '\uF040'.ToString();
            }
            else if (type == ItemType.文件浏览||type== ItemType.目录浏览)
            {
                ico = '\uF115'.ToString();
            }
        }

        /// <summary>
        /// Joins Text and expLevel; for example "Save" at level 2 gives "Save2".
        /// </summary>
        public string GetKeyName
        {
            get
            {
                return this.Text + this.expLevel.ToString();
            }
        }
        /// <summary>
        /// -1 means no override; any value of 0 or more set through Height is returned as it
        /// stands.
        /// </summary>
        int customHeight = -1;
        public int Height
        {
            get 
            {
                if (customHeight >= 0)
                    return customHeight;

                if (type == ItemType.菜单录入项 || type == ItemType.文件浏览 || type == ItemType.目录浏览)
                {
                    // For example, a 菜单录入项 with TextHeight 120 returns 120; with TextHeight 0 it
                    // falls through to 36 or 38.
                    if (TextHeight > 0)
                        return TextHeight;
                }

                if (Text == "") return 36;
                return 38;
            }
            set
            {
                customHeight = value;
            }
        }

       public override string ToString()
        {


            return Text;
        }

        /// <summary>
        /// Field-by-field copy: tag, field, TextList, the pages, the delegates and the cached
        /// bitmap are shared by reference, and the copy starts with no text box.
        /// </summary>
        public ItemBase Copy()
        {
            ItemBase a = new ItemBase();

            a.tag = tag;
            a.field = field;
            a.id = id;
            a.Text = Text;
            a.Remarks = Remarks;

            a.isRightMenuIco = isRightMenuIco;
            a.ico = ico;
            a.icoDir = icoDir;
            a.icoFile = icoFile;
            a.icoBitmap = icoBitmap;
            a.icoColor = icoColor;
            a.MenuButtionText = MenuButtionText;
            a.isON = isON;
            a.isONfun = isONfun;
            a.IsDrawFavoritesFunction = IsDrawFavoritesFunction;
            a.type = type;
            a.isExp = isExp;
            a.expLevel = expLevel;
            a.TextHeight = TextHeight;
            a.TextList = TextList;
            a.TextYZ = TextYZ;
            a.TextDefValue = TextDefValue;
            a.TextisList = TextisList;
            a.TextHelpText = TextHelpText;
            a.parPage = parPage;
            a.backPage = parPage;
            a.bodyPage = bodyPage;
            return a;
        }

    }
}
