/*
 * Holds the drawing settings for a table control and the cells drawn in it. CC keeps shared colors
 * and fonts. TableConfig combines a header list, a shrink bar, a scroll bar, colors and a cell
 * height, and the factory methods fill these from CC. CreateDef reads a configuration from an XML
 * file by name through XmlIO. If that read fails, it builds one with a factory delegate and saves
 * it. Cell.draw hands its text to its cellFormat, which paints the background, border and text.
 */
using System;
using System.Collections.Generic;
using CoreSYS;
using System.Drawing;
using System.Windows.Forms;
namespace CoreUI.TableDraw
{
    //控件配置类 将配置放在一个单独的文件里,这样继承重载的时候可以更换 并且可以的显示配置模块
    public class CC
    {
        //前面的 C开头 等于 Color

        public static ARGB butBack = new ARGB(50, 50, 50);

        public static ARGB butHight = new ARGB(100, 100, 100);

        public static ARGB butDow = new ARGB(128, 128, 128);



        /// <summary>
        /// These fields are static and not readonly, so a new value assigned at run time is what
        /// later factory calls such as CreateTrade copy into their configurations.
        /// </summary>
        public static ARGB back = new ARGB(0, 0, 0);

        public static ARGB Back2 = new ARGB(50, 50, 50);

        public static ARGB Back3 = new ARGB(100, 100, 100);



        public static ARGB Text1 = new ARGB(255, 255, 255);

        public static ARGB Text2 = new ARGB(200, 200, 200);

        public static ARGB Text3 = new ARGB(150, 150, 150);

        public static ARGB CPin = new ARGB(150, 150, 150);

        public static ARGB CUp1 = new ARGB(0, 255, 0);

        public static ARGB CUp2 = new ARGB(128, 0, 255, 0);

        public static ARGB CWarning = new ARGB(255, 255, 0);

        public static ARGB Cdow1 = new ARGB(255, 0, 0);

        public static ARGB Cdow2 = new ARGB(128, 255, 0, 0);



        /// <summary>
        /// The variants ending in C pass a third argument of 1, while the fonTitl set passes 0
        /// explicitly for its plain entries.
        /// </summary>
        public static PELVILIAFont font0 = new PELVILIAFont("宋体", 9);

        public static PELVILIAFont font1 = new PELVILIAFont("宋体", 10);

        public static PELVILIAFont fon1C = new PELVILIAFont("宋体", 10, 1);

        public static PELVILIAFont font2 = new PELVILIAFont("宋体", 12);

        public static PELVILIAFont fon2C = new PELVILIAFont("宋体", 12, 1);

        /// <summary>
        /// 更加标准的字体集
        /// </summary>
        public static PELVILIAFont fonTitl0 = new PELVILIAFont("黑体", 9, 0);

        public static PELVILIAFont fonTitl1 = new PELVILIAFont("黑体", 10, 0);

        public static PELVILIAFont fonTitl1C = new PELVILIAFont("黑体", 10, 1);

        public static PELVILIAFont fonTitl2 = new PELVILIAFont("黑体", 12, 0);

        public static PELVILIAFont fonTitl2C = new PELVILIAFont("黑体", 12, 1);

        public static PELVILIAFont fonTitl3 = new PELVILIAFont("黑体", 18, 0);

        public static PELVILIAFont fonTitl3C = new PELVILIAFont("黑体", 18, 1);
    }

    [Serializable]
    //滚动面板控件 应该是从属 表格 里面的控件 表格扭曲要对面板初始化
    public class ScrollBar
    {
        //是否 显示这个面板
        public bool isVis = false;
        // 长 宽  开启绘制 只显示表格的 或者其他用途的大小
        public int width;
        public int height;
        //背景颜色
        public ARGB backColor;
        //滚动按钮颜色
        public ARGB ButColor;
        //滚动按钮着火颜色
        public ARGB ButFire;
        public ScrollBar()
        {
        }
        //参数:Graphics 绘图用的窗体   TableConfig 布局图 TableDrw 表格控件,用于对齐布局图
        public void draw(Graphics g, TableConfig conf, TableDrw td)
        {
            // Paints only when isVis is set, as a strip of the given width against the right edge
            // of the table at full table height. For example, a table 300 wide with width 12 gives
            // a rectangle starting at x = 288.
            if (isVis == true)
            {
                //绘制背景色
                Dr.DrawRectangleFill(new Rectangle(td.Width - width, 0, width, td.Height), g, backColor);
            }
        }
    }

