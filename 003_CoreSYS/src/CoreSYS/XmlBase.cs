/*
 * XmlBase saves and reloads itself as XML. It remembers the path it was read from, so Save can
 * write back to that same file. XmlIO<T> offers static helpers that turn any T with a
 * parameterless constructor into binary files, XML files or XML strings, and back again. Readers
 * never throw: on a missing file or any failure they return a fallback object. Writers return
 * false on failure. Each file operation first asks OSEnvironment to create the target's directory.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace CoreSYS
{
    /// <summary>
    /// XML基类, 用于XML文件生成
    /// </summary>
    [Serializable]
    public partial class XmlBase
    {
        /// <summary>
        /// Set only by Read or NullCpu, so an instance built with new cannot Save (Save returns
        /// false) until it has come through Read.
        /// </summary>
        private string path;
        /// <summary>
        /// 文件不存在或读取失败时生成默认对象
        /// </summary>
        public delegate object VoidFun();
        /// <summary>
        /// 读取XML文件, type为返回对象类型
        /// </summary>
        public static object Read(string XmlFilePath, Type type, VoidFun fun = null)
        {
            // The directory is created even when only reading, so a later Save to this path has a
            // folder to write into.
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(XmlFilePath));
            try
            {
                // 文件不存在的话直接返回空对象
                if (!System.IO.File.Exists(XmlFilePath))
                {
                    // A missing file is not an error: the caller gets the object built by fun, or
                    // null when fun is null.
                    return NullCpu(XmlFilePath, fun);
                }
                XmlSerializer xmlSerializer = new XmlSerializer(type);
                Stream stream = new FileStream(XmlFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                // If type does not derive from XmlBase, the as-cast yields null, the next
                // assignment throws, and the catch returns the fallback instead.
                XmlBase tempXmlBase = xmlSerializer.Deserialize(stream) as XmlBase;
                tempXmlBase.path = XmlFilePath;
                stream.Close();
                return tempXmlBase;
            }
                // 如果发生任何异常返回一个空的对象
            catch (Exception e)
            {
                // Any failure, such as malformed XML or a root element that does not match type,
                // falls back the same way as a missing file.
                return NullCpu(XmlFilePath, fun);
            }
        }

        /// <summary>
        /// Stamps the default object with the path, so calling Save on it creates the file that was
        /// missing or unreadable.
        /// </summary>
        private static object NullCpu(string XmlFilePath, VoidFun fun)
        {
            XmlBase xmlBase;
            if (fun != null)
            {
                xmlBase = fun() as XmlBase;
            }
            else
            {
                return null;
            }
            xmlBase.path = XmlFilePath;
            return xmlBase;
        }
        /// <summary>
        ///  保存XML,以默认路径
        /// </summary>
        public bool Save()
        {
            // Without a path there is nowhere to write, so nothing is attempted.
            if (path == null) return false;
            Stream stream = null;
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(path));
            stream = null;
            try
            {
                // Uses the runtime type rather than XmlBase, so the fields of the derived class
                // are written.
                XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
                // FileMode.Create truncates any existing file before writing.
                stream = new FileStream(path
                    , FileMode.Create, FileAccess.Write, FileShare.Read);
                xmlSerializer.Serialize(stream,this);
                stream.Close();
            }
            catch (Exception e)
            {
                if (stream != null)
                {
                    stream.Close();
                }
                return false;
            }
            // The stream was already closed in the try block; closing it again is harmless.
            stream.Close();

            return true;
        }

    }
    /// <summary>
    /// The new() constraint lets every reader hand back a fresh T as its fallback.
    /// </summary>
    public static class XmlIO<T> where T : new() {
        /// <summary>
        /// 获取参数的类型，显示用
        /// </summary>
        public static Type GetType() {
            // For reference types default(T) is null, so an instance is built to ask its type;
            // value types already have one.
            T t = default(T);
            if (t == null)
            {
                t = new T();
            }
            Type _type = t.GetType();
            t = default(T);

            return _type;
        }
        /// <summary>
        /// 序列化对象T到一个文件
        /// </summary>
        /// <param name="file">要保存的文件名</param>
        public static bool ObjToBit(T obj, string file) {
            // BinaryFormatter needs T, and everything it references, to be marked serializable;
            // otherwise Serialize throws and the method returns false.
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(file));

            System.IO.Stream stream = null;

            try {
                stream = new System.IO.FileStream(file, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                serializer.Serialize(stream, obj);
                stream.Close();
            } catch (Exception e) {
                if (stream != null) {
                    stream.Close();
                }
                return false;
            }

            return true;
        }
        /// <summary>
        /// 从一个文件反序列化对象T
        /// </summary>
        /// <param name="file">要读取的文件名</param>
        public static T BitTOObj(string file) {
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(file));
            // The fallback is built first and returned both for a missing file and for any error,
            // so callers cannot tell these cases from a stored default; the overload with isOk
            // reports the difference.
            T t = new T();
            try {
                if (!System.IO.File.Exists(file)) {
                    return t;
                }
                System.IO.Stream stream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                object obj = serializer.Deserialize(stream);
                stream.Close();
                return (T)obj;
            } catch (Exception e) {
                return t;
            }
        }

        /// <summary>
        /// 从一个文件反序列化对象T
        /// </summary>
        /// <param name="file">要读取的文件名</param>
        public static T BitTOObj(string file, out bool isOk) {
            // isOk stays true only when deserialization and the cast to T both succeed.
            isOk = true;

            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(file));
            T t = new T();
            try {
                if (!System.IO.File.Exists(file)) {
                    isOk = false;
                    return t;
                }
                System.IO.Stream stream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                object obj = serializer.Deserialize(stream);
                stream.Close();
                return (T)obj;
            } catch (Exception e) {
                isOk = false;
                return t;
            }
        }
        /// <summary>
        /// 序列化对象T到一个XML文件
        /// </summary>
        /// <param name="XmlFileSavePath">保存的XML文件名</param>
        public static bool ObjToXml(T obj, string XmlFileSavePath) {
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(XmlFileSavePath));

            System.IO.Stream stream = null;
            try {
                // Using obj.GetType() writes a derived object with its own fields. A null obj
                // throws here and the method returns false.
                XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());
                stream = new FileStream(XmlFileSavePath
                    , FileMode.Create, FileAccess.Write, FileShare.Read);
                xmlSerializer.Serialize(stream, obj);
                stream.Close();
            } catch (Exception e) {
                if (stream != null) {
                    stream.Close();
                }
                return false;
            }
            if (stream != null) {
                stream.Close();
            }

            return true;
        }

        /// <summary>
        /// 序列化对象T到一个XML文件
        /// </summary>
        /// <param name="XmlFileSavePath">保存的XML文件名</param>
        public static bool ObjToXmlToANSI(T obj, string XmlFileSavePath) {
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(XmlFileSavePath));

            // The serializer writes UTF-8 into a side file named after the target plus
            // ".temp.xml". Its bytes are then re-encoded and copied to the real target, and the
            // side file is left on disk.
            bool isok = XmlIO<T>.ObjToXml(obj, XmlFileSavePath + @".temp.xml");
            if (!isok)
                return false;
            System.IO.Stream fs = System.IO.File.OpenRead(XmlFileSavePath + @".temp.xml");

            System.IO.BinaryReader r = new System.IO.BinaryReader(fs);

            // Reads the whole temporary file into memory; the int cast limits this to files under
            // 2 GB.
            byte[] orig = r.ReadBytes((int)fs.Length);

            // Code page 936 is the simplified Chinese GBK encoding. The XML declaration copied
            // from the temporary file keeps its original encoding text.
            byte[] strb = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.GetEncoding(936), orig);

            fs.Close();
            // Opening the target with FileMode.Create truncates it; no exception is caught here,
            // so I/O errors reach the caller.
            fs = System.IO.File.Open(XmlFileSavePath, System.IO.FileMode.Create);

            fs.Write(strb, 0, strb.Length);
            fs.Close();
            return true;
        }

        /// <summary>
        /// 序列化T为XML,返回字符串
        /// </summary>
        public static string ObjToXmlText(T t) {
            try {
                // StringWriter reports UTF-16, so the returned text declares encoding utf-16.
                using (System.IO.StringWriter sr = new System.IO.StringWriter()) {
                    XmlSerializer xs = new XmlSerializer(t.GetType());
                    xs.Serialize(sr, t);
                    return sr.ToString();
                }
            } catch (Exception e) {
                // An empty string signals any failure, including a null t.
                return "";
            }
        }
        /// <summary>
        /// 反序列化XML到对象
        /// </summary>
        public static T XmlToObj(string XmlFilePath) {
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(XmlFilePath));
            T t = new T();

            try {
                if (!System.IO.File.Exists(XmlFilePath)) {
                    return t;
                }
                // The type comes from the fresh T, which equals typeof(T) here.
                Type _type = t.GetType();
                XmlSerializer xmlSerializer = new XmlSerializer(_type);
                Stream stream = new FileStream(XmlFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                object obj = xmlSerializer.Deserialize(stream);
                stream.Close();
                // A successful read returns the deserialized object, and the fallback t is
                // discarded.
                return (T)obj;

            } catch (Exception) {
                return t;
            }

        }

        /// <summary>
        /// 反序列化XML到对象
        /// </summary>
        public static T XmlToObjText(string XmlText) {
            T t = new T();
            try {
                using (System.IO.StringReader reader = new System.IO.StringReader(XmlText)) {
                    Type _type = t.GetType();
                    XmlSerializer xmlSerializer = new XmlSerializer(_type);
                    // t is replaced only after Deserialize succeeds, so a null or malformed
                    // XmlText leaves the freshly built T to be returned.
                    t = (T)xmlSerializer.Deserialize(reader);
                }

                return t;

            } catch (Exception) {
                return t;
            }

        }
    }
}
