/*
 * Defines two serializable style holders for an image button. IcoStylt wraps one bitmap, either
 * read from a path through SX.openImg or taken from an existing bitmap, plus an isClick flag.
 * ButtionStylt groups four IcoStylt states (down, fire, normal and prohibit) with tooltip text and
 * a click type, and exposes each state's bitmap through read-only properties. ClickImg chooses
 * which state's image represents the clicked look, based on those isClick flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;



namespace CoreUI {
    /// <summary>
    /// 这是Ico选项的样式
    /// </summary>
    [Serializable]
    public partial class IcoStylt {
        /// <summary>
        /// 这是图片的路径，不用特意获取
        /// </summary>
        public string IcoPath;
        /// <summary>
        /// Set only by the constructors, so an instance built with the parameterless constructor
        /// keeps it null and Img returns null.
        /// </summary>
        Bitmap _ico;
        public bool isClick;

        /// <summary>
        /// 获取图片
        /// </summary>
        public Bitmap Img {
            get { return _ico; }
        }

        /// <summary>
        /// 这是Ico选项的样式
        /// </summary>
        public IcoStylt() { }

        /// <summary>
        /// 从图片路径加载，图片只在这里读取一次
        /// </summary>
        public IcoStylt(string IcoPath, bool isClick = false) {
            this.IcoPath = IcoPath;
            // The image is read here once; assigning IcoPath later does not reload _ico.
            _ico = SX.openImg(IcoPath);
            this.isClick = isClick;
        }

        /// <summary>
        /// 直接使用已有的图片
        /// </summary>
        public IcoStylt(Bitmap img, bool isClick = false) {
            // An empty IcoPath records that the bitmap came from memory rather than from a file
            // path.
            IcoPath = "";
            _ico = img;
            this.isClick = isClick;
        }
    }

    /// <summary>
    /// 这是按钮选项的样式
    /// </summary>
    [Serializable]
    public class ButtionStylt {

        /// <summary>
        /// 正常的时图片
        /// </summary>
        public IcoStylt dowFile;
        /// <summary>
        /// 触发的时候的图片
        /// </summary>
        public IcoStylt fireFile;
        /// <summary>
        /// 当未启用时
        /// </summary>
        public IcoStylt norFile;
        /// <summary>
        /// 当按钮被禁用的时候
        /// </summary>
        public IcoStylt ProhibitFile;
        /// <summary>
        /// 当悬浮上去的时候显示的种子，如果为空或者为NULL则不显示；
        /// </summary>
        public string toolText;

        /// <summary>
        /// 这是它的选中类型
        /// </summary>
        public ClickType isClickType;

        /// <summary>
        /// 获取正常图片
        /// </summary>
        public Bitmap ImgNor {
            // These getters dereference the state fields directly, so the matching IcoStylt must
            // be assigned first, which the parameterless constructor does not do.
            get { return norFile.Img; }
        }
        /// <summary>
        /// 获取触发图片
        /// </summary>
        public Bitmap ImgDow {
            get { return dowFile.Img; }
        }
        /// <summary>
        /// 获取触发时的图片
        /// </summary>
        public Bitmap ImgFire {
            get { return fireFile.Img; }
        }
        /// <summary>
        /// 获取禁用图片
        /// </summary>
        public Bitmap ImgProhibit {
            get { return ProhibitFile.Img; }
        }

        /// <summary>
        /// 当点击这个图片时候应该显示的
        /// </summary>
        public Bitmap ClickImg {
            // Checks the isClick flags in a fixed order: normal, then fire, then down. The first
            // flagged state wins; the prohibit state is never considered.
            get {
                // For example, if both fireFile and dowFile have isClick true, the fire image is
                // returned because fireFile is checked before dowFile.
                if (norFile.isClick)
                    return norFile.Img;
                else if (fireFile.isClick)
                    return fireFile.Img;
                else if (dowFile.isClick)
                    return dowFile.Img;
                // When no flag is set, falls back to the normal image, the same result as when
                // norFile itself is flagged.
                return norFile.Img;
            }
        }

        /// <summary>
        /// 这个图片按钮选项的样式
        /// </summary>
        public ButtionStylt() {
        }

        /// <summary>
        /// 这是按钮选项的样式
        /// </summary>
        /// <param name="dowFile">正常图片</param>
        /// <param name="fireFile">按下图片</param>
        /// <param name="norFile">弹起图片</param>
        /// <param name="ProhibitFile">失效图片</param>
        /// <param name="isClickType">点击类型</param>
        /// <param name="toolText">提示</param>
        public ButtionStylt(IcoStylt dowFile, IcoStylt fireFile, IcoStylt norFile, IcoStylt ProhibitFile, ClickType isClickType, string toolText) {
            this.dowFile = dowFile;
            this.fireFile = fireFile;
            this.norFile = norFile;
            this.ProhibitFile = ProhibitFile;
            this.isClickType = isClickType;
            this.toolText = toolText;
        }
        /// <summary>
        /// 这是按钮选项的样式，失效效果自动生成
        /// </summary>
        /// <param name="dowFile"></param>
        /// <param name="fireFile"></param>
        /// <param name="norFile"></param>
        /// <param name="isClickType">点击类型</param>
        /// <param name="toolText">提示</param>
        public ButtionStylt(IcoStylt dowFile, IcoStylt fireFile, IcoStylt norFile, ClickType isClickType, string toolText) {
            this.dowFile = dowFile;
            this.fireFile = fireFile;
            this.norFile = norFile;
            // The disabled state is not supplied by the caller here; it is built through the path
            // constructor with an empty path.
            ProhibitFile = new IcoStylt("");
            this.isClickType = isClickType;
            this.toolText = toolText;
        }
        /// <summary>
        /// 这是按钮选项的样式
        /// </summary>
        public ButtionStylt(Bitmap img, Bitmap fireFile, Bitmap dowImg, ClickType isClickType, string toolText) {
            // Parameter order differs from the field order: the first bitmap becomes the normal
            // state, the third becomes the down state, and all three states are created with
            // isClick false.
            dowFile = new IcoStylt(dowImg, false);
            this.fireFile = new IcoStylt(fireFile, false);
            norFile = new IcoStylt(img, false);
            ProhibitFile = new IcoStylt("");
            this.isClickType = isClickType;
            this.toolText = toolText;
        }
    }


}