    [Serializable]
    //伸缩面板控件 应该是从属 表格 里面的控件 表格扭曲要对面板初始化
    public class ShrinkBar
    {
        //是否 显示这个面板
        public bool isVis = false;
        // 宽  开启绘制 只显示表格的 或者其他用途的大小
        public int width;
        //背景颜色
        public ARGB backColor;
        //按钮面板颜色
        public ARGB fontColor;
        //伸缩按钮颜色
        public ARGB butColor;
        //伸缩按钮碰到鼠标高亮颜色
        public ARGB butHigh;
        //当伸缩时候绘制的缩小颜色
        public ARGB ShrinkColor;
        //当伸缩时候绘制的缩小颜色宽度
        public int ShriWidth;
        /// <summary>
        /// Only the background color and ShriWidth get values here; the other colors keep their
        /// defaults.
        /// </summary>
        public ShrinkBar()
        {
            backColor = new ARGB(255, 0, 0);
            ShriWidth = 5;
        }
    }

    [Serializable]
    //表格绘图的配置,允许实例化
    public partial class TableConfig
    {
        /// <summary>
        /// This is the fallback factory signature for CreateDef. CreateTilesDisk and CreateTrade
        /// both match it, and neither reads the name argument.
        /// </summary>
        public delegate TableConfig CreateConfig(string name);

        public bool headeIsVis = false;
        /// <summary>
        /// CreateTrade fills this with five values that sum to 1.0, while CreateTilesDisk leaves it
        /// empty.
        /// </summary>
        public List<double> heade = new List<double>();
        //每栏的长宽 以及背景颜色
        public ShrinkBar exp = new ShrinkBar();
        //每栏下面的滚动条
        public ScrollBar bar;
        //背景颜色
        public ARGB backColor;
        //容器背景颜色
        public ARGB bkColor;
        //线条颜色
        public ARGB lineColor;
        //单元格 高度
        public int CellHeight;
        //配置的文件存储位置     
        private string filePath;
        //返回基础配置
        public static TableConfig CreateTilesDisk(string name)
        {
            TableConfig conf = new TableConfig();
            conf.backColor = new ARGB(0, 255, 255, 255);
            conf.bkColor = new ARGB(0, 255, 255, 255);
            conf.lineColor = new ARGB(0, 255, 255, 255);
            // Replaces the instance created by the field initializer with a fresh ShrinkBar, which
            // stays hidden.
            conf.exp = new ShrinkBar();
            conf.bar = new ScrollBar();
            conf.bar.isVis = false;
            // This configuration has no header and a hidden scroll bar, so only its colors and the
            // cell height of 10 describe it.
            conf.CellHeight = 10;
            return conf;
        }

        //返回基础配置
        public static TableConfig CreateTrade(string name)
        {
            TableConfig conf = new TableConfig();
            // Turns on the header and the right-hand scroll bar, 12 wide, and shows the shrink bar
            // with its constructor defaults.
            conf.headeIsVis = true;
            conf.heade = new List<double>();
            conf.heade.Add(0.1);
            conf.heade.Add(0.3);
            conf.heade.Add(0.2);
            conf.heade.Add(0.3);
            conf.heade.Add(0.1);
            conf.backColor = CC.back;
            conf.bkColor = CC.Back2;
            conf.lineColor = new ARGB(0, 255, 255);
            conf.bar = new ScrollBar();
            conf.bar.isVis = true;
            conf.bar.width = 12;
            conf.bar.backColor = CC.Back2;
            conf.bar.ButColor = CC.Back3;
            conf.bar.ButFire = CC.Text3;
            conf.CellHeight = 18;
            conf.exp = new ShrinkBar();
            conf.exp.isVis = true;
            return conf;
        }

