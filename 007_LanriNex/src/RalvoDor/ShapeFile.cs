/*
 * Wraps a shapefile as an in-memory object with a field manager and a data manager. 创建 builds an
 * empty object for a new path, while 打开 fills the type, fields and records from the first layer of
 * an existing file and then closes it. 保存 writes the records back to disk, and the open mode
 * decides how it does so. In 普通模式 it deletes and rebuilds the file from 字段. In the other mode it
 * reopens the file and appends to its first layer.
 */
using System;
using ValneBex;
using ValneBex.GisVer;

namespace RalvoDor
{
    public class ShapeFile
    {
        /// <summary>
        /// Set by 打开 and read by 保存 to choose between rebuilding the file and appending to its
        /// existing first layer.
        /// </summary>
        public 打开方式 打开方式;

        /// <summary>
        /// 打开 sets this when the file cannot be opened or has no layers; 错误信息 then holds the reason
        /// and 字段 and 数据 stay null.
        /// </summary>
        public bool 是否失败;
        public string 错误信息;

        string m_path;
        ///<summary>
        ///获取文件路径
        ///</summary>
        public string 路径 { 
            get { return m_path; }
        }

        ///<summary>
        ///获取文件名
        ///</summary>
        public string 文件名 { 
            get { return CoreSYS.OSEnvironment.GetDirNameNoKZM(m_path); }
        }

        public 矢量类型 矢量类型;

        ///<summary>
        ///复制一个shp文件到其他位置
        ///</summary>
        ///<param name="欲复制的Shp文件">被复制的文件</param>
        ///<param name="复制到哪里">复制到的目标</param>
        public static bool 复制(string 欲复制的Shp文件,string 复制到哪里){
             return ValneBex.GisVerOp.CopyShp(欲复制的Shp文件,复制到哪里);
        }

        ///<summary>
        ///从本地删除一个Shp文件,包括ZD和SHX
        ///</summary>
        ///<param name="欲删除的Shp文件">一个要被删除的文件</param>
        public static bool 删除(string 欲删除的Shp文件){
             return ValneBex.GisVerOp.DelShp(欲删除的Shp文件);
        }

        ///<summary>
        ///移动一个shp文件到其他位置
        ///</summary>
        ///<param name="欲移动的Shp文件">被移动的文件</param>
        ///<param name="移动到哪里">移动到的目标</param>

        public static bool 移动(string 欲移动的Shp文件,string 移动到哪里){
            // The source is deleted only after the copy succeeds; a failed copy returns false and
            // leaves the source in place.
            if(复制(欲移动的Shp文件,移动到哪里)){
                return 删除(欲移动的Shp文件);
            }
            return false;

        }

        public 字段管理 字段;
        public 数据管理 数据;

        ///<summary>
        ///保存到本地
        ///</summary>
        public bool 保存()
        {
            ValneBex.GisVerOp op = null;
            ValneBex.GisVer.Lay v = null;

            if (this.打开方式 == RalvoDor.打开方式.普通模式)
            {
                // In 普通模式 an existing file is removed first so the rebuilt layer replaces it; if
                // that removal fails, saving stops and logs the path.
                if (FileUtil.wjsfcz文件是否存在(this.路径) && !ValneBex.GisVerOp.DelShp(this.路径))
                {
                    错误信息 = string.Format("删除旧有画布时发生错误,路径{0}", this.路径);
                    bug.输出(错误信息);
                    return false;
                }

                op = ValneBex.GisVerOp.CreateVerFile(this.路径, "");
                if (op == null)
                    return false;

                // The layer is named after the file name without extension, and the vector type is
                // cast through int to GisType, so both enums must share numeric values.
                v = op.ls.CreateLayer(CoreSYS.OSEnvironment.GetDirNameNoKZM(this.路径), (GisType)(int)this.矢量类型, "");
                // Fields are created before any record is added, so every record written below
                // finds its fields defined.
                for (int i = 0; i < this.字段.总数; i++)
                {
                    var a = 字段[i];
                    v.zdOp.CreateZD(a.名称, (int)a.类型, a.精度);
                }
            }
            else
            {
                op = ValneBex.GisVerOp.OpenVerFile(this.路径);
                if (op == null)
                    return false;

                // Outside 普通模式 the file must already exist and hold at least one layer, and
                // records are appended to that first layer.
                if (op.ls.lays.Count == 0)
                    return false;

                v = op.ls.lays[0];
            }

            // Every record in 数据 is added in both modes, each built from its geometry and field
            // values on the target layer.
            for (int i = 0; i < 数据.总数; i++)
            {
                var a = 数据[i];
                var b = new ValneBex.GisVer.VerObj(v, a.GetV3ds(), a.字段值);
                v.verOp.AddVerObj(b, false);
            }

            // The layer is saved first, then the file, and the file is closed last.
            v.Save();
            op.Save(true);
            op.Close();
            return true;
        }


        ///<summary>
        ///创建Shp文件，会创建本地文件
        ///</summary>
        ///<param name="文件">文件</param>
        ///<param name="矢量类型">矢量类型</param>
        public static ShapeFile 创建(string 文件, RalvoDor.矢量类型 矢量类型)
        {
            ShapeFile r = new ShapeFile();
            r.m_path = 文件;
            r.矢量类型 = 矢量类型;
            r.字段 = new 字段管理();
            r.数据 = new 数据管理(r.字段);
            return r;
        }



        ///<summary>
        ///打开一个本地shp文件,一般打开后,矢量类型会自动识别
        ///</summary>
        ///<param name="文件">文件</param>
        public static ShapeFile 打开(string 文件)
        {
            return ShapeFile.打开(文件, RalvoDor.打开方式.普通模式);
        }

        ///<summary>
        ///打开一个本地shp文件
        ///</summary>
        ///<param name="文件">文件</param>
        ///<param name="打开方式">打开方式</param>
        public static ShapeFile 打开(string 文件, 打开方式 打开方式)
        {
            ValneBex.GisVerOp b = null;
            ValneBex.GisVer.Lay c = null;
            ShapeFile r = new ShapeFile();

            r.是否失败 = false;
            b = ValneBex.GisVerOp.OpenVerFile(文件);
            if (b == null)
            {
                r.是否失败 = true;
                r.错误信息 = ValneBex.GisVerOp.error;
                return r;
            }

            if (b.ls.lays.Count == 0)
            {
                r.是否失败 = true;
                r.错误信息 = "shp文件中没有图层,无法打开";
                return r;
            }

            r.m_path = 文件;
            c = b.ls.lays[0];

            r.打开方式 = 打开方式;
            // The layer's own type is mapped to 矢量类型 here, which is why the type is detected
            // automatically when opening.
            r.矢量类型 = 数据管理.类型(c.Type);
            r.字段 = new 字段管理(c.zdOp);
            r.数据 = new 数据管理(c, r.字段, 打开方式);

            // The file handle is closed before returning, and 保存 opens or recreates the file again
            // on its own.
            b.Close();
            return r;
        }

    }
}
