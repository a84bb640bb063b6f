/*
 * Turns a selection of CAD object ids into drawn annotations: multi-line text labels, single text
 * labels, fraction labels, fraction-plus-area labels, and 四至 boundary lines. The label methods
 * share one preparation path: open every id read-only as an ObjDat, gather the distinct bracketed
 * label names, and pass the list through PolsOp.ToPols_. The settings then come from a shared
 * config object on LanveRix.CadUtil.Config, are shown in a dialog, and are saved before anything
 * is drawn. If the user cancels or an exception is thrown while drawing, the method returns false;
 * on success it turns the label layers on and returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel;
using System.Windows.Forms;


using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;


using LanveRix.Engine.CadDatOp;

using LanriNex.Engine.Exp;
using LanriNex.CurMap;
using Exception = System.Exception;

namespace LanriNex.Engine.Exp
{
    //导出对象
    public class ExpTool
    {
        //创建面积注记
        public bool zj1Muilfun(List<ObjectId> ids, bool isGroup = true)
        {

            // _names is de-duplicated again after each object, so a field name used by several
            // objects appears only once in the dialog's preset list.
            List<string> _names = new List<string>();
            List<ObjDat> dats = new List<ObjDat>();
            foreach (var z in ids)
            {
                // ReadDatLab fills Lab before its bracketed names are read on the next line.
                ObjDat v = new ObjDat(LanveRix.CadUtil.GetDB_(z, OpenMode.ForRead), true, true);
                v.ReadDatLab(false);
                _names.AddRange(v.Lab.names_中括号);
                _names = CoreSYS.LinqExp.Distinct(_names, u => u).ToList();
                dats.Add(v);
            }

            // The loops below use the list returned here, not the objects built from the ids.
            dats = LanriNex.Engine.CadDatOp.PolsOp.ToPols_(dats, false);

            var conf = LanveRix.CadUtil.Config.ZJ1muil;
            conf.EnsureFontAndLayer();
            // The dialog gets the collected names, and its preset combo box is then refilled with
            // exactly those names, dropping any items it had.
            var frm = new TextStyleDialogs.TextStyleDialog(conf, _names, false);
            frm.presetComboBox.Items.Clear();
            frm.presetComboBox.Items.AddRange(_names.ToArray());

            frm.ShowDialog();

            if (frm.Confirmed)
            {
                // Settings are saved only on confirmation and before drawing, so they are kept
                // even if drawing fails later.
                LanveRix.CadUtil.Config.Save();

                try
                {

                    // pyl is the downward offset of the next text line within one object's label,
                    // and it is reset for each object.
                    double pyl = 0;
                    foreach (var v in dats)
                    {
                        {
                            // gps is the anchor point chosen by the 注记位置 setting, and the finished
                            // block of lines is centred on it.
                            var gps = v.Version.x根据配置取注记点(conf.注记位置);
                            // Removing \r first lets CRLF and LF output both split into clean
                            // lines.
                            var Ss = v.Lab.RunScript(conf.name, "").Replace("\r", "").Split('\n');
                            pyl = 0;

                            List<ObjDat> dtemps = new List<ObjDat>();

                            foreach (var _S in Ss)
                            {
                                var S = _S;

                                // Blank lines are skipped and do not advance pyl, so gaps in the
                                // script output leave no empty rows.
                                if (S.Trim() != "")
                                {
                                    Point3d vp = new Point3d();

                                    {
                                        // Every line is built around the origin and later moved as
                                        // a block, so vp stays at zero.
                                        vp = new Point3d(0, 0, 0);
                                    }

                                    var zz = ObjDat.CreateDBText_((z) =>
                                    {
                                        z.Height = conf.字体大小;
                                        // If the configured text style is not found, the first
                                        // font entry is used instead.
                                        z.TextStyle = (LanveRix.CadUtil.TabOps.font.GetObj(conf.字体样式) ?? LanveRix.CadUtil.TabOps.font.objs[0]).font.ObjectId;
                                        z.Layer = conf.字体图层;
                                        z.ColorIndex = (int)conf.字体颜色;
                                        z.TextString = S;
                                        // Each line sits pyl below the first. For example, with
                                        // Spacing 2.5 three lines land at y = 0, -2.5 and -5.
                                        z.Position = new Point3d(vp.X, vp.Y - pyl, 0);
                                    });
                                    dtemps.Add(zz);
                                    pyl += conf.Spacing;



                                }

                            }

                            // The bounding box of all lines for this object gives a single centre,
                            // and each text is moved from that centre to gps by the same offset,
                            // which keeps the lines' relative layout.
                            var gb = new SortBox(dtemps);

                            //居中
                            foreach (var t in dtemps)
                            {
                                MatrixOp.MoveToPoint(t.en, gb.CenV3d, gps, false);
                            }

                            if (isGroup)
                            {
                                // The texts of one object go into one group, and the group's
                                // extended data stores the source object's OldId.
                                var g1 = LanveRix.CadUtil.TabOps.SharedGroupOp.CreateGroup("星空组", ObjDat.ToIDs(dtemps).ToArray());
                                g1.group.Description = "星空导出的文本";

                                var zd = new ObjZD(g1.group);
                                zd.SetZDvalue("星空导出源对象", v.en.Id.OldId.ToString());
                                zd.SaveObjZD_();
                            }
                        }
                    }

                    // The text layer is switched on so the new labels are visible.
                    LanveRix.CadUtil.TabOps.layer.GetLayer(conf.字体图层).IsOff = false;
                    return true;
                }
                catch (Exception)
                {
                    MessageBox.Show("执行过程中发现错误！");
                    return false;
                }
            }
            else
            { return false; }

        }


        //创建面积注记
        public bool ExportTextLabels(List<ObjectId> ids, bool isGroup = true)
        {

            // This collects names the same way as zj1Muilfun, but each object gets a single text
            // instead of one text per line.
            List<string> _names = new List<string>();
            List<ObjDat> dats = new List<ObjDat>();
            foreach (var z in ids)
            {
                ObjDat v = new ObjDat(LanveRix.CadUtil.GetDB_(z, OpenMode.ForRead), true, true);
                v.ReadDatLab(false);
                _names.AddRange(v.Lab.names_中括号);
                _names = CoreSYS.LinqExp.Distinct(_names, u => u).ToList();
                dats.Add(v);
            }

            dats = LanriNex.Engine.CadDatOp.PolsOp.ToPols_(dats, false);

            var conf = LanveRix.CadUtil.Config.ZjText;
            conf.EnsureFontAndLayer();
            var frm = new TextNoteDialogs.TextNoteSettingsForm(conf, _names, false, false);
            frm.presetComboBox.Items.Clear();
            frm.presetComboBox.Items.AddRange(_names.ToArray());
            // The hint label and the scale box are hidden for this export.
            frm.hintLabel.Visible = false;
            frm.scaleTextBox.Visible = false;

            frm.ShowDialog();

            if (frm.Confirmed)
            {
                LanveRix.CadUtil.Config.Save();

                try
                {

                    foreach (var v in dats)
                    {
                        {
                            var gp = v.Version.x根据配置取注记点(conf.注记位置);
                            // The whole script output becomes one trimmed string. Objects whose
                            // result is empty get no text and no group.
                            var S = v.Lab.RunScript(conf.name, "");
                            S = S.Trim();

                            if (S != "")
                            {
                                var zz = ObjDat.CreateDBText_((z) =>
                                {
                                    z.Height = conf.字体大小;
                                    z.TextStyle = (LanveRix.CadUtil.TabOps.font.GetObj(conf.字体样式) ?? LanveRix.CadUtil.TabOps.font.objs[0]).font.ObjectId;
                                    z.Layer = conf.字体图层;
                                    z.ColorIndex = (int)conf.字体颜色;
                                    // Each text carries the source object's OldId in its XData
                                    // under "SourceObjectId", and the group's extended data stores
                                    // it as well.
                                    z.XData = ObjZD.ZDdatForXdat(new ZDdat[] { new ZDdat("SourceObjectId", v.en.ObjectId.OldId.ToString(), 0) });
                                    z.TextString = S;
                                    z.Position = new Point3d(gp.x, gp.y, 0);
                                });

                                MatrixOp.MoveToPoint(zz.en, gp);

                                if (isGroup)
                                {
                                    // The group here holds just the one text.
                                    var g1 = LanveRix.CadUtil.TabOps.SharedGroupOp.CreateGroup("星空组", new ObjectId[] { zz.en.ObjectId });
                                    g1.group.Description = "星空导出的文本";

                                    var zd = new ObjZD(g1.group);
                                    zd.SetZDvalue("星空导出源对象", v.en.Id.OldId.ToString());
                                    zd.SaveObjZD_();
                                }

                            }



                        }
                    }

                    LanveRix.CadUtil.TabOps.layer.GetLayer(conf.字体图层).IsOff = false;
                    return true;
                }
                catch (Exception)
                {
                    MessageBox.Show("执行过程中发现错误！");
                    return false;
                }
            }
            else
            { return false; }

        }


        //创建分数注记
        public bool ExportFractionLabels(List<ObjectId> ids, bool 禁用牵引 = false)
        {

            List<string> _names = new List<string>();
            List<ObjDat> dats = new List<ObjDat>();
            foreach (var z in ids)
            {
                ObjDat v = new ObjDat(LanveRix.CadUtil.GetDB_(z, OpenMode.ForRead), true, true);
                v.ReadDatLab(false);
                _names.AddRange(v.Lab.names_中括号);
                _names = CoreSYS.LinqExp.Distinct(_names, u => u).ToList();
                dats.Add(v);
            }

            dats = LanriNex.Engine.CadDatOp.PolsOp.ToPols_(dats, false);

            var conf = LanveRix.CadUtil.Config.SecondZjConf;
            // ShowBox returning false ends the method before Refresh and Save, so a cancelled
            // dialog changes nothing that is saved.
            if (!conf.ShowBox(_names, true, 禁用牵引)) return false;
            conf.Refresh();


            // Save runs before the IsValid check, so a configuration that fails validation is
            // still saved even though nothing is drawn.
            LanveRix.CadUtil.Config.Save();

            if (conf.IsValid())
            {
                try
                {
                    // Pass one draws a label for every object. Pass two adds traction lines, so
                    // that when each traction line is computed, all labels already exist in zs.
                    List<LandParcel> zs = new List<LandParcel>();
                    foreach (var v in dats)
                    {
                        var p = v.Version.x根据配置取注记点(conf.注记位置);
                        var z = conf.Draw(p, v, 1, v);
                        // A disabled label, or one with an empty field when that skips the label, draws nothing.
                        if (z == null) continue;
                        // Each drawn label is wrapped as a LandParcel tied to its source object,
                        // and its group data is carried over from the Draw result.
                        var z2 = new LandParcel(z.Entities, v);
                        z2.groupDat = z.groupDat;
                        zs.Add(z2);
                    }

                    List<TractionLabel> tows = new List<TractionLabel>();
                    // ii counts processed labels for progress output. With 250 labels, messages
                    // appear at 100 and 200.
                    int ii = 0;
                    foreach (var v in zs)
                    {
                        ii++;
                        if (ii % 100 == 0)
                        {
                            LanveRix.CadUtil.Exp.sel.OutMsg($"正在计算第【{ii}】次，总计【{zs.Count}】次…");
                        }
                        // tows holds the traction lines returned so far, so each call receives the
                        // lines made by earlier iterations. A null result means no line is added.
                        var tow = TractionLineOps.执行(v, dats, zs, tows, conf.智能牵引注记, conf.允许牵引到邻地, conf.压线绘制为绿色, "星空数据处理系统", true);

                        if (tow != null)
                        {
                            tows.Add(tow);
                        }
                    }

                    // The denominator, numerator and fraction-line layers are all switched on
                    // after drawing.
                    LanveRix.CadUtil.TabOps.layer.GetLayer(conf.分母.字体图层).IsOff = false;
                    LanveRix.CadUtil.TabOps.layer.GetLayer(conf.分子.字体图层).IsOff = false;
                    LanveRix.CadUtil.TabOps.layer.GetLayer(conf.分数线.layer).IsOff = false;

                    return true;
                }
                catch (Exception)
                {
                    MessageBox.Show("执行过程中发现错误！");
                    return false;
                }
            }
            else
            { return false; }

        }

        //创建分数+面积注记
        public bool ExportFractionAreaLabels(List<ObjectId> ids, bool 禁用牵引 = false)
        {

            // This follows the same two-pass flow as ExportFractionLabels, using ThirdZjConf, a
            // three-argument Draw call and an extra area layer.
            List<string> _names = new List<string>();
            List<ObjDat> dats = new List<ObjDat>();
            foreach (var z in ids)
            {
                ObjDat v = new ObjDat(LanveRix.CadUtil.GetDB_(z, OpenMode.ForRead), true, true);
                v.ReadDatLab(false);
                _names.AddRange(v.Lab.names_中括号);
                _names = CoreSYS.LinqExp.Distinct(_names, u => u).ToList();
                dats.Add(v);
            }

            dats = LanriNex.Engine.CadDatOp.PolsOp.ToPols_(dats, false);

            var conf = LanveRix.CadUtil.Config.ThirdZjConf;
            if (!conf.ShowBox(_names, true, 禁用牵引))
            {
                return false;
            }
            conf.Refresh();


            // As above, settings are saved whether or not IsValid passes.
            LanveRix.CadUtil.Config.Save();

            if (conf.IsValid())
            {
                try
                {
                    List<LandParcel> zs = new List<LandParcel>();
                    foreach (var v in dats)
                    {
                        var p = v.Version.x根据配置取注记点(conf.注记位置);
                        var z = conf.Draw(p, v, 1);
                        // A disabled label, or one with an empty field when that skips the label, draws nothing.
                        if (z == null) continue;
                        var z2 = new LandParcel(z.Entities, v);
                        z2.groupDat = z.groupDat;
                        zs.Add(z2);
                    }

                    List<TractionLabel> tows = new List<TractionLabel>();
                    int ii = 0;
                    foreach (var v in zs)
                    {
                        ii++;
                        if (ii % 100 == 0)
                        {
                            LanveRix.CadUtil.Exp.sel.OutMsg($"正在计算第【{ii}】次，总计【{zs.Count}】次…");
                        }
                        var tow = TractionLineOps.执行(v, dats, zs, tows, conf.智能牵引注记, conf.允许牵引到邻地, conf.压线绘制为绿色, "星空数据处理系统", true);

                        if (tow != null)
                        {
                            tows.Add(tow);
                        }
                    }

                    // The area layer is switched on along with the three fraction layers.
                    LanveRix.CadUtil.TabOps.layer.GetLayer(conf.分母.字体图层).IsOff = false;
                    LanveRix.CadUtil.TabOps.layer.GetLayer(conf.分子.字体图层).IsOff = false;
                    LanveRix.CadUtil.TabOps.layer.GetLayer(conf.面积.字体图层).IsOff = false;
                    LanveRix.CadUtil.TabOps.layer.GetLayer(conf.分数线.layer).IsOff = false;

                    return true;
                }
                catch (Exception)
                {
                    MessageBox.Show("执行过程中发现错误！");
                    return false;
                }
            }
            else
            { return false; }

        }

        //创建四至: 每个宗地各边外侧的邻宗地 (以宗地代码称之) 写出东南西北四至, 并绘制四至线
        public List<SZLine> ExportSZ(List<ObjectId> ids, double dis = 1, string lay = "四至线")
        {
            // No label names are gathered here, and no dialog is shown.
            List<ObjDat> dats = new List<ObjDat>();
            foreach (var z in ids)
            {
                dats.Add(new ObjDat(LanveRix.CadUtil.GetDB_(z, OpenMode.ForRead), true, true));
            }
            // The converted list serves both as the parcels to process and as their candidate
            // neighbours in the calls below.
            dats = LanriNex.Engine.CadDatOp.PolsOp.ToPols_(dats, false);
            // 四至微调 reads each parcel's neighbours from its 邻接对象 references.
            LanriNex.CADBase.Engine.CadDatOp.ContourRepair.jlbwh建立包围盒(dats, dats, Resources2.StringTable.GetString2(9490));
            foreach (var v in dats)
            {
                // ReadZD_ loads the extended data before 宗地代码 is read into tagText, which names
                // the parcel in the log line.
                v.ReadZD_();
                v.tagText = v.ExtendedData.GetZDvalue("宗地代码");
                // The sides are taken clockwise from the north-west corner.
                v.Version.get转换为顺时针();
            }
            List<SZLine> szs = new List<SZLine>();
            foreach (var v in dats)
            {
                // Read四至 uses dis and the whole list to fill Version.四至, which is then drawn on
                // layer lay and logged.
                v.Version.Read四至(false, dis, dats, dats, new List<ObjDat>(), lay);
                SZLine sz = v.Version.四至;
                v.Version.DrawSZLine(sz, lay);
                LanveRix.CadUtil.Exp.sel.OutMsg($"{v.tagText} 东至：{sz.东至} 南至：{sz.南至} 西至：{sz.西至} 北至：{sz.北至}");
                szs.Add(sz);
            }
            // The result holds one SZLine per entry of the converted list, in that list's order.
            return szs;
        }

        /// <summary>
        /// Maps entities to their ObjectIds in input order. An empty list gives an empty list.
        /// </summary>
        public List<ObjectId> EnsToIds(List<Entity> ens)
        {
            List<ObjectId> ids = new List<ObjectId>();

            foreach (var c in ens)
            {
                ids.Add(c.ObjectId);
            }

            return ids;
        }
    }

}
