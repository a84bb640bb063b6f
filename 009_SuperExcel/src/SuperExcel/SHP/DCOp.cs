/*
 * Coor reads the spatial reference of the OGR layer held by a Lay as WKT, and imports WKT into it
 * from a string or a text file. ZDOp keeps ZDpros, a cached list of field descriptors built from
 * the layer definition in field order. Every change to the layer's fields calls UpZD afterwards,
 * which rebuilds that list. A ZDOp made without a Lay acts as a virtual table: creating a field
 * only appends a name-only ZDPro to the list. Name lookups scan ZDpros in order and take the first
 * match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using OSGeo.OGR;
using SSDK;
using ValneBex.GisVer;

namespace SuperExcel.SHP
{
    public partial class Coor
    {
        /// <summary>
        /// Raw OGR layer, copied from the owning Lay in the constructor; every spatial reference
        /// call goes through it.
        /// </summary>
        public Layer lay = null;
        public object coorObj;
        /// <summary>
        /// 坐标系WKT值
        /// </summary>
        public string CoorWKT
        {
            // Returns an empty string when GetSpatialRef throws or yields no reference, so callers
            // cannot tell a missing reference from an empty WKT.
            get
            {
                OSGeo.OSR.SpatialReference coor = null;
                string wktstr;
                try
                {
                    coor = lay.GetSpatialRef();
                }
                catch (Exception ee)
                {
                    return "";
                }
                if (coor == null) return "";
                coor.ExportToWkt(out wktstr);
                return wktstr;
            }
            // Writes the WKT into the object returned by GetSpatialRef; a throw or a null
            // reference makes the assignment do nothing.
            set
            {
                OSGeo.OSR.SpatialReference coor = null;
                string wktstr;
                wktstr = value;
                try
                {
                    coor = (OSGeo.OSR.SpatialReference)lay.GetSpatialRef();
                }
                catch(Exception ee){ return; }
                if (coor == null) return;
                coor.ImportFromWkt(ref wktstr);
            }
        }

        /// <summary>
        /// ImportFromWkt follows the OGR convention that 0 means success, so any other code, or a
        /// layer with no spatial reference, gives false.
        /// </summary>
        public bool SetCoor(string WKT)
        {
            OSGeo.OSR.SpatialReference coor = null;
            coor = lay.GetSpatialRef();
            if (coor == null) return false;
            int er = coor.ImportFromWkt(ref WKT);
            if (er == 0) return true;
            return false;
        }

        /// <summary>
        /// Reads the whole file as one WKT string; a missing file returns false without touching
        /// the layer.
        /// </summary>
        public bool SetCoorForFile(string file)
        {
            CoreSYS.TextFileOp tx;
            if (!System.IO.File.Exists( file)) return false;
            tx = new CoreSYS.TextFileOp(file);
            string wkt=tx.ReadForText();
            tx.Close();
            return this.SetCoor(wkt);
        }

        /// <summary>
        /// 坐标系名称
        /// </summary>
        public string CoorName
        {
            get
            {
                return "";
            }
        }
        
        #region 初始化

        /// <summary>
        /// Owning Lay wrapper; the constructor takes its lay, so it must already be opened.
        /// </summary>
        public Lay par;
        public Coor(Lay lay)
        {
            OpInit();//运算符初始化
            par = lay;
            this.lay = par.lay;
        }

        #endregion

    }

    /// <summary>
    /// 属性字段基本操作类，封装了相关的基本方法
    /// </summary>
    public partial class ZDOp
    {
        public Lay lay = null;
        public List<ZDPro> ZDpros;
        /// <summary>
        /// Joins each entry's string form in parentheses, separated by commas, and trims the
        /// trailing comma; two fields give "(a),(b)", no fields give "".
        /// </summary>
        public override string ToString()
        {
            string str = "";
            for (int a = 0; a < ZDpros.Count; a++)
            {
                str = str + "(" + ZDpros[a] + "),";
            }
            if (str != "") str = str.Substring(0, str.Length - 1);
            return str;
        }
        #region 基本方法
        /// <summary>
        /// 获取表对象的属性字段名集合
        /// </summary>
        /// <returns></returns>
        public List<string> GetZDnames()
        {
            List<string> ls = new List<string>();
            for (int a = 0; a < ZDpros.Count; a++)
            {
                ls.Add(ZDpros[a].name);
            }
            return ls ;
        }
        #endregion

        #region 初始化

        /// <summary>
        /// 构造虚拟表的属性表对象，没有读取功能
        /// </summary>
        public ZDOp()
        {
            ZDpros = new List<ZDPro>();
            OpInit();//运算符初始化
        }

        /// <summary>
        /// 构造带有属性表读取功能的对象
        /// </summary>
        /// <param name="lay"></param>
        public ZDOp(Lay lay)
        {
            ZDpros = new List<ZDPro>();
            OpInit();//运算符初始化
            this.lay = lay;
            this.UpZD();
        }

        /// <summary>
        /// 添加属性字段
        /// </summary>
        /// <returns></returns>
        public void UpZD()
        {
            // ZDpros is cleared before the loop, so an exception part way leaves only the fields
            // read so far; the exception is swallowed.
            FeatureDefn fdf;
            try
            {
                fdf = lay.lay.GetLayerDefn(); ;
                ZDpros.Clear();
                for (int a = 0; a < fdf.GetFieldCount(); a++)
                {
                    ZDpros.Add(new ZDPro(fdf.GetFieldDefn(a)));
                }
            }
            catch (Exception ee)
            {
                return ;
            }
        }

        #endregion

        #region 字段态度过程

        /// <summary>
        /// 通过名称获取属性字段运算对象
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public ZDPro GetObj(string name)
        {
            ZDPro fs = null;
            foreach (ZDPro zd in ZDpros)
            {
                if (zd.name == name)
                {
                    fs = zd;
                    break;
                }
            }
            return fs;
        }

        /// <summary>
        /// 通过名称获取属性字段运算对象在集合中的索引
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int GetObjIndex(string name)
        {
            // Returns -1 when no field has the name; otherwise the first matching position, which
            // matches the OGR field index because UpZD adds fields in definition order.
            int index = 0;
            while (true)
            {
                if (index >= ZDpros.Count) return -1;
                if (ZDpros[index].name == name) return index;
                index++;
            }
        }

        /// <summary>
        /// 创建字段带有详细描述，并不带参数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        public bool CreateZD(string name, int type, int width)
        {
            FieldDefn fdf = null;
            // A name already in ZDpros is refused with false, before anything is sent to the
            // layer.
            if (GetObj(name) != null) return false;
            fdf = new FieldDefn(name, (FieldType)type);
            fdf.SetWidth(width);
            // Without a layer, type and width are not kept; only the name is stored.
            if (lay == null)
            {
                ZDpros.Add(new ZDPro(name));
                return true;
            }
            // Approximate creation is not allowed (flag 0); the list is then rebuilt so it
            // reflects what the layer actually contains.
            lay.lay.CreateField(fdf, 0);
            this.UpZD();
            return true;
        }

        /// <summary>
        /// 创建属性字段
        /// </summary>
        /// <param name="name">字段名</param>
        /// <param name="type">字段类型</param>
        /// <returns>是否成功</returns>
        public bool CreateZD(string name, ZDType type=ZDType.文本)
        {
            FieldDefn fdf=null;
            if (GetObj(name) != null) return false;
            fdf = new FieldDefn(name, (FieldType)ZDPro.ZDtypeToField(type));
            // Only text fields get an explicit width of 254; other types keep the OGR default.
            if (type == ZDType.文本) fdf.SetWidth(254);
            if (lay == null)
            {
                ZDpros.Add(new ZDPro(name));
                return true;
            }
            lay.lay.CreateField(fdf, 0);
            this.UpZD();
            return true;
        }

        /// <summary>
        /// 获取文本长度
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        private int GetZDLeng(string txt)
        {
            // Weighted length: ASCII letters and digits count 1, every other character counts 2.
            // For example, "地块ID" gives 2 + 2 + 1 + 1 = 6.
            int leng = 0;
            string str = txt;
            for (int a = 0; ; a++)
            {
                if (a >= str.Length) break;
                char s = str[a];
                if (CoreSYS.YZ.isABC( s) || CoreSYS.YZ.isNum(s))
                {
                    leng++;
                }
                else
                {
                    leng = leng + 2;
                }
            }
            return leng;
        }

        /// <summary>
        /// 创建属性字段,名字集合
        /// </summary>
        /// <param name="names">字段名集合</param>
        /// <returns>长度大于10的名字会被重新命名，客户端需要重新获取字段名集合</returns>
        public bool CreateZDS(params string[] names)
        {
            int a,b;
            string str;
            FieldDefn fdf = null;
            a= 1;
            // Names whose weighted length exceeds 10 are overwritten in the caller's array with
            // 字段1, 字段2 and so on. The counter only advances on renamed entries, so {"A",
            // "很长的中文字段名称"} becomes {"A", "字段1"}, since 9 × 2 = 18. Such a generated name has a
            // weighted length of 5, so it passes the limit.
            for (b = 0; b < names.Count(); b++)
            {
                str = names[b];
                if (GetZDLeng(str) > 10)
                {
                    names[b] = "字段"+a;
                    a++ ;
                }
            }
            foreach (string field in names)
            {
                // Names already on the layer are skipped, and so is a repeat within the same call,
                // because each new name is added to ZDpros as soon as it is created.
                if (GetObj(field) != null) continue;
                if (lay == null)
                {
                    ZDpros.Add(new ZDPro(field));
                    continue;
                }
                // Every field created here is text with width 254.
                fdf = new FieldDefn(field, (FieldType)ZDPro.ZDtypeToField(ZDType.文本));
                fdf.SetWidth(254);
                lay.lay.CreateField(fdf, 0);
                ZDpros.Add(new ZDPro(field));
            }
            // The final rebuild replaces the name-only entries added during the loop with
            // descriptors read from the layer; the method returns true even when every name was
            // skipped.
            this.UpZD();
            return true;
        }

        /// <summary>
        /// 删除字段
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool DeleteZD(string name)
        {
            int index;
            while (true)
            {
                // The loop body runs once. When the name is absent the list is still refreshed
                // before false is returned.
                index = GetObjIndex(name);
                if (index == -1)
                {
                    this.UpZD();
                    return false;
                }
                break;
            }
            // Deletes by the position found in ZDpros, so the list must match the layer's current
            // field order; the rebuild afterwards shifts the later indices down by one.
            lay.lay.DeleteField(index);
            this.UpZD();
            return true;
        }

        #endregion
    }
}
