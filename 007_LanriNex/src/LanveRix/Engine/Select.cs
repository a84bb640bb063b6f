/*
 * Wraps AutoCAD editor prompts for picking entities, points, integers, doubles and strings. Each
 * prompt first gives focus to the active document window, and a failed or cancelled prompt is
 * reported through OutMsg and signalled by a sentinel value: an ObjectId built from int.MinValue,
 * int.MinValue, double.MinValue, null or an empty string. The polyline and multi-object selectors
 * turn the picked ids into ObjDat wrappers opened for write, filter them by CAD type and by closed
 * state, and pass the result to a caller-supplied delegate. Several of them do this inside
 * CadUtil.RunInTrans; SelectObj with a callback and SelectObjsPolAll_ do not. Multi-selection
 * lists are built with Insert(0, ...), so they come out in reverse of the order in which the
 * selection set returned them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using LanveRix.Engine.CadDatOp;
using ValneBex.GisBase;

namespace LanveRix.Engine
{
    /// <summary>
    /// 选择类
    /// </summary>
    public partial class Select
    {
        /// <summary>
        /// 选中一个多段线后的处理
        /// </summary>
        public delegate void SelPolFun(ObjDat obj);
        /// <summary>
        /// 选中多个多段线后的处理 (图层名, 对象)
        /// </summary>
        public delegate void TarCPU(string layer, List<ObjDat> objs);
        /// <summary>
        /// 选中多个对象后的处理
        /// </summary>
        public delegate void TarCPU2(List<ObjDat> objs);
        /// <summary>
        /// 提示信息
        /// </summary>
        /// <param name="message"></param>
        public string OutMsg(string message)
        {
            // The text is written after reString has formatted it, but the method returns the
            // caller's original text, so the return value carries no project prefix or separators.
            CadUtil.edit.WriteMessage(reString(message));
            CadUtil.DoEvents(1);
            return message;
        }
        /// <summary>
        /// Progress reporting for zero-based loops: a line is printed only when p + 1 is a multiple
        /// of 步进. With the default 步进 of 100, p = 99 prints "100（第 cout 个共 title 个）" and p = 0..98
        /// print nothing. A 步进 of 0 makes the modulo throw DivideByZeroException.
        /// </summary>
        public void outJD(int p, int cout, string title, int 步进 = 100)
        {
            if ((p + 1) % 步进 == 0)
                CadUtil.Exp.sel.OutMsg($"{p + 1}（第 {cout} 个共 {title} 个）");

        }
        /// <summary>
        /// Formats editor output. It removes a fixed run of spaces, turns each newline into "|"
        /// plus pro.Pace, then wraps the text as "|" + pro.name + text + "|". Example: with name N
        /// and Pace P, "a\nb" becomes "|Na|Pb|".
        /// </summary>
        private string reString(string a)
        {
            string fangHaoHT = "             ";
            a = a.Replace(fangHaoHT, "");
            string ver = "|" + CadUtil.Exp.pro.Pace;
            a = a.Replace("\n", ver);
            string bianhao = "|" + CadUtil.Exp.pro.name;
            a = bianhao + a + "|";
            return a;
        }
        /// <summary>
        ///设置AUTOCAD聚焦
        /// </summary>
        public static void SetDocFocus()
        {
            // When no document is active, the method does nothing, so the prompt that follows runs
            // without a focus change.
            if (CadUtil.doc != null)
            {
                CoreSYS.OsHelper.SetFocus(CadUtil.doc.Editor.Document.Window.Handle);//获取当前的文档上的窗口句柄
            }
        }
        /// <summary>
        /// 逐个选择并返回AUTOCAD中对象的ObjectId
        /// </summary>
        /// <param name="id">对象</param>
        /// <param name="helpText">提示信息</param>
        /// <returns>对象ObjectId</returns>
        public bool SelectObj(out ObjectId id, string helpText = "")
        {
            SetDocFocus();
            id = SelectObj(helpText);
            // Success is detected by comparing OldId against the int.MinValue sentinel that
            // SelectObj(string) builds when the pick fails.
            if (id.OldId != int.MinValue) { return true; }
            return false;
        }
        /// <summary>
        /// 选择一个点
        /// </summary>
        /// <param name="helpText"></param>
        /// <returns></returns>
        public static ValneBex.GisBase.V3d PickPoint(string helpText = "")
        {
            Point3d? p;
            SetDocFocus();
            p = null;
            // This prompt goes to MdiActiveDocument directly rather than through CadUtil.edit, and
            // a newline is placed before the help text. Any status other than OK leaves p unset,
            // so the method returns null.
            PromptPointResult pr = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.GetPoint("\n" + helpText);
            if (pr.Status == PromptStatus.OK) { p = pr.Value; }
            if (!p.HasValue) { return null; }
            return new ValneBex.GisBase.V3d(p.Value.X, p.Value.Y, p.Value.Z);
        }
        /// <summary>
        /// 选择对象返回对象数据
        /// </summary>
        /// <param name="helpText">帮助文本</param>
        /// <returns></returns>
        public ObjDat SelectObj(string helpText, SelPolFun fun)
        {
            ObjectId id;
            SetDocFocus();
            // The loop body always returns on its first pass, so it acts as a single if: one pick,
            // one callback, one return. fun is invoked without a null check, so callers must
            // supply a delegate.
            while (SelectObj(out id, helpText))
            {
                // Here the object is opened and the callback runs outside CadUtil.RunInTrans,
                // unlike SelectObjPol.
                var o = new ObjDat(CadUtil.GetDB_(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite), false, true);
                fun(o);
                return o;
            }
            // Passing an empty string still writes the project prefix and the closing bar, because
            // reString adds them.
            OutMsg("");
            return null;
        }
        /// <summary>
        /// 选择对象
        /// </summary>
        /// <param name="helpText">帮助文本</param>
        /// <returns>对象ObjectId</returns>
        public ObjectId SelectObj(string helpText = "")
        {
            SetDocFocus();
            PromptEntityOptions peo = new PromptEntityOptions(helpText);
            PromptEntityResult per = CadUtil.edit.GetEntity(peo);
            if (per.Status == PromptStatus.OK) return per.ObjectId;
            OutMsg("");
            // The int.MinValue ObjectId is the failure marker that the bool SelectObj overload and
            // SelectObjPol test through OldId.
            return new ObjectId(int.MinValue);
        }
        /// <summary>
        /// 选择一个多段线
        /// </summary>
        /// <param name="title"></param>
        /// <param name="fun"></param>
        /// <param name="isClose"></param>
        public ObjDat SelectObjPol(string title, SelPolFun fun, bool isClose = true)
        {
            ObjDat ok = null;
            SetDocFocus();
            var id = SelectObj(title);
            if (id.OldId == int.MinValue) return null;
            // ok is captured by the lambda and assigned only after the type check and the optional
            // closed check pass, so a non-polyline or an open polyline (when isClose is true)
            // makes the method return null. The callback runs inside the transaction.
            CadUtil.RunInTrans(ddd =>
                    {
                        ObjDat o = new ObjDat(CadUtil.GetDB_(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite), false, true);
                        if (o.type.typeCAD != CadObjType.Polyline) { CadUtil.Exp.sel.OutMsg("请选择多段线"); return; }
                        // The vertices are read before Version.isClosed is inspected, the same
                        // order every polyline selector here follows.
                        o.ReadVer_(false);
                        o.ReadZD_(false);
                        if (isClose && o.Version.isClosed == false) { CadUtil.Exp.sel.OutMsg("请选择闭合的多段线"); return; }
                        ok = o;
                        if (fun == null) { return; }
                        fun(o);
                        return;
                    });
            return ok;
        }

        /// <summary>
        /// 逐个选择并返回AUTOCAD中对象的ObjectId.默认为一个对象
        /// </summary>
        /// <param name="helpText">提示信息</param>
        /// <returns>对象ObjectId</returns>
        public List<ObjectId> SelectObjs(string helpText = "")
        {
            SetDocFocus();
            List<ObjectId> ar = new List<ObjectId>();
            PromptSelectionOptions pso = new PromptSelectionOptions();
            // The caller's prompt text and the hint suffix are joined first, so the hint also
            // passes through reString's prefixing.
            pso.MessageForAdding = reString(helpText + @"<一般为直接回车选择...>");
            PromptSelectionResult ac = CadUtil.edit.GetSelection(pso);
            // Every failure path returns an empty list rather than null, so callers only need to
            // check Count.
            if (ac == null) { OutMsg("没有选择任何对象.."); return ar; }
            if (ac.Value == null) { OutMsg("没有选择任何对象.."); return ar; }
            if (ac.Value.Count > 0)
            {
                for (int i = 0; i < ac.Value.Count; i++)
                {
                    ar.Add(ac.Value[i].ObjectId);
                }
            }
            else
            {
                OutMsg("未选择任何对象..");
            }
            return ar;
        }
        /// <summary>
        /// 选择一或多个多段线
        /// </summary>
        /// <param name="title"></param>
        /// <param name="fun"></param>
        /// <param name="isClose"></param>
        public void SelectObjsPol(string title, TarCPU fun, bool isClose = true)
        {
            SetDocFocus();
            var ids = CadUtil.Exp.sel.SelectObjs(title);//因为右键菜单要执行多是不要用SendStringToExcute
            if (ids == null) return;
            if (ids.Count == 0) return;
            CadUtil.RunInTrans(ddd =>
            {
                List<ObjDat> objs = new List<ObjDat>();
                // bs keeps the layer of the first qualifying polyline the loop reaches. Example: A
                // on L1 and B on L2, both closed, give objs = [B, A] and bs = "L1", which is the
                // layer of the last list element.
                string bs = "";
                foreach (var item in ids)
                {
                    ObjDat d = new ObjDat(CadUtil.GetDB_(item, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite), false, true);
                    if (d.type.typeCAD == CadObjType.Polyline)
                    {
                        d.ReadVer_(false);
                        // With isClose false, open polylines are kept as well. Unlike the other
                        // polyline selectors, this one does not call ReadZD_ before the callback.
                        if (!isClose || d.Version.isClosed)
                        {
                            objs.Insert(0, d);
                            if (bs == "") bs = d.en.Layer;
                        }

                    }
                }
                // When nothing qualifies, the callback is skipped and the method returns with no
                // message.
                if (objs.Count != 0)
                {
                    if (fun != null)
                        fun(bs, objs);
                }
                return;
            }
               );
        }
        /// <summary>
        /// 选择对象多个多段线
        /// </summary>
        /// <param name="title"></param>
        /// <param name="fun"></param>
        /// <param name="isClose"></param>
        public List<ObjDat> SelectObjsPolAll(string title, TarCPU2 fun = null, bool isClose = false)
        {
            SetDocFocus();
            var ids = CadUtil.Exp.sel.SelectObjs(title);//因为右键菜单要执行多是不要用SendStringToExcute
            var objs = new List<ObjDat>();
            // The method returns an empty list, not null, when the selection is empty or
            // cancelled.
            if (ids == null || ids.Count == 0) return objs;
            CadUtil.RunInTrans(ddd =>
            {
                foreach (var item in ids)
                {
                    ObjDat d = new ObjDat(CadUtil.GetDB_(item, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite), false, true);
                    // With isClose false closed and open polylines are both collected; with
                    // isClose true only closed ones are.
                    if (d.type.typeCAD != CadObjType.Polyline) continue;
                    d.ReadVer_(false);
                    d.ReadZD_(false);
                    if (isClose && !d.Version.isClosed) continue;
                    objs.Insert(0, d);
                }
                if (objs.Count == 0) return;
                if (fun != null) fun(objs);
                return;
            }
           );
            // objs is filled by the transaction lambda, so it already holds the filtered polylines
            // when it is returned.
            return objs;
        }
        /// <summary>
        /// 选择对象多个多段线
        /// </summary>
        /// <param name="title"></param>
        /// <param name="fun"></param>
        /// <param name="isClose"></param>
        public List<ObjDat> SelectObjsPolAll_(string title, TarCPU2 fun = null, bool isClose = false)
        {
            SetDocFocus();
            var ids = CadUtil.Exp.sel.SelectObjs(title);//因为右键菜单要执行多是不要用SendStringToExcute
            var objs = new List<ObjDat>();
            if (ids == null || ids.Count == 0) return objs;
            // The filtering matches SelectObjsPolAll, but the objects are opened and read without
            // CadUtil.RunInTrans, and the callback runs afterwards.
            foreach (var item in ids)
            {
                ObjDat d = new ObjDat(CadUtil.GetDB_(item, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite), false, true);
                if (d.type.typeCAD == CadObjType.Polyline)
                {
                    d.ReadVer_(false);
                    d.ReadZD_(false);
                    if (!isClose || d.Version.isClosed)
                    {
                        objs.Insert(0, d);
                    }

                }
            }
            if (objs.Count != 0 && fun != null) fun(objs);
            return objs;
        }
        /// <summary>
        /// 选择对象多个对象
        /// </summary>
        /// <param name="title"></param>
        /// <param name="fun"></param>
        public List<ObjDat> SelectObjsAll(string title, TarCPU2 fun = null)
        {
            SetDocFocus();
            var ids = CadUtil.Exp.sel.SelectObjs(title);
            var objs = new List<ObjDat>();
            if (ids == null || ids.Count == 0) return objs;
            CadUtil.RunInTrans(ddd =>
            {
                foreach (var item in ids)
                {
                    // There is no type filter here: every selected entity is wrapped and has its
                    // vertices and ZD data read.
                    ObjDat d = new ObjDat(CadUtil.GetDB_(item, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite), false, true);
                    d.ReadVer_(false);
                    d.ReadZD_(false);
                    objs.Insert(0, d);
                }
                if (objs.Count == 0) return;
                if (fun != null) fun(objs);
                return;
            }
           );
            return objs;
        }

        /// <summary>
        /// 输入整数
        /// </summary>
        /// <param name="helpText">帮助信息</param>
        /// <param name="defValue">默认值</param>
        /// <returns>整数数字</returns>
        public int PromptInt(string helpText, int defValue = 0)
        {
            PromptIntegerOptions pio = new PromptIntegerOptions(helpText);
            SetDocFocus();
            pio.DefaultValue = defValue;
            PromptIntegerResult pir = CadUtil.edit.GetInteger(pio);
            if (pir.Status == PromptStatus.OK)
            {
                return pir.Value;
            }
            OutMsg("没有输入！");
            // int.MinValue marks a cancelled or invalid entry, so callers compare against it
            // instead of treating the result as a real value.
            return int.MinValue;
        }
        /// <summary>
        /// 输入坐标
        /// </summary>
        /// <param name="helpText">帮助信息</param>
        /// <returns>返回一个坐标</returns>
        public Point3d2 PromptPoint3d(string helpText = "")
        {
            SetDocFocus();
            // This uses the GetPoint(string) overload. PrickPoint uses PromptPointOptions, and the
            // two return the same Point3d2 or null.
            var pir = CadUtil.edit.GetPoint(helpText);
            if (pir.Status == PromptStatus.OK)
            {
                return new Point3d2(pir.Value.X, pir.Value.Y, pir.Value.Z);
            }
            OutMsg("没有输入！");
            return null;
        }
        /// <summary>
        /// 输入数字
        /// </summary>
        /// <param name="helpText">帮助信息</param>
        /// <param name="defvalue">默认值</param>
        /// <returns>输入的数字</returns>
        public double CinDouble(string helpText = "", double defvalue = 1)
        {
            PromptDoubleOptions pio = new PromptDoubleOptions(helpText);
            pio.DefaultValue = defvalue;
            SetDocFocus();
            PromptDoubleResult pir = CadUtil.edit.GetDouble(pio);
            if (pir.Status == PromptStatus.OK)
            {
                return pir.Value;
            }
            OutMsg("没有输入！");
            // double.MinValue is the no-input marker, and it is distinct from the default value of
            // 1 that is offered to the user.
            return double.MinValue;
        }
        /// <summary>
        /// 输入字符串
        /// </summary>
        /// <param name="helpText"></param>
        /// <param name="keyList"></param>
        public string CinString(string helpText = "", params string[] keyList)
        {
            SetDocFocus();
            PromptStringOptions pio = new PromptStringOptions(helpText);
            var pr = CadUtil.edit.GetString(pio);
            if (pr.Status == PromptStatus.OK) { return pr.StringResult; }
            OutMsg("没有输入！");
            // A failed prompt returns an empty string, the same value an empty accepted input
            // would produce, so callers cannot tell the two apart by the result alone.
            return "";
        }
        /// <summary>
        /// 捕捉一个点
        /// </summary>
        /// <param name="helpText">说明</param>
        /// <returns>返回一个点坐标</returns>
        public Point3d2 PrickPoint(string helpText = "")
        {
            SetDocFocus();
            PromptPointOptions op = new PromptPointOptions(helpText);
            var pr = CadUtil.edit.GetPoint(op);
            if (pr.Status == PromptStatus.OK)
            {
                return new Point3d2(pr.Value.X, pr.Value.Y, pr.Value.Z);
            }
            OutMsg("没有输入！");
            // null signals a cancelled or failed point pick, the same way PromptPoint3d does.
            return null;
        }
    }
}
