/*
 * Gives string access by name to a list of ReField entries; reads and writes go through the
 * matching entry's value property.
 */
using System.Collections.Generic;
using CoreSYS;

namespace SuperExcel.Tool
{
    public class ReflexOp
    {
        public List<ReField> fields;

        /// <summary>
        /// Linear search where the first matching entry wins. fields must already be assigned, or
        /// the foreach throws.
        /// </summary>
        public ReField GetObj(string name)
        {
            foreach (var item in fields)
            {
                if (item.name == name)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// An unknown name reads as an empty string, and writing to it is ignored.
        /// </summary>
        public string this[string name] {
            get
            {
                ReField field = GetObj(name);
                if (field == null)
                {
                    return "";
                }
                return field.value;
            }
            set
            {
                ReField field = GetObj(name);
                if (field != null)
                {
                    field.value = value;
                }
            }
        }

        /// <summary>
        /// True when every value is blank or whitespace, including an empty list. A null value
        /// throws on Trim.
        /// </summary>
        public bool isVoid()
        {
            foreach (var item in fields)
            {
                if (item.value.Trim() != "")
                {
                    return false;
                }
            }
            return true;
        }
    }
}
