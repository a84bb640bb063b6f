using System;
using System.Reflection;

namespace Bootstrap2
{
    /// <summary>
    /// 启动钩子: 类的静态构造里 Touch 一下, 第一次 Touch 时注册内嵌程序集的解析
    /// </summary>
    public static class Startup
    {
        static Startup()
        {
            EmbeddedResources.RegisterResourceResolver();
        }

        public static void Touch()
        {
        }
    }

    /// <summary>
    /// 找不到的程序集从本程序集的内嵌资源 (资源名以 "程序集名.dll" 结尾) 加载; 只注册一次
    /// </summary>
    public static class EmbeddedResources
    {
        static bool registered;

        public static void RegisterResourceResolver()
        {
            if (registered) return;
            registered = true;
            AppDomain.CurrentDomain.AssemblyResolve += Resolve;
        }

        static Assembly Resolve(object sender, ResolveEventArgs e)
        {
            string file = new AssemblyName(e.Name).Name + ".dll";
            Assembly asm = typeof(EmbeddedResources).Assembly;
            foreach (string r in asm.GetManifestResourceNames())
            {
                if (!r.EndsWith(file, StringComparison.OrdinalIgnoreCase)) continue;
                using (var st = asm.GetManifestResourceStream(r))
                {
                    byte[] buf = new byte[st.Length];
                    st.Read(buf, 0, buf.Length);
                    return Assembly.Load(buf);
                }
            }
            return null;
        }
    }
}
