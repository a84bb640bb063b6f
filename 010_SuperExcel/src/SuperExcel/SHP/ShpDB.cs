/*
 * Opens a shape file through GisVerOp and exposes its first layer as one fixed table name.
 * GetTable turns that layer into a DataTable with one row per object: the attribute fields,
 * followed by coordinate strings and computed point, part, length and area values. Open must
 * succeed before any other member is used, because they all read through the ver field that Open
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace SuperExcel.SHP
{
    /// <summary>
    /// 操作shp数据
    /// </summary>
    public class ShpDB
    {
        /// <summary>
        /// Cached result of GetTableNames, filled the first time TableNames is read.
        /// </summary>
        private List<string> names;
        /// <summary>
        /// Handle to the opened file, set by Open; the layer list and the per-object iteration both
        /// come from it.
        /// </summary>
        private GisVerOp ver;
        /// <summary>
        /// Last error message, set when Open fails or GetTable throws.
        /// </summary>
        private string err;
        public string file;

        /// <summary>
        /// 连接shp
        /// </summary>
        /// <param name="shp"></param>
        /// <returns></returns>
        public bool Open(string shp)
        {
            file = shp;

            // A null result means the file could not be opened, and the reason is then read from
            // the static GisVerOp.error.
            ver = GisVerOp.OpenVerFile(shp);

            if (ver == null)
            {
                err = GisVerOp.error;
                return false;
            }

            return true;
        }

        public void Close()
        {
            ver.Close();
        }

        #region 表名


        /// <summary>
        /// 获取表所对应的字段名
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public List<string> GetTableZD(string table)
        {
            // The table argument is not used: field names always come from the first layer.
            return ver.ls.lays[0].zdOp.GetZDnames();
        }
        public List<string> TableNames
        {
            get
            {
                // Built only on first access and then reused, so later reads return the same list
                // instance.
                if (names == null)
                {
                    names = GetTableNames();
                }
                return names;
            }
        }
        /// <summary>
        /// 获取所有表名
        /// </summary>
        /// <returns></returns>
        public List<string> GetTableNames()
        {
            // The list holds one fixed name, so IsWorkNameCon matches only that name.
            return new List<string>() { "要素层" };
        }
        #endregion


        /// <summary>
        /// 将数据完全作为表返回
        /// </summary>
        /// <param name="tabName"></param>
        /// <returns></returns>
        public DataTable GetTable(string tabName)
        {
            try
            {
                DataTable tab = new DataTable();
                //获取表头属性
                Lay l = ver.ls.lays[0];
                // Attribute columns come first, then eight spatial columns; each row's values are
                // appended in that same order.
                List<string> zds = GetTableZD("");
                for (int i = 0; i < zds.Count; i++)
                {
                    tab.Columns.Add(new DataColumn(zds[i]));
                }
                //空间属性
                tab.Columns.Add(new DataColumn("X坐标串"));
                tab.Columns.Add(new DataColumn("Y坐标串"));
                tab.Columns.Add(new DataColumn("Z坐标串"));
                tab.Columns.Add(new DataColumn("类型"));
                tab.Columns.Add(new DataColumn("点数"));
                tab.Columns.Add(new DataColumn("部件数"));
                tab.Columns.Add(new DataColumn("长度/周长"));
                tab.Columns.Add(new DataColumn("面积"));
                // The callback runs once per object and adds one row per call.
                l.verOp.ForObj((GisVer.VerObj ge, int bfb, int index) =>
                {
                    ge.ReadAll();
                    //字段内容
                    List<string> v = ge.zd.GetZDValues();
                    // Each inner list is one part of the geometry, holding that part's points.
                    List<List<GisBase.V3d>> p3s = ge.Ge.vs.ShpV3d();
                    StringBuilder sb = new StringBuilder(), sbX = new StringBuilder(), sbY = new StringBuilder();
                    int pointCount = 0, partCount = 0;
                    double dis = 0;
                    for (int i = 0; i < p3s.Count; i++)
                    {
                        var p3 = p3s[i];
                        //记录点串
                        for (int j = 0; j < p3.Count; j++)
                        {
                            var p = p3[j];
                            pointCount++;
                            // The three builders fill the first, second and third spatial columns.
                            // Points in a part are joined with commas and parts with semicolons.
                            // For parts [(1,2,3),(4,5,6)] and [(7,8,9)], the columns become
                            // "1,4;7", "2,5;8" and "3,6;9", with 3 points and 2 parts.
                            sb.Append(p.x.ToString());
                            sbX.Append(p.y.ToString());
                            sbY.Append(p.z.ToString());
                            if (j != p3.Count - 1)
                            {
                                sb.Append(",");
                                sbX.Append(",");
                                sbY.Append(",");
                            }
                        }
                        if (i != p3s.Count - 1)
                        {
                            sb.Append(";");
                            sbX.Append(";");
                            sbY.Append(";");
                        }
                        //计算距离
                        if (p3.Count >= 2)
                        {
                            dis += GisBase.V3dLine.Distance(p3);
                        }
                        partCount++;
                    }
                    v.Add(sb.ToString());
                    v.Add(sbX.ToString());
                    v.Add(sbY.ToString());
                    v.Add(l.Type.ToString());
                    v.Add(pointCount.ToString());
                    v.Add(partCount.ToString());
                    v.Add(dis.ToString());
                    v.Add(ge.Ge.ge.GetArea().ToString());
                    tab.Rows.Add(v.ToArray());
                    return false;
                });
                return tab;
            }
            catch (Exception ex)
            {
                // On any exception, the message is kept and null is returned; the rows built so
                // far are discarded.
                err = ex.Message.ToString();
                return null;
            }
        }

        /// <summary>
        /// 是否包含指定工作名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool IsWorkNameCon(string name)
        {
            // Returns true only when exactly one entry equals the name.
            if (GetTableNames().Where(t => t == name).Count() == 1)
            {
                return true;
            }

            return false;
        }
    }
}
