/*
 * Models one page of a settings-style menu: a list of ItemBase rows, the shared static fonts and
 * colours used to draw them, and the logic that checks typed input and writes it back into a
 * target object. Nested pages hang off items through bodyPage, and upPage/backPage link pages to
 * each other. Saving runs in a fixed order: SavePage calls YZ to validate, then PageToObj copies
 * values into obj's fields by reflection, then a public parameterless Save on obj, then
 * PageSaveEvent. CloseCon hides or disposes the text boxes created for input items.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using HelpEditLib;
namespace RalvoDor
{
    using CoreSYS;
    using CoreUI;

    public partial class ItemPage
    {
        /// <summary>
        /// 录入项的验证函数，返回是否通过
        /// </summary>
        public delegate bool 验证Fun(string text);

        /// <summary>
        /// Empty page: Text is an empty string and Items an empty list, both from the field
        /// initializers.
        /// </summary>
        public ItemPage()
        {
        }

        public ItemPage(string Text)
        {
            this.Text = Text;
        }

        /// <summary>
        /// Shared colours that get their values from field initializers, unlike the style fields
        /// below, which are filled by the static constructor.
        /// </summary>
        public static ARGB red = new ARGB(255,0,0);
        public static ARGB huise = new ARGB(200,200,200);
          
        /// <summary>
        /// Fills the shared style fields once per process. The "= null" initializers on fields
        /// declared further down do not undo these values, because C# runs all static field
        /// initializers, in textual order, before the static constructor body.
        /// </summary>
        static ItemPage()
        { 
           

            fontMenu1 = new PELVILIAFont( CoreUI.FontAwesome.GetFont(12,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Pixel));
            fontMenu2 = new PELVILIAFont(CoreUI.FontAwesome.GetFont(12, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel));
            fontMenu1Color = new ARGB(80, 80, 80);
            fontMenu2Color = new ARGB(80, 80, 80);
            fontRemarks = FontAwesome.Font9;
            fontColorRemarks = new ARGB(185, 185, 185);
            song9 = new PELVILIAFont("宋体", 9);
            font = FontAwesome.Font10;
            fontColor = new ARGB(0, 0, 0);
            fontColor免费 = new ARGB(System.Drawing.Color.Green);
            itemParMenuBackColor = new ARGB(253,253,253);
            itemBackColor = new ARGB(255,255,255);
            itemLineColor = new ARGB(200, 199, 240);
            backColor = new ARGB(255,255,255);
            fireLeftBackColor = new ARGB(0, 90, 255);
            fireLeftBackColorDow = new ARGB(0, 90, 255);
            fireFontColor = new ARGB(0, 0, 0);
            fireFontColorDow = new ARGB(0, 0, 0);
            fireRightBackColor = new ARGB(223, 236, 255);
            fireRightBackColorDow = new ARGB(255, 253, 207);
            fontVoid = FontAwesome.Font9;
            fontMax = FontAwesome.Font10;
            fontVoidColor = new ARGB(0, 0, 0);
            fontVoidColorTitle = new ARGB(100,100,100);

            fontLink = FontAwesome.Font14;
            fontLinkColor = new ARGB(220, 220, 220);
            fontLinkGotoColor = new ARGB(180, 180, 180);
            alpha = 255;
            fontLinkColorFire = new ARGB(180, 180, 180);
            fontLinkColorFireDow = new ARGB(0, 0,0);
            icoFont = FontAwesome.Font16;
            icoColor = new ARGB(0, 182, 4);
            icoColorFire = new ARGB(0, 182, 4);
        }
      
        /// <summary>
        /// 字体图标颜色关闭状态
        /// </summary>
        public static ARGB fontMenu1Color = null;
        /// <summary>
        /// 字体图标颜色开启状态
        /// </summary>
        public static ARGB fontMenu2Color = null;
        /// <summary>
        /// Read by CloseCon: true removes each item's text box from its parent and disposes it,
        /// false only hides it.
        /// </summary>
        public bool isDelCon = false;
        /// <summary>
        /// Target object: PageToObj writes into it through each item's field, and SavePage looks up
        /// and calls its Save method.
        /// </summary>
        public object obj = null;
        /// <summary>
        /// 字体图标字体
        /// </summary>
        public static PELVILIAFont fontMenu1 = null;
        /// <summary>
        /// 字体图标字体开状体
        /// </summary>
        public static PELVILIAFont fontMenu2 = null;
        /// <summary>
        /// Page title, set by the string constructor.
        /// </summary>
        public string Text = "";
        public static PELVILIAFont fontRemarks = null;
        public static ARGB fontColorRemarks = null;
        public static PELVILIAFont song9 = null;
        /// <summary>
        /// Rows of the page; YZ, PageToObj, CloseCon and SetPageBackNull all walk this list.
        /// </summary>
        public List<ItemBase> Items = new List<ItemBase>();

        public static PELVILIAFont font = null; //字体图标
        public static ARGB fontColor = null; //字体图标颜色
        public static ARGB fontColor免费 = null; //字体图标颜色_免费

        public bool isAllLine = false; //isAllLine为true时,整行可单击,false时只是标签位可点击.
        /// <summary>
        /// 菜单项背景颜色
        /// </summary>
        public static ARGB itemParMenuBackColor = null;
        /// <summary>
        /// 菜单项背景颜色
        /// </summary>
        public static ARGB itemBackColor = null;
        /// <summary>
        /// 分隔线颜色
        /// </summary>
        public static ARGB itemLineColor = null;
        /// <summary>
        /// 背景颜色
        /// </summary>
        public static ARGB backColor = null;
        /// <summary>
        /// 焦点左侧背景颜色
        /// </summary>
        public static ARGB fireLeftBackColor = null;
        /// <summary>
        /// 焦点左侧背景颜色按下
        /// </summary>
        public static ARGB fireLeftBackColorDow = null;
        /// <summary>
        /// 焦点字颜色
        /// </summary>
        public static ARGB fireFontColor = null;
        /// <summary>
        /// 焦点按下字颜色
        /// </summary>
        public static ARGB fireFontColorDow = null;
        /// <summary>
        /// 右侧焦点颜色
        /// </summary>
        public static ARGB fireRightBackColor = null;
        /// <summary>
        /// 右侧焦点颜色按下
        /// </summary>
        public static ARGB fireRightBackColorDow = null;
        /// <summary>
        /// 显示右侧无效字体
        /// </summary>
        public static PELVILIAFont fontVoid;

        /// <summary>
        /// 开关图标
        /// </summary>
        public static PELVILIAFont fontMax;
        public static ARGB fontVoidColor;
        public static ARGB fontVoidColorTitle;
        /// <summary>
        /// 链接字体
        /// </summary>
        public static PELVILIAFont fontLink;
        /// <summary>
        /// 链接字体颜色
        /// </summary>
        public static ARGB fontLinkColor;
        /// <summary>
        /// 链接字体颜色目标页面
        /// </summary>
        public static ARGB fontLinkGotoColor;

        static int alpha;
        /// <summary>
        /// 链接字体颜色(焦点状态)
        /// </summary>
        public static ARGB fontLinkColorFire = null;
        public static ARGB fontLinkColorFireDow = null;

        /// <summary>
        /// 图标字体
        /// </summary>
        public static PELVILIAFont icoFont;
        public static ARGB icoColor;
        public static ARGB icoColorFire;

        public double scrollBar = 0; //滚动条滚动距离
        /// <summary>
        /// Page links; SetPageBackNull clears backPage on this page and on every page reachable
        /// through an item's bodyPage.
        /// </summary>
        public ItemPage upPage = null;
        public ItemPage backPage = null;
        /// <summary>
        /// Items without a text box, or whose text box has no parCon, are skipped.
        /// </summary>
        public void CloseCon()
        {
            foreach (var item in this.Items)
            {
                if (item.textBox != null && item.textBox.parCon != null)
                {
                    if (isDelCon)
                    {
                        // The control leaves its parent's Controls first, then the inner textBox1
                        // and the wrapper are disposed.
                        item.textBox.Parent.Controls.Remove(item.textBox);
                        item.textBox.textBox1.Dispose();
                        item.textBox.Dispose();
                    }
                    else
                    {
                        item.textBox.Visible = false;
                    }
                }
            }
        }
        /// <summary>
        /// Validates items in list order and stops at the first failure, returning false. Type and
        /// path failures show a message beside the text box through Steep.SteepShowhd; a failing
        /// custom validation function returns false without any message from this method. An empty
        /// Items list yields true.
        /// </summary>
        public bool YZ()
        {
            foreach (var item in this.Items)
            {
                // Only input items bound to a field get these checks; a string field passes once
                // the IsYzOk check succeeds, since none of the parses below matches string.
                if (item.type == ItemType.菜单录入项 && item.field != null)
                { 
                    // If the field carries its own validation function, a failing result fails the
                    // whole page; a passing result moves on to the next item, and the type checks
                    // below are skipped for this item.
                    var mItem = AttributeOp.GetFideldAttribute<录入Attribute>(item.field);
                    if (mItem != null && mItem.验证函数 != null)
                    {
                        if (!mItem.验证函数(item.textBox.textBox1.Text))
                            return false;
                        continue;
                    }
                    else
                    {
                        // IsYzOk is the text box's own verdict, and hdd.YZToopText supplies the
                        // message shown.
                        if (item.textBox.IsYzOk == false)
                        {
                            Steep.SteepShowhd(item.textBox.textBox1, item.textBox.hdd.YZToopText);
                            return false;
                        }
                    
                    }

                    // Parsing uses the current culture. Example: "12.5" fails int.TryParse and
                    // shows 必须填入整数, while the same text passes in a double field.
                    if (item.field.FieldType == typeof(int))
                    {
                        int iVal = 0;
                        if (!int.TryParse(item.textBox.textBox1.Text, out iVal))
                        {
                            Steep.SteepShowhd(item.textBox.textBox1, "必须填入整数");
                            return false;
                        }
                    }

                    // Range matters: 3000000000 fails in an int field because it overflows int,
                    // but passes here for long.
                    if (item.field.FieldType == typeof(long))
                    {
                        long lVal = 0;
                        if (!long.TryParse(item.textBox.textBox1.Text, out lVal))
                        {
                            Steep.SteepShowhd(item.textBox.textBox1, "必须填入整数");
                            return false;
                        } 
                    }


                    if (item.field.FieldType == typeof(DateTime))
                    {
                        DateTime dTime = DateTime.MinValue;
                        // 年 and 月 become '-' and 日 is dropped before parsing, so
                        // the same rewritten text must be used in PageToObj.
                        if (!DateTime.TryParse(item.textBox.textBox1.Text.Replace("年", "-").Replace("月", "-").Replace("日", ""), out dTime))
                        {
                            Steep.SteepShowhd(item.textBox.textBox1, "时间格式错误");
                            return false;
                        }
                    }


                    if (item.field.FieldType == typeof(double))
                    {
                        double fVal = 0;
                        if (!double.TryParse(item.textBox.textBox1.Text, out fVal))
                        {
                            Steep.SteepShowhd(item.textBox.textBox1, "必须填入数字");
                            return false;
                        }
                    }


                    if (item.field.FieldType == typeof(float))
                    {
                        float fVal = 0;
                        if (!float.TryParse(item.textBox.textBox1.Text, out fVal))
                        {
                            Steep.SteepShowhd(item.textBox.textBox1, "必须填入数字");
                            return false;
                        }
                    }
                }


                // A file item needs an existing file at the typed path; this check does not depend
                // on item.field.
                if (item.type == ItemType.文件浏览)
                {
                    if (!System.IO.File.Exists(item.textBox.textBox1.Text))
                    {
                        Steep.SteepShowhd(item.textBox.textBox1, "文件不存在");
                        return false;
                    }
                }
                // The typed path goes to OSEnvironment.CreateDirectory before the existence test,
                // so 目录不存在 appears only if the directory still does not exist afterwards.
                if (item.type == ItemType.目录浏览)
                {
                    OSEnvironment.CreateDirectory(item.textBox.textBox1.Text);
                    if (!System.IO.Directory.Exists(item.textBox.textBox1.Text))
                    {
                        Steep.SteepShowhd(item.textBox.textBox1, "目录不存在");
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Copies each field-bound item into obj and reports nothing. A failed TryParse leaves 0
        /// for numbers or DateTime.MinValue for dates, which is why SavePage runs YZ first. Field
        /// types other than string, int, float, double, long and DateTime leave val as null.
        /// </summary>
        public void PageToObj()
        {
    
            for(int i=0;i<this.Items.Count;i++)
            {
                var eItem = this.Items[i];

                // Items without a field have nowhere to write, whatever their type.
                if (eItem.field == null)
                    continue;

                // Input, file and directory items take their value from the text box text; switch
                // items below use isON instead.
                if (eItem.type == ItemType.菜单录入项 || eItem.type == ItemType.文件浏览 || eItem.type == ItemType.目录浏览)
                {
                    object val = null;

                    if (eItem.field.FieldType == typeof(string))
                    {
                        val = eItem.textBox.textBox1.Text;
                    }
                    if (eItem.field.FieldType == typeof(int))
                    {
                        int iVal = 0;
                        int.TryParse(eItem.textBox.textBox1.Text, out iVal);
                        val = iVal;
                    }
                    if (eItem.field.FieldType == typeof(float))
                    {
                        float fVal = 0;
                        float.TryParse(eItem.textBox.textBox1.Text, out fVal);
                        val = fVal;
                    }
                    if (eItem.field.FieldType == typeof(double))
                    {
                        double fVal = 0;
                        double.TryParse(eItem.textBox.textBox1.Text, out fVal);
                        val = fVal;
                    }
                    if (eItem.field.FieldType == typeof(long))
                    {
                        long lVal = 0;
                        long.TryParse(eItem.textBox.textBox1.Text, out lVal);
                        val = lVal;
                    }

                    // Uses the same character replacement as YZ, so text that YZ accepted parses
                    // to the same value here.
                    if (eItem.field.FieldType == typeof(DateTime))
                    {
                        DateTime dTime = DateTime.MinValue;
                        DateTime.TryParse(eItem.textBox.textBox1.Text.Replace("年", "-").Replace("月", "-").Replace("日", ""), out dTime);
                        val = dTime;
                    }

                    // Every item writes into the same obj in list order, so if two items are bound
                    // to one field, the later item's value remains.
                    eItem.field.SetValue(obj, val);
                }


                if (eItem.type == ItemType.菜单开关项)
                {
                    // The switch state is passed as a bool, so the bound field needs to accept a
                    // bool.
                    eItem.field.SetValue(obj, eItem.isON);
                }
            }

        }
        public event CoreUI.SkyListView.ListViewEventFunction EventListView;
        /// <summary>
        /// Raises EventListView with the given event data; nothing happens when no handler is
        /// subscribed.
        /// </summary>
        public void RunEvent(CoreUI.SkyListView.EventDat type)
        {
            if (EventListView != null)
                EventListView(type);
        }

        public  event PageToObjEvent PageSaveEvent = null;
        /// <summary>
        /// Returns false when validation fails or when obj's Save returns a non-empty string.
        /// Otherwise it returns true, or the PageSaveEvent handler's answer if one is attached. obj
        /// must be non-null here, because its type is used to find Save.
        /// </summary>
        public bool SavePage()
        {
            if (!YZ()) //执行内置验证
                return false;

            // Values reach obj before Save is invoked, so Save sees the page's edits.
            PageToObj();

            // Looks for a public Save that takes no parameters; if there is none, this step is
            // skipped.
            MethodInfo mi = obj.GetType().GetMethod("Save", new Type[0]);
     
            if (mi != null)
            {
                object ok = mi.Invoke(obj, new object[] { });
                // A result that is not a string counts as success, and so does a void Save, whose
                // Invoke result is null.
                if (ok is string)
                {
                    string sText = (string)ok;
                    if (sText != null && sText != "")
                    {
                        Steep.SteepShow(sText);
                        return false;
                    }
                }
            }


            // With several handlers subscribed, the multicast call returns the result of the last
            // handler.
            if (PageSaveEvent == null)
                return true;
            return PageSaveEvent(this, this.obj);
        }

        /// <summary>
        /// 将页面及子页面的返回页置空
        /// </summary>
        public void SetPageBackNull()
        {
             
            // Clearing starts with this page and then recurses into each item's bodyPage, so one
            // call clears a whole nested tree.
            this.backPage =null;

            if(this.Items!=null)
            foreach (var item in this.Items)
            {
                if (item.bodyPage != null)
                {
                    item.bodyPage.SetPageBackNull();
                }
            }
        }


        /// <summary>
        /// Signature for PageSaveEvent handlers: they receive the page and its obj after the values
        /// have been written, and returning false makes SavePage return false.
        /// </summary>
        public delegate bool PageToObjEvent(ItemPage page,object obj);

        /// <summary>
        /// Builds a sample three-level menu. The root page, titled DMenu, holds 21 items. One of
        /// them, d3, opens a page of 8 items, and the last of those, d2, opens a page of 4.
        /// </summary>
        public static ItemPage CreateTestDate()
        {
        
            var d1 = new List<ItemBase>();
            d1.Add(new ItemBase('\uf067'.ToString() + "标题项可单击", "", ItemType.标题项可单击));
            d1.Add(new ItemBase("菜单录入项", "", "菜单录入项"));
            d1.Add(new ItemBase("菜单项", ItemType.菜单开关项));
            d1.Add(new ItemBase("菜单项", ItemType.菜单项));

            d1.Add(new ItemBase("文件浏览", ItemType.文件浏览));
            d1.Add(new ItemBase("目录浏览", ItemType.目录浏览));
            d1.Add(new ItemBase("菜单录入项", ItemType.菜单录入项));
            d1.Add(new ItemBase("单选", ItemType.菜单项));

            d1.Add(new ItemBase("测试标题", ItemType.标题项));
            d1.Add(new ItemBase("菜单开关项", "菜单项", ItemType.菜单项));
            d1.Add(new ItemBase("菜单项", ItemType.菜单项));
            d1.Add(new ItemBase("菜单项", ItemType.菜单项));
            d1.Add(new ItemBase("菜单项", ItemType.菜单项));

            // d3 gets its own body page of seven plain menu items, with d2 added as the eighth.
            var d3 = new ItemBase("菜单项", ItemType.菜单项);
            d3.bodyPage = new ItemPage("菜单项");
            d3.bodyPage.Items.Add(new ItemBase("菜单项", ItemType.菜单项));
            d3.bodyPage.Items.Add(new ItemBase("菜单项", ItemType.菜单项));
            d3.bodyPage.Items.Add(new ItemBase("菜单项", ItemType.菜单项));
            d3.bodyPage.Items.Add(new ItemBase("菜单项", ItemType.菜单项));
            d3.bodyPage.Items.Add(new ItemBase("菜单项", ItemType.菜单项));
            d3.bodyPage.Items.Add(new ItemBase("菜单项", ItemType.菜单项));
            d3.bodyPage.Items.Add(new ItemBase("菜单项", ItemType.菜单项));

            var d2 = new ItemBase("菜单开关项 右侧有文字 ", ItemType.菜单项);
            d3.bodyPage.Items.Add(d2);

            // d2 gets its body page after it has already been added to d3's page.
            d2.bodyPage = new ItemPage("进入自定义页面");
            d2.bodyPage.Items.Add(new ItemBase("菜单项", ItemType.标题项));
            d2.bodyPage.Items.Add(new ItemBase("菜单项", ItemType.菜单项));
            d2.bodyPage.Items.Add(new ItemBase("菜单项", ItemType.菜单项));
            d2.bodyPage.Items.Add(new ItemBase("菜单项", ItemType.菜单项));

            d1.Add(d3);
            d1.Add(new ItemBase("菜单项", ItemType.菜单项));
            d1.Add(new ItemBase("菜单项", "录入验证", ItemType.菜单项));
            d1.Add(new ItemBase("菜单项", ItemType.菜单项));
            d1.Add(new ItemBase("菜单项", ItemType.菜单项));
            d1.Add(new ItemBase("菜单项", ItemType.菜单项));
            d1.Add(new ItemBase("菜单项", ItemType.菜单项));
            d1.Add(new ItemBase("菜单项", ItemType.菜单项));
            
            // The default empty Items list is replaced by the sample list d1.
            ItemPage p1 = new ItemPage();
            p1.Items = d1;
            p1.Text = "DMenu";
             
            return p1;
        }
    } 
   
}