        //存储配置到本地
        public void Save()
        {
            // filePath is set only by CreateDef, so for a configuration taken straight from a
            // factory it is still null when passed here.
            CoreSYS.XmlIO<TableConfig>.ObjToXml(this, filePath);
        }

        //按名称读取本地的配置,如果不可用就用委托返回默认的值并存储
        public static TableConfig CreateDef(string name, CreateConfig FunCreate)
        {
            // Settings live under the run folder as "Config2\<name>.pelvilia", so two tables given the
            // same name share, and overwrite, one file.
            string path = OSEnvironment.RunPath + "\\Config2\\" + name + ".pelvilia";
            TableConfig conf = CoreSYS.XmlIO<TableConfig>.XmlToObj(path);
            // A missing or unreadable file is detected by a missing file, a null result or a null exp;
            // the ShrinkBar field initializer sets exp on any built object, so exp alone cannot tell.
            if (conf == null || conf.exp == null || !System.IO.File.Exists(path))
            {
                // The factory result is saved at once, so the next call with the same name can
                // read the file instead.
                conf = FunCreate(name);
                conf.filePath = path;
                conf.Save();
            }
            // Assigned in both branches, so a configuration read from disk also carries the path
            // that Save writes back to.
            conf.filePath = path;
            return conf;
        }
    }

    public class Cell
    {
        public string text;
        public cellFormat format;
        public Cell(string text, cellFormat format)
        {
            this.text = text;
            this.format = format;
        }
        public Cell()
        {
        }
        //一个绘制方法,由特殊的模块调用 参数:绘制窗口g 绘制范围
        public void draw(Graphics g, Rectangle rect)
        {
            // format must be set first, because the parameterless constructor leaves it null.
            format.draw(g, text, rect);
        }

    }

    public class cellFormat
    {
        public ARGB backColor;
        public ARGB bkColor;
        public ARGB fontColor;
        public PELVILIAFont font;
        public AliType xAliType;
        public AliType yAliType;
        public void draw(Graphics g, string text, Rectangle rect)
        {

            // The fill comes first and the border follows, so the border is not covered by the
            // background.
            Dr.DrawRectangleFill(rect, g, backColor);
            Dr.DrawRectangle(rect, g, bkColor);
            // Rectangle is a struct, so this shift down by one pixel changes only the local copy.
            // A rect at (10,20) sized 100×18 has its text placed at (10,21), and the caller's
            // rectangle stays as it was.
            rect.Offset(0, 1);
            // NoWrap keeps the text on a single line inside the shifted rectangle.
            Dr.DrawString(text, font, fontColor, rect, g, xAliType, yAliType, 0, StringFormatFlags.NoWrap);

        }

        /// <summary>
        /// bkColor is not a parameter, so it keeps its default value until it is assigned, and draw
        /// uses that value for the border.
        /// </summary>
        public cellFormat(ARGB fontColor, ARGB backColor, PELVILIAFont font, AliType xAliType, AliType yAliType)
        {
            this.fontColor = fontColor;
            this.backColor = backColor;
            this.font = font;
            this.xAliType = xAliType;
            this.yAliType = yAliType;
        }

        public cellFormat()
        {
        }

        //返回一个该对象的多一个克隆对象 有时候之前的某个对象需要改变克隆 某个数值不影响原对象
        public cellFormat Copy()
        {
            // Copies every field into a new instance, so assigning a field on the copy leaves the
            // original's fields unchanged.
            cellFormat a = new cellFormat();
            a.backColor = this.backColor;
            a.bkColor = this.bkColor;
            a.fontColor = this.fontColor;
            a.font = this.font;
            a.xAliType = this.xAliType;
            a.yAliType = this.yAliType;
            return a;
        }
    }

}
