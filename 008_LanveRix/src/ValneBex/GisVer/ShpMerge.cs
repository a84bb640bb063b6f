/*
 * Collects shapefiles opened through GisVerOp, groups them by the geometry type of their first
 * layer, and merges each group into one output shapefile. AddShp fills vops. The vopss property
 * regroups vops on every read, and both Check and Save walk that grouping, so files removed with
 * the Del methods drop out of what they show and write. Save builds each merged file in a
 * GUID-named temporary file under XTemp, copies it to the target directory as the type name plus
 * .shp, then deletes the temporary copy. Application.DoEvents runs inside the long loops so the UI
 * keeps updating.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System;
using CoreSYS;
using CoreUI;

namespace ValneBex.GisVer
{
    /// <summary>
    /// shp图层合并
    /// </summary>
    public class ShpMerge
    {
        /// <summary>
        /// 需要合并的目录
        /// </summary>
        public List<GisVerOp> vops = new List<GisVerOp>();
        /// <summary>
        /// 读取失败的图层数量
        /// </summary>
        public int errorCout;
        /// <summary>
        /// 对图层按类型进行分组，便于后续合并
        /// </summary>
        public List<List<GisVerOp>> vopss { get { return LinqExp.GroupByPredicate(vops,
            (a, b) => { return a.ls.lays[0].Type == b.ls.lays[0].Type; }
            ); } }

        /// <summary>
        /// 向合并目录中添加图层
        /// </summary>
        /// <param name="jdFun">进度条更新方法</param>
        /// <param name="files">要添加的图层集合</param>
        /// <returns>失败的图层数量</returns>
        public int AddShp(AddShpFun jdFun, params string[] files)
        {
            // This count covers this call only; the public errorCout field is not updated here.
            int errorCout = 0;
            int curCout = 0;
            foreach (var item in files)
            {
                // A path already in vops is skipped without being opened again and without a
                // progress callback, though it still advances curCout.
                if (vops.Where((t) => { return t.filePath == item; }).Count() != 0)
                {
                    curCout++;
                    continue;
                }
                var fge = GisVerOp.OpenVerFile(item);
                if (fge == null)
                    errorCout++;
                else
                    vops.Add(fge);
                // Reports the count before this file, so three new files give the callback 0/3,
                // 1/3 and 2/3.
                jdFun(curCout, files.Length);
                curCout++;
                Application.DoEvents();
            }
            return errorCout;
        }

        /// <summary>
        /// 进度条更新方法
        /// </summary>
        /// <param name="curCout">当前完成数量</param>
        /// <param name="zongCout">总数量</param>
        public delegate void AddShpFun(int curCout, int zongCout);

        /// <summary>
        /// 将已经添加的文件按图层类型生成树节点
        /// </summary>
        public List<TreeNode> Check()
        {
            List<TreeNode> tns = new List<TreeNode>();
            foreach (var item in vopss)
            {
                // One parent node per geometry-type group, labelled with the type name plus .shp,
                // the same name Save gives that group's output file.
                var tn = new TreeNode(item[0].ls.lays[0].Type.ToString() + ".shp", 0, 0);
                foreach (var i in item)
                {
                    var xtn = new TreeNode(i.filePath, 1, 1);
                    // Tag keeps the GisVerOp so a selected node can be mapped back to its source.
                    xtn.Tag = i;
                    tn.Nodes.Add(xtn);
                }
                tns.Add(tn);
            }
            return tns;
        }

        /// <summary>
        /// 保存合并之后的图层
        /// </summary>
        /// <param name="dir">保存目录</param>
        /// <param name="curJD">进度条</param>
        public bool Save(string dir, JinDuCon curJD)
        {
            OSEnvironment.CreateDirectory(dir);
            // Save returns false only when the target directory cannot be made; every later step
            // assumes it exists.
            if (System.IO.Directory.Exists(dir) == false)
                return false;
            int fenzuCount = 0;
            string coutJD = "";
            foreach (var vs in vopss)
            {
                string lxStr = vs[0].ls.lays[0].Type.ToString();
                string XTempCunZai = "XTemp";
                OSEnvironment.CreateDirectory(XTempCunZai);
                string xtempStr = Guid.NewGuid().ToString();
                string xtempStrDir = XTempCunZai + "/" + xtempStr + ".shp";
                // A fresh GUID name per group keeps the groups' temporary files from colliding
                // inside XTemp.
                var fge = GisVerOp.CreateVerFile(xtempStrDir);
                Lay layN;
                // The merged layer takes its type and coordinate system from the group's first
                // file; the other files' coordinate systems are not compared.
                layN = fge.ls.CreateLayer(xtempStr,
                    vs[0].ls.lays[0].Type, vs[0].ls.lays[0].coor.CoorWKT);
                // With three groups, the first pass shows 1 of 3.
                coutJD = string.Format(lxStr + "正在处理 已完成 {0} 总数 {1}", fenzuCount + 1, vopss.Count);
                fenzuCount++;
                Application.DoEvents();
                List<ZDPro> zds = new List<ZDPro>();
                foreach (var item in vs)
                {
                    zds.AddRange(item.ls.lays[0].zdOp.ZDpros);
                }
                // Field names are unified case-insensitively, keeping the first one seen, so NAME
                // and Name become one column.
                zds = zds.Distinct((t) => { return t.name.ToUpper(); }).ToList();
                var zss = LinqExp.GroupByPredicate(zds, (a, b) => { return a.name == b.name; });
                List<ZDPro> lzds = new List<ZDPro>();
                foreach (var item in zss)
                {
                    // Every merged field is a string of width 254, the largest character width a
                    // shapefile DBF allows, so values from differently typed source fields share
                    // one column.
                    OSGeo.OGR.FieldDefn fd = new OSGeo.OGR.FieldDefn(item[0].name, OSGeo.OGR.FieldType.OFTString);
                    fd.SetWidth(254);
                    ZDPro zd = new ZDPro(fd);
                    lzds.Add(zd);
                }
                foreach (var item in lzds)
                {
                    layN.lay.CreateField(item.fiel, 0);
                }
                layN.zdOp.UpZD();
                foreach (var s in vs)
                {
                    ((ProgressBar)curJD).Minimum = 0;
                    ((ProgressBar)curJD).Maximum = 100;
                    s.ls.lays[0].verOp.ForObj(
                        (obj, bfb, index) =>
                        {
                            // bfb is the progress percent; the bar and label change only when it
                            // moves, so DoEvents runs at most once per percent step.
                            if (((ProgressBar)curJD).Value != bfb)
                            {
                                ((ProgressBar)curJD).Value = bfb;
                                curJD.Text = string.Format("当前文件:{0} {1}/{2}",
                                    coutJD, index,
                                    s.ls.lays[0].Cout);
                                Application.DoEvents();
                            }
                            // Each source feature's geometry and attributes are copied into a new
                            // feature built from the merged layer's definition, with attributes
                            // matched by field name.
                            obj.ReadAll();
                            OSGeo.OGR.Feature feature = new OSGeo.OGR.Feature(layN.lay.GetLayerDefn());
                            feature.SetGeometry(obj.Ge.ge);
                            foreach (var item in obj.zd.zds)
                            {
                                feature.SetField(item.pro.name, item.value);
                            }
                            layN.lay.CreateFeature(feature);
                            return false;
                        }
                    );
                }
                // The layer and file are saved and closed before the copy is taken from the
                // temporary path.
                layN.Save();
                fge.Save(false);
                fge.Close();
                string outstr = dir + "/" + lxStr + ".shp";
                GisVerOp.CopyShp(xtempStrDir, outstr);
                GisVerOp.DelShp(xtempStrDir);
                try
                {
                    // A non-recursive Directory.Delete throws if XTemp still holds files; that
                    // exception is ignored and the folder stays.
                    System.IO.Directory.Delete(XTempCunZai);
                }
                catch (Exception) { }
            }
            return true;
        }

        /// <summary>
        /// 删除文件名中带有txt的文件
        /// </summary>
        /// <param name="txt">要删除的内容</param>
        public void Del包含删除(string txt)
        {
            for (int i = 0; i < vops.Count; i++)
            {
                if (CoreSYS.OSEnvironment.GetDirNameNoKZM(vops[i].filePath).Contains(txt))
                {
                    // Stepping i back re-checks the item that shifted into the removed slot.
                    vops.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// 删除文件名中不带有txt的文件
        /// </summary>
        /// <param name="txt">要保留的内容</param>
        public void Del不包含删除(string txt)
        {
            int sY = 0;
            // The index advances only past kept items; after a removal, the same index holds the
            // next item.
            while (sY < vops.Count)
            {
                if (CoreSYS.OSEnvironment.GetDirNameNoKZM(vops[sY].filePath).Contains(txt))
                {
                    sY++;
                    continue;
                }
                vops.RemoveAt(sY);
            }
        }
    }
}
