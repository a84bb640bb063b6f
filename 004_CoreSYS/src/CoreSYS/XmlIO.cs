/*
 * Saves and loads objects of T to files, either with BinaryFormatter or with XmlSerializer, and
 * converts them to and from XML strings. Each file method first creates the folder of its path
 * through OSEnvironment. Loaders start from a new T() and return that fresh instance when the file
 * is missing or any exception occurs, so only the isOk overload lets a caller see the difference.
 * Savers return false on an exception, except in the code page conversion step. Binary loading
 * goes through a SerializationBinder that limits which types may be created.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace CoreSYS
{
    public static class XmlIO<T> where T : new()
    {
        /// <summary>
        /// Every rejection throws SerializationException, which makes Deserialize fail and so sends
        /// the loaders to their catch block and the default T.
        /// </summary>
        private sealed class SafeBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing false makes an unresolvable name return null instead of throwing, so the
                // check below handles it.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || typeof(Delegate).IsAssignableFrom(type) || type.FullName == "System.DelegateSerializationHolder")
                    throw new SerializationException("Type not allowed: " + typeName);
                string asm = type.Assembly.GetName().Name;
                // Types from T's own assembly, or from the assembly holding this binder, are
                // accepted with no namespace check.
                if (type.Assembly == typeof(T).Assembly || type.Assembly == typeof(SafeBinder).Assembly)
                    return type;
                // Example: System.Collections.Generic.List`1 from mscorlib is accepted, while a
                // mscorlib type in System.Security.Claims is rejected; types from any other
                // assembly fall through to the throw.
                if ((asm == "mscorlib" || asm == "System" || asm == "System.Core") && !IsRestrictedNamespace(type.Namespace))
                    return type;
                throw new SerializationException("Type not allowed: " + typeName);
            }

            private static bool IsRestrictedNamespace(string ns)
            {
                if (ns == null) return false;
                // The ordinal prefix ends with a dot, so only the namespace itself and its child
                // namespaces match, not a name such as System.SecurityX.
                return ns == "System.Security" || ns.StartsWith("System.Security.", StringComparison.Ordinal)
                    || ns == "System.Runtime.Remoting" || ns.StartsWith("System.Runtime.Remoting.", StringComparison.Ordinal);
            }
        }

        /// <summary>
        /// Builds a T only to read its runtime type.
        /// </summary>
        public static Type GetType()
        {
            return (new T()).GetType();
        }
        /// <summary>
        /// FileMode.Create replaces any existing file. The binder is only set when reading; writing
        /// uses none.
        /// </summary>
        public static bool ObjToBit(T obj,string file)
        {
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(file));
            Stream serStream = null;
            try
            {
                serStream = new FileStream(file, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                BinaryFormatter ft = new BinaryFormatter();
                ft.Serialize(serStream, obj);
                serStream.Close();
            }
            catch (Exception ex)
            {
                if (serStream != null) serStream.Close();
                return false;
            }
            return true;
        }

        /// <summary>
        /// A missing file, an unreadable stream or a rejected type all give back the new T() made
        /// above.
        /// </summary>
        public static T BitTOObj( string file)
        {
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(file));
            T obj = new T();
            try
            {
                if (!System.IO.File.Exists(file))
                {
                    return obj;
                }
                Stream serStream = new FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                BinaryFormatter ft = new BinaryFormatter();
                ft.Binder = new SafeBinder();
                obj = (T)ft.Deserialize(serStream);
                serStream.Close();
                return obj;
            }
            catch (Exception ex)
            {
                return obj;
            }
        }

        /// <summary>
        /// isOk is set to false for a missing file or any exception; obj is then the fresh new T().
        /// </summary>
        public static T BitTOObj( string file ,out bool isOk)
        {
            isOk = true;
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(file));
            T obj = new T();
            try
            {
                if (!System.IO.File.Exists(file))
                {
                    isOk = false;
                    return obj;
                }
                Stream serStream = new FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                BinaryFormatter ft = new BinaryFormatter();
                ft.Binder = new SafeBinder();
                obj = (T)ft.Deserialize(serStream);
                serStream.Close();
                return obj;
            }
            catch (Exception ex)
            {
                isOk = false;
                return obj;
            }
        }

        /// <summary>
        /// Uses the runtime type of obj, so a subclass instance is written as that subclass; a null
        /// obj throws before the stream opens and the method returns false.
        /// </summary>
        public static bool ObjToXml(T obj, string XmlFileSavePath)
        {
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(XmlFileSavePath));
            Stream serStream = null;
            try
            {
                Type objType = obj.GetType();
                XmlSerializer xml = XmlSerializer.FromTypes(new Type[] { objType })[0];
               serStream = new FileStream(XmlFileSavePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                xml.Serialize(serStream, obj);
                serStream.Close();
            }
            catch (Exception ex)
            {
                if (serStream != null) serStream.Close();
                return false;
            }
            serStream.Close();
            return true;
        }

        /// <summary>
        /// Writes the XML as UTF-8 to the temp path, reads it back whole and rewrites the bytes to
        /// the target in code page 936.
        /// </summary>
        public static bool ObjToXmlToANSI(T obj, string XmlFileSavePath)
        {
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(XmlFileSavePath));
            // The UTF-8 copy goes to a temp file beside the target path, in the same folder.
            if (!ObjToXml(obj,XmlFileSavePath+ ".temp.xml")) return false;
           
            Stream sr = System.IO.File.OpenRead(XmlFileSavePath +".temp.xml");
            BinaryReader bdata = new BinaryReader(sr);
            // The length is cast to int, so the whole temp file is read in one call.
            byte[] byte1 = bdata.ReadBytes((int)sr.Length);
            byte[] byte2 = Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding(936),byte1);
            sr.Close();
            // Exceptions from this point on are not caught here and reach the caller;
            // FileMode.Create overwrites the target.
            sr = System.IO.File.Open(XmlFileSavePath, System.IO.FileMode.Create );
            sr.Write(byte2, 0, byte2.Length);
            sr.Close();
            return true;
        }

        /// <summary>
        /// Returns "" on any exception. A StringWriter reports UTF-16, so the XML declaration in
        /// the result names that encoding.
        /// </summary>
        public static string ObjToXmlText(T t)
        {
            try
            {
                Type objType = t.GetType();
                XmlSerializer xml = XmlSerializer.FromTypes(new Type[] { objType })[0];
                using (System.IO.StringWriter sw = new System.IO.StringWriter())
                {
                    xml.Serialize(sw, t);
                    return sw.ToString();
                }
            }
            catch (Exception es)
            {
                return "";
            }
        }
        /// <summary>
        /// Returns a new T() when the file is missing or its contents do not deserialize to T.
        /// </summary>
        public static T XmlToObj(string XmlFilePath)
        {
            OSEnvironment.CreateDirectory(OSEnvironment.GetDir(XmlFilePath));
            T obj = new T();
            try
            {
                if (!System.IO.File.Exists(XmlFilePath))
                {
                    return obj;
                }
                Type objType = obj.GetType();
                XmlSerializer xml = XmlSerializer.FromTypes(new Type[] { objType })[0];
                Stream serStream = new FileStream(XmlFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                obj = (T)xml.Deserialize(serStream);
                serStream.Close();
                return obj;
            }
            catch (Exception ex)
            {
               
                return obj;
            }
        }

        /// <summary>
        /// A null XmlText makes the StringReader constructor throw, which the catch turns into a
        /// fresh T.
        /// </summary>
        public static T XmlToObjText(string XmlText)
        {
            T obj = new T();

            try
            {
                Type objType = obj.GetType();
                XmlSerializer xml = XmlSerializer.FromTypes(new Type[] { objType })[0];
                using (System.IO.StringReader sr = new System.IO.StringReader(XmlText))
                {
                    obj = ((T)xml.Deserialize(sr));
                    return obj;
                }
            }
            catch (Exception es)
            {
                return obj;
            }
        }
    }
}
