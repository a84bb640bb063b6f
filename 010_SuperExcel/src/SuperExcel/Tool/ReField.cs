/*
 * Binds a field name, a string value and a type tag to a target object, so that assigning value
 * writes into that object's public field of that name through reflection.
 */
using System;
using System.Reflection;
using CoreSYS;

namespace SuperExcel.Tool
{
    public class ReField
    {
        public object obj;

        public string name;

        private string _value;

        public string type;

        public string value
        {
            get
            {
                return _value;
            }
            set
            {
                // The string is stored first; without a target object nothing else happens.
                _value = value;
                if (obj == null)
                {
                    return;
                }
                // GetFields with no flags returns only public fields, so a non-public field of
                // that name is never written.
                FieldInfo[] infos = obj.GetType().GetFields();
                for (int i = 0; i < infos.Length; i++)
                {
                    FieldInfo info = infos[i];
                    if (info.Name != name)
                    {
                        continue;
                    }
                    // v stays null when no branch matches t, and the field is then set to null. A
                    // failed TryParse leaves 0 or DateTime.MinValue.
                    object v = null;
                    string t = type;
                    if (t == "")
                    {
                        v = value;
                    }
                    else if (t == "")
                    {
                        int n;
                        int.TryParse(value, out n);
                        v = n;
                    }
                    else if (t == "")
                    {
                        double d;
                        double.TryParse(value, out d);
                        v = d;
                    }
                    else if (t == "")
                    {
                        float fl;
                        float.TryParse(value, out fl);
                        v = fl;
                    }
                    else if (t == "")
                    {
                        DateTime dt;
                        DateTime.TryParse(value, out dt);
                        v = dt;
                    }
                    info.SetValue(obj, v);
                }
            }
        }

        public ReField()
        {
        }

        public override string ToString()
        {
            // For example, name "a", value "1", type "int" gives "a:1[int]".
            return string.Format("{0}:{1}[{2}]", name, value, type);
        }
    }
}
