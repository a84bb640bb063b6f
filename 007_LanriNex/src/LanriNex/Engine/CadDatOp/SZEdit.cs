/*
 * Stores a fixed set of named values in a drawing object's XData and reads them back into a
 * CadDatOperator. WriteSZ fetches each value from the operator by key and puts them behind an
 * ObjectInfo/XZ/ZB header, then ReadSZ finds that header and pairs the entries after it. Both
 * methods rely on the same entry order, so they must change together.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using LanveRix;

namespace LanriNex.Engine.CadDatOp
{
    public class SZEdit
    {
        /// <summary>
        /// Resource ids resolved to key names; each key is written as a 1001 entry followed by its
        /// 1000 string value.
        /// </summary>
        private static readonly int[] TextFieldIds =
        {
            64010, 64022, 64038, 64054, 64072, 64088, 64102, 64118, 64132, 64144,
            64156, 64174, 64190, 64204, 64220, 64236, 64252, 64266, 64284, 64298,
            64310, 64322, 64334, 64346, 64358, 64370, 64384, 64396, 64406
        };

        /// <summary>
        /// These keys carry group code 1040 real values instead of strings.
        /// </summary>
        private static readonly int[] DoubleFieldIds = { 64418, 64430, 64442 };

        public bool WriteSZ(DBObject obj, CadDatOperator szop)
        {
            List<TypedValue> xdata = new List<TypedValue>();

            xdata.Add(new TypedValue(1001, "ObjectInfo"));
            xdata.Add(new TypedValue(1000, "XZ/ZB"));
            xdata.Add(new TypedValue(1000, szop.GetValue("类型")));

            xdata.Add(new TypedValue(1000, szop.GetValue("X")));
            xdata.Add(new TypedValue(1000, szop.GetValue("Y")));

            foreach (int id in TextFieldIds)
            {
                string key = Resources2.StringTable.GetString2(id);
                xdata.Add(new TypedValue(1001, key));
                xdata.Add(new TypedValue(1000, szop.GetValue(key)));
            }

            foreach (int id in DoubleFieldIds)
            {
                string key = Resources2.StringTable.GetString2(id);
                xdata.Add(new TypedValue(1001, key));
                xdata.Add(new TypedValue(1040, szop.GetValueDouble(key)));
            }

            // The object is reopened for write before its XData is replaced.
            obj = CadUtil.GetEn_(obj.Id, OpenMode.ForWrite);

            obj.XData = new ResultBuffer(xdata.ToArray());
            return true;
        }
        public CadDatOperator ReadSZ(DBObject obj)
        {
            CadDatOperator ob = null;
            if (obj.XData != null)
            {
                var tvs = obj.XData.AsArray();
               
                // Fewer than five entries cannot hold the header with type, X and Y, so null is
                // returned.
                if (tvs.Length < 5)
                {
                    return ob;
                }
                bool isOb = false;
                int v = 0;
                for (; v < tvs.Length; v++)
                {
                    // The bound keeps v+4 in range, and isOb lets only the first header match.
                    if (v < tvs.Length - 4 && tvs[v].Value.ToString() == "ObjectInfo" && tvs[v + 1].Value.ToString() == "XZ/ZB" && !isOb)
                    {
                        ob = new CadDatOperator();
                        ob.id = obj.ObjectId;
                        ob.AddValue("类型", tvs[v + 2].Value.ToString(), false);

                        ob.AddValue("X", tvs[v + 3].Value.ToString(), false);
                        ob.AddValue("Y", tvs[v + 4].Value.ToString(), false);
                        isOb = true;
                    }
                    else if (isOb && (v % 2 == 0))
                    {
                        ob.AddValue(tvs[v - 1].Value.ToString(), tvs[v].Value.ToString(), false);
                    }
                }
            }
            // Null when there is no XData or no header.
            return ob;
        }

    }
}
