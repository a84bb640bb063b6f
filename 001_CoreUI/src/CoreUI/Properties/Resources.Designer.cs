using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Diagnostics;
using System.Drawing;
using System.CodeDom.Compiler;
namespace CoreUI.Properties
{
    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    ResourceManager resourceManager = new BlankResourceManager("CoreUI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = resourceManager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap Arrow26
        {
            get
            {
                object @object = ResourceManager.GetObject("Arrow26", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap ArrowB26
        {
            get
            {
                object @object = ResourceManager.GetObject("ArrowB26", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap CheckFalse
        {
            get
            {
                object @object = ResourceManager.GetObject("CheckFalse", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap CheckTrue
        {
            get
            {
                object @object = ResourceManager.GetObject("CheckTrue", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap help
        {
            get
            {
                object @object = ResourceManager.GetObject("help", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap help_fire
        {
            get
            {
                object @object = ResourceManager.GetObject("help_fire", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap TabAdd
        {
            get
            {
                object @object = ResourceManager.GetObject("TabAdd", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap TabAdd_Dow
        {
            get
            {
                object @object = ResourceManager.GetObject("TabAdd_Dow", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap TabAdd_Fire
        {
            get
            {
                object @object = ResourceManager.GetObject("TabAdd_Fire", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap TabCen
        {
            get
            {
                object @object = ResourceManager.GetObject("TabCen", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap TabCenSel
        {
            get
            {
                object @object = ResourceManager.GetObject("TabCenSel", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap TabClose
        {
            get
            {
                object @object = ResourceManager.GetObject("TabClose", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap TabClose_Dow
        {
            get
            {
                object @object = ResourceManager.GetObject("TabClose_Dow", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap TabClose_Fire
        {
            get
            {
                object @object = ResourceManager.GetObject("TabClose_Fire", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap TabDefIco
        {
            get
            {
                object @object = ResourceManager.GetObject("TabDefIco", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap TabFire
        {
            get
            {
                object @object = ResourceManager.GetObject("TabFire", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap TabLeft
        {
            get
            {
                object @object = ResourceManager.GetObject("TabLeft", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap TabLeftSel
        {
            get
            {
                object @object = ResourceManager.GetObject("TabLeftSel", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap TabLoadIco
        {
            get
            {
                object @object = ResourceManager.GetObject("TabLoadIco", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap TabRight
        {
            get
            {
                object @object = ResourceManager.GetObject("TabRight", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap TabRightSel
        {
            get
            {
                object @object = ResourceManager.GetObject("TabRightSel", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap wait1
        {
            get
            {
                object @object = ResourceManager.GetObject("wait1", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap wait2
        {
            get
            {
                object @object = ResourceManager.GetObject("wait2", resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal Resources()
        {
        }
    }

    /// <summary>
    /// 皮肤图片资源不在程序集中时，以空白占位图代替
    /// </summary>
    internal class BlankResourceManager : ResourceManager
    {
        internal BlankResourceManager(string baseName, Assembly assembly) : base(baseName, assembly)
        {
        }

        public override object GetObject(string name, CultureInfo culture)
        {
            try
            {
                object @object = base.GetObject(name, culture);
                if (@object != null)
                    return @object;
            }
            catch (MissingManifestResourceException)
            {
            }
            // 设计器存下的图片列表、窗体图标与 LaySelsView 的名称列表：以占位图列表、系统图标、空列表代替
            if (name.EndsWith("ImageStream"))
            {
                var list = new System.Windows.Forms.ImageList();
                var images = new System.Drawing.Image[32];
                for (int i = 0; i < images.Length; i++)
                    list.Images.Add(images[i] = SX.Placeholder());
                var stream = list.ImageStream;
                // Mono 的 ImageListStreamer 只在反序列化时填入图片
                var f = typeof(System.Windows.Forms.ImageListStreamer).GetField("images", BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null && f.GetValue(stream) == null)
                {
                    f.SetValue(stream, images);
                    typeof(System.Windows.Forms.ImageListStreamer).GetField("image_size", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(stream, images[0].Size);
                }
                return stream;
            }
            if (name.EndsWith(".Icon"))
                return System.Drawing.SystemIcons.Application;
            if (name.EndsWith(".names"))
                return new System.Collections.Generic.List<object>();
            if (name.EndsWith(".namesText"))
                return new System.Collections.Generic.List<string>();
            return SX.Placeholder();
        }

        // Mono's ResourceManager.GetObject(name) does not go through the overload above.
        public override object GetObject(string name)
        {
            return GetObject(name, null);
        }

        // A designer text that was kept in the form's lost .resx is left empty.
        public override string GetString(string name, CultureInfo culture)
        {
            try
            {
                return base.GetString(name, culture);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }

        public override string GetString(string name)
        {
            return GetString(name, null);
        }
    }
}
