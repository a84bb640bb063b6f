/*
 * Reads parcel polygons, label texts and optional guide polylines from the current drawing,
 * matches them by parcel name to rows of a spreadsheet, and splits each parcel into pieces whose
 * areas follow the share values in those rows. The constructor fills the layer boxes and other
 * inputs from Config, and ValidateInputs writes them back and loads the first sheet into table.
 * buttonOk_Click then collects entities into dkList, bsmList and ydList, attaches a ParamGroup to
 * each labelled parcel, builds diagnostic nodes into ViewCon.errorList and shows them with a
 * button. That button runs ApportionAll as a command, which calls ApportionPolygon for each
 * parcel. ApportionPolygon picks a cutting routine by ft切割算法: 0 tries CutByLine on two clip lines,
 * 1 uses CutByLine along the guide's end points, 2 uses PolygonSplitter.Cut, and 3 uses
 * CutAlongGuide. The static cutting helpers share no fields; they read only Config and pass point
 * lists by ref.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using LanriNex.Engine.DatError;
using LanriNex.Tool.FenTan;
using ValneBex;
using ValneBex.GisBase;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanveRix.Engine;
using LanveRix.Engine.CadDatOp;
using LanveRix.GisMath;
using Sky.Script;
using CoreUI.Cons.baseCon;
using CoreSYS;
using CoreUI;
using CoreUI.Cons;
using LanriNex.Engine;
using LanveRix;
using System.Windows.Forms;

namespace LanriNex.Tool
{
    public partial class FenDiForm : Form
    {
        /// <summary>
        /// Layer names, filled by LoadLayerNames inside the transaction started in the constructor;
        /// must be set before the combo boxes are filled.
        /// </summary>
        List<string> liName;
        /// <summary>
        /// First sheet of the spreadsheet, set only by a successful ValidateInputs; buttonOk_Click
        /// stops if it is still null.
        /// </summary>
        System.Data.DataTable table;

        /// <summary>
        /// Text entities on the ftBSM图层 layer, with vertices and extended data read; tagBool is set
        /// on each one that falls inside some parcel, so unmatched ones can be reported.
        /// </summary>
        List<ObjDat> bsmList = new List<ObjDat>();
        /// <summary>
        /// Closed polylines on the parcel layer; each gets its matching labels under the key "地块名称"
        /// and, if labelled, a ParamGroup in body_.
        /// </summary>
        List<ObjDat> dkList = new List<ObjDat>();
        /// <summary>
        /// Open polylines on the guide layer, gathered only when the algorithm is 1 or 3.
        /// </summary>
        List<ObjDat> ydList = new List<ObjDat>();

        /// <summary>
        /// Added to the result view's toolbar; its click runs ApportionAll on the lists gathered by
        /// buttonOk_Click.
        /// </summary>
        private Button rawDataButton = new Button();
        /// <summary>
        /// The view shown at the end of buttonOk_Click; ApportionAll closes it when its run ends.
        /// </summary>
        private ViewCon errorView;

        /// <summary>
        /// Restores the previous session's settings from Config into the controls; nothing is
        /// validated here.
        /// </summary>
        public FenDiForm()
        {
            InitializeComponent();
            // 图层列表在事务中读出, 各图层框及上次的设置由 Config 填入
            LanveRix.CadUtil.RunInTrans(LoadLayerNames);
            // The same name list fills all five layer boxes, so any drawing layer can be chosen
            // for any role.
            foreach (ComboBox box in new[] { bsmLayerComboBox, parcelLayerComboBox, outputLayerComboBox, codeLayerComboBox, guideLayerComboBox })
            {
                box.Items.AddRange(liName.ToArray());
            }
            var conf = LanveRix.CadUtil.Config;
            bsmLayerComboBox.Text = conf.ftBSM图层;
            parcelLayerComboBox.Text = conf.ft地块多边形图层;
            outputLayerComboBox.Text = conf.ft地块输出图层;
            codeLayerComboBox.Text = conf.ft挂接码输出图层;
            guideLayerComboBox.Text = conf.ft引导线图层;
            dataFileDialog.Text = conf.ftExcelPath;
            // The item order of algorithmComboBox gives the numbers 0 to 3 that ft切割算法 is compared
            // with everywhere; a stored value outside -1 to 3 makes this WinForms setter throw.
            algorithmComboBox.SelectedIndex = conf.ft切割算法;
            // Exactly one radio is checked for a stored value of 0, 1 or 2; any other value leaves
            // all three unchecked, and ValidateInputs then keeps the old value.
            radioNoShare.Checked = conf.ft分摊系数 == 0;
            radioButton1.Checked = conf.ft分摊系数 == 1;
            radioButton2.Checked = conf.ft分摊系数 == 2;
            deleteOriginalCheckBox.Checked = conf.ft删除原始;
            largerFirstCheckBox.Checked = conf.ft优先切割面积大的;
            maxTriesTextBox.Text = conf.ft最大尝试次数.ToString();
        }

        /// <summary>
        /// Checks the inputs in a fixed order and stops at the first failure, showing the message
        /// next to the offending control through Steep.SteepShowhd. Passing Config fields by ref
        /// lets each check store the chosen value. It returns true only after the required
        /// spreadsheet columns are found, table is loaded and Config is saved a second time.
        /// </summary>
        public bool ValidateInputs()
        {
            string algorithmName = "";
            // Stored first so the guide-layer check just below and every later reader of Config
            // see the algorithm chosen now.
            LanveRix.CadUtil.Config.ft切割算法 = algorithmComboBox.SelectedIndex;

            // Only algorithms 1 and 3 use guides; an empty guide box skips the check entirely.
            if (LanveRix.CadUtil.Config.ft切割算法 == 1 || LanveRix.CadUtil.Config.ft切割算法 == 3)
            {
                if (guideLayerComboBox.Text != "")
                {
                    if (!BoxSelector.isBoxSel(guideLayerComboBox, ref LanveRix.CadUtil.Config.ft引导线图层, true))
                    {
                        return false;
                    }
                    // The collection loop in buttonOk_Click treats an entity on the parcel layer
                    // only as a parcel, so sharing one layer would leave no guides.
                    if (guideLayerComboBox.Text == parcelLayerComboBox.Text)
                    {
                        Steep.SteepShowhd(guideLayerComboBox, "引导线图层和地块图层不能为同一图层");
                        return false;
                    }
                }
            }

            // Persists the algorithm and guide layer before the later checks, so these two stay
            // saved even if a later check fails.
            LanveRix.CadUtil.Config.Save();
            if (!File.Exists(dataFileDialog.Text))
            {
                Steep.SteepShowhd(dataFileDialog, "数据文件不存在");
                return false;
            }

            // algorithmName is only a local target; this check just requires that an algorithm is
            // selected.
            if (!BoxSelector.isBoxSel(algorithmComboBox, ref algorithmName, true))
            {
                return false;
            }
            if (!BoxSelector.isBoxSel(bsmLayerComboBox, ref LanveRix.CadUtil.Config.ftBSM图层, true))
            {
                return false;
            }
            if (!BoxSelector.isBoxSel(parcelLayerComboBox, ref LanveRix.CadUtil.Config.ft地块多边形图层, true))
            {
                return false;
            }
            if (!BoxSelector.isBoxSel(outputLayerComboBox, ref LanveRix.CadUtil.Config.ft地块输出图层, true))
            {
                return false;
            }
            if (!BoxSelector.isBoxSel(codeLayerComboBox, ref LanveRix.CadUtil.Config.ft挂接码输出图层, true))
            {
                return false;
            }

            // The radios share one container, so at most one of these assignments runs; with none
            // checked the previous value stays.
            if (radioNoShare.Checked)
            {
                LanveRix.CadUtil.Config.ft分摊系数 = 0;
            }
            if (radioButton1.Checked)
            {
                LanveRix.CadUtil.Config.ft分摊系数 = 1;
            }
            if (radioButton2.Checked)
            {
                LanveRix.CadUtil.Config.ft分摊系数 = 2;
            }

            // The file is opened only after the existence check, so a failure here means the file
            // exists but could not be read as a spreadsheet.
            ExcelPar excel = new ExcelPar();
            excel.path = dataFileDialog.Text;
            if (!excel.Open())
            {
                Steep.SteepShowhd(dataFileDialog, "Excel文件格式不正确");
                return false;
            }

            List<string> missing = new List<string>();
            // Only the first sheet is examined; each of the three columns must match the header
            // text exactly, and every missing one is collected so a single message can list them
            // all.
            List<string> fields = excel.GetTableZD(excel.GetTableNames()[0]);
            if (fields.Count(name => name == "地块名称") == 0)
            {
                missing.Add("地块名称");
            }
            if (fields.Count(name => name == "地块编号") == 0)
            {
                missing.Add("地块编号");
            }
            if (fields.Count(name => name == "分摊系数") == 0)
            {
                missing.Add("分摊系数");
            }
            if (missing.Count != 0)
            {
                // The missing names are joined by ListCounter.ListToText with a separator taken
                // from the string table and put into a message that also names the sheet.
                Steep.SteepShowhd(dataFileDialog, string.Format(global::Resources2.StringTable.GetString2(47884), excel.GetTableNames()[0], ListCounter.ListToText<string>(missing, global::Resources2.StringTable.GetString2(6712), "", new int[0])));
                return false;
            }

            // Kept in a field because buttonOk_Click reads rows by the three column names checked
            // above.
            table = excel.GetTable(excel.GetTableNames()[0]);
            LanveRix.CadUtil.Config.ftExcelPath = dataFileDialog.Text;

            LanveRix.CadUtil.Config.ft删除原始 = deleteOriginalCheckBox.Checked;
            LanveRix.CadUtil.Config.ft优先切割面积大的 = largerFirstCheckBox.Checked;
            // A false result from this integer check ends validation before the second save, so
            // the path and both check boxes set above are not persisted.
            if (!BoxSelector.IsIntEdit(maxTriesTextBox, ref LanveRix.CadUtil.Config.ft最大尝试次数, 1))
            {
                return false;
            }
            // Second save, persisting the path, check boxes, layers, share mode and try limit
            // gathered since the first save.
            LanveRix.CadUtil.Config.Save();
            return true;
        }

        /// <summary>
        /// Runs the whole match and check phase and shows the results; the cutting itself waits for
        /// the view's button. The lists are fields, so they survive after the form closes at the
        /// end.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs args)
        {
            if (!ValidateInputs())
                return;
            if (table == null)
                return;

            // One read pass over every drawing object: polylines on the parcel or guide layer get
            // their vertices read, and text on the ftBSM图层 layer also gets its extended data read.
            LanveRix.CadUtil.ForEachObjInTrans(OpenMode.ForRead, delegate (ObjDat obj)
            {
                if (obj.type.typeCAD == CadObjType.Polyline
                    && (obj.en.Layer == LanveRix.CadUtil.Config.ft地块多边形图层 || obj.en.Layer == LanveRix.CadUtil.Config.ft引导线图层))
                {
                    obj.ReadVer_(false);
                    if (obj.en.Layer == LanveRix.CadUtil.Config.ft地块多边形图层)
                    {
                        // Open polylines on the parcel layer are dropped without a report.
                        if (obj.Version.isClosed)
                            dkList.Add(obj);
                    }
                    else if ((LanveRix.CadUtil.Config.ft切割算法 == 1 || LanveRix.CadUtil.Config.ft切割算法 == 3) && !obj.Version.isClosed)
                    {
                        ydList.Add(obj);
                    }
                }

                // Checked separately from the polyline branch, so a text on a layer that is also
                // the parcel layer is still collected.
                if (obj.en.Layer == LanveRix.CadUtil.Config.ftBSM图层 && obj.type.typeCAD == CadObjType.DBText)
                {
                    obj.ReadVer_(false);
                    obj.ReadZD_(false);
                    bsmList.Add(obj);
                }
            });

            // Each label whose point lies inside the polygon is attached to it; a label inside two
            // overlapping parcels is attached to both, and tagText keeps the first label's text.
            foreach (ObjDat poly in dkList)
            {
                foreach (ObjDat label in bsmList)
                {
                    if (!poly.Version.点是否在多边形内(label))
                        continue;
                    poly.body.Add("地块名称", label);
                    if (poly.tagText == null)
                    {
                        poly.tagText = label.ExtendedData.Text;
                    }
                    label.tagBool = true;
                }

                // Picks as the parcel's guide the first open polyline whose bounding box overlaps
                // the parcel's box (tolerance 0.0001) and whose every vertex lies inside the
                // polygon. For example, a three-point guide with one vertex outside is skipped.
                if (LanveRix.CadUtil.Config.ft切割算法 == 1 || LanveRix.CadUtil.Config.ft切割算法 == 3)
                {
                    foreach (ObjDat guide in ydList)
                    {
                        if (!poly.Version.box.包围盒是否重叠(guide.Version.box, 0.0001))
                            continue;
                        bool inside = true;
                        foreach (Point3d2 point in guide.Version.ps)
                        {
                            if (!poly.Version.点是否在多边形内(point))
                            {
                                inside = false;
                                break;
                            }
                        }
                        if (inside)
                        {
                            poly.tagObjDat = guide;
                            break;
                        }
                    }
                }
            }

            // Builds a ParamGroup only for parcels with at least one label; the first label's text
            // is the name looked up in every table row.
            foreach (ObjDat poly in dkList)
            {
                if (poly.body.Cout("地块名称") < 1)
                {
                    continue;
                }
                string name = poly.body.GetObjRef("地块名称").objs[0].ExtendedData.Text;

                List<string> codes = new List<string>();
                List<string> shares = new List<string>();
                for (int row = 0; row < table.Rows.Count; row++)
                {
                    string rowName = table.Rows[row]["地块名称"].ToString();
                    string code = table.Rows[row]["地块编号"].ToString();
                    string share = table.Rows[row]["分摊系数"].ToString();
                    if (name != rowName)
                        continue;

                    // A numeric share above 0 is kept, converted by AreaUnits.MuToSquareMeters
                    // when the share mode is 1; zero, negative and other text are dropped, but
                    // "??" and "?" are kept as text. For rows "3", "0", "??" and "abc" only the
                    // first and third codes are kept.
                    double value = 0;
                    if (double.TryParse(share, out value))
                    {
                        if (value > 0)
                        {
                            if (LanveRix.CadUtil.Config.ft分摊系数 == 1)
                            {
                                value = AreaUnits.MuToSquareMeters(value);
                            }
                            codes.Add(code);
                            shares.Add(value.ToString());
                        }
                    }
                    else if (share == "??" || share == "?")
                    {
                        codes.Add(code);
                        shares.Add(share);
                    }
                }

                // Codes and shares are parallel lists. With a matched guide, its first and last
                // vertices become FirstCorner and SecondCorner, which algorithm 1 uses as its cut
                // direction; the guide itself is what algorithm 3 follows.
                ParamGroup group = new ParamGroup(name, codes, shares);
                if (poly.tagObjDat != null)
                {
                    group.PrimaryObject = poly.tagObjDat;
                    group.FirstCorner = poly.tagObjDat.Version.ps[0];
                    group.SecondCorner = poly.tagObjDat.Version.ps[poly.tagObjDat.Version.ps.Count - 1];
                }
                // Stored in body_ rather than body, under a key that the check loop below and
                // ApportionAll look up with the identical string.
                poly.body_.Add("仄夗錍y硬", group);
            }

            // Parcels without any label go under noLabelNode; parcels with two or more get one
            // child node each, listing all their labels.
            NodeItem noLabelNode = new NodeItem("地块缺少标号", true, false, false);
            NodeItem multiLabelNode = new NodeItem("原始点匹配地块多个", true, false, false);
            foreach (ObjDat poly in dkList)
            {
                List<ObjDat> labels = poly.body.GetObjRef("地块名称").objs;
                if (labels.Count == 0)
                {
                    new NodeItem(poly, noLabelNode, true);
                }
                else if (labels.Count >= 2)
                {
                    NodeItem node = new NodeItem(labels, multiLabelNode, string.Format("[{0}]地块匹配边界标号多个", labels[0].ExtendedData.Text), true);
                    foreach (var item in labels)
                    {
                        new NodeItem(item, node, true);
                    }
                }
            }

            // Labels whose tagBool was never set lie in no parcel.
            NodeItem orphanLabelNode = new NodeItem("原始点匹配地块为零", true, false, false);
            foreach (ObjDat label in bsmList)
            {
                if (label.tagBool)
                    continue;
                new NodeItem(label, orphanLabelNode, true);
            }

            NodeItem duplicateLabelNode = new NodeItem(global::Resources2.StringTable.GetString2(48018), true, false, false);
            // Every label is compared with all others, so a text shared by n labels creates n
            // group nodes, each listing all n; three labels "A" give three nodes of three children
            // each.
            foreach (ObjDat label in bsmList)
            {
                List<ObjDat> same = bsmList.Where(t => t.ExtendedData.Text == label.ExtendedData.Text).ToList();
                if (same.Count >= 2)
                {
                    NodeItem tagNode = new NodeItem(same, duplicateLabelNode, string.Format("[{0}]地块多个匹配标号{1}\r\n", same[0].ExtendedData.Text, same.Count), true);
                    foreach (var item in same)
                    {
                        new NodeItem(item, tagNode, true);
                    }
                }
            }

            // Nodes for the later checks: groups with at most one entry, parcels smaller than
            // group.ftxsCout, entries whose numeric value is zero, and algorithm-1 parcels without
            // a guide.
            NodeItem summaryNode = new NodeItem("原地块不存在引导线\r\n", true, false, false);
            NodeItem shareWarnNode = new NodeItem("地块分摊不正确\r\n", true, false, false);
            NodeItem emptyNode = new NodeItem("分摊错误", true, false, false);
            NodeItem noGuideNode = new NodeItem("地块不存在引导线", true, false, false);
            if (LanveRix.CadUtil.Config.ft切割算法 == 1)
            {
                foreach (ObjDat poly in dkList)
                {
                    if (poly.tagObjDat != null)
                        continue;
                    // Marked as not an error; ApportionPolygon falls back to the parcel's own clip
                    // line when algorithm 1 has no guide corners.
                    new NodeItem(poly, noGuideNode, true).isError = false;
                }
            }
            noGuideNode.isError = false;
            noGuideNode.isOK = true;

            // Collects parcels that pass every check below; marked OK rather than as an error.
            NodeItem pendingNode = new NodeItem("地块信息", true, false, false);
            pendingNode.isError = false;
            pendingNode.isOK = true;

            // Parcels without a ParamGroup (no label) are skipped here, since they are already
            // reported under noLabelNode.
            LanveRix.CadUtil.RunInTrans(delegate (object arg)
            {
                foreach (ObjDat poly in dkList)
                {
                    if (poly.body_.GetObjRef("仄夗錍y硬").Cout == 0)
                        continue;

                    bool hasError = false;
                    ParamGroup group = poly.body_.GetObjRef("仄夗錍y硬").objs[0] as ParamGroup;

                    // With one entry or none there is nothing to cut, because ApportionPolygon
                    // cuts Params.Count - 1 pieces and leaves the rest to the last entry.
                    if (group.Params.Count <= 1)
                    {
                        new NodeItem(poly, summaryNode, true);
                        hasError = true;
                    }

                    // Only checked when shares are used; the message calls ftxsCout the
                    // theoretical area and compares it with the polygon's real area.
                    if (LanveRix.CadUtil.Config.ft分摊系数 != 0 && poly.Version.Geometry.Area < group.ftxsCout)
                    {
                        new NodeItem(poly, shareWarnNode, string.Format("大地块{0}实际面积{1}小于理论面积", group.ftxsCout, poly.Version.Geometry.Area), true);
                        hasError = true;
                    }

                    // NumericValues and Params are read by the same index; each zero is reported
                    // using that entry's Value text.
                    for (int k = 0; k < group.NumericValues.Count; k++)
                    {
                        if (group.NumericValues[k] == 0)
                        {
                            new NodeItem(group.Params[k].Value, emptyNode, (ContextMenuStrip)null, true);
                        }
                    }

                    // A parcel with any error is left out of pendingNode only; ApportionAll still
                    // tries every parcel that has a ParamGroup and repeats its own checks.
                    if (hasError)
                        continue;

                    new NodeItem(poly, pendingNode, true).isError = false;
                }
            });
            // The shared list is cleared and refilled in a fixed order; the share and guide nodes
            // are added only when their mode makes them relevant.
            ViewCon.errorList.Clear();

            ViewCon.errorList.Add(noLabelNode);
            ViewCon.errorList.Add(multiLabelNode);
            ViewCon.errorList.Add(orphanLabelNode);
            ViewCon.errorList.Add(duplicateLabelNode);
            ViewCon.errorList.Add(summaryNode);
            if (LanveRix.CadUtil.Config.ft分摊系数 != 0)
            {
                ViewCon.errorList.Add(shareWarnNode);
            }
            ViewCon.errorList.Add(emptyNode);
            if (LanveRix.CadUtil.Config.ft切割算法 == 1)
            {
                ViewCon.errorList.Add(noGuideNode);
            }
            ViewCon.errorList.Add(pendingNode);

            rawDataButton.Text = "原始数据";
            rawDataButton.Click += new EventHandler(rawDataButton_Click);
            // Show is called with ViewCon.isShowMsg turned off, and the flag is set back on right
            // after.
            ViewCon.isShowMsg = false;

            errorView = ViewCon.Show(Text, "", new Control[] { rawDataButton });
            ViewCon.isShowMsg = true;
            // The form closes, but rawDataButton's handler keeps this instance, so ApportionAll
            // still sees dkList, bsmList and errorView.
            Close();
        }

        /// <summary>
        /// Callback for RunInTrans in the constructor; the argument is ignored.
        /// </summary>
        private void LoadLayerNames(object arg)
        {
            liName = LanveRix.CadUtil.TabOps.layer.layerNames;
        }

        /// <summary>
        /// Command body run from rawDataButton. Each parcel whose labels, entry count or cut fails
        /// is coloured yellow and skipped; with ft删除原始 set, a successful parcel's source polygon
        /// and first label are deleted. The final message compares successes with dkList.Count, so
        /// parcels without a ParamGroup also count as not done.
        /// </summary>
        private void ApportionAll(object arg)
        {
            int doneCount = 0;
            int total = dkList.Count;
            int index = 0;

            foreach (ObjDat poly in dkList)
            {
                // Incremented before any skip, so the progress text shows the parcel's position in
                // dkList even when earlier ones were skipped.
                index++;
                if (poly.body_.GetObjRef("仄夗錍y硬").Cout == 0)
                    continue;

                ParamGroup group = poly.body_.GetObjRef("仄夗錍y硬").objs[0] as ParamGroup;
                List<ObjDat> labels = poly.body.GetObjRef("地块名称").objs;
                if (labels.Count == 0)
                {
                    SetEnColor(poly.en.ObjectId, CADColorIndex.黄);
                    continue;
                }

                ObjDat label = labels[0];
                DBText labelText = label.en as DBText;
                LanveRix.CadUtil.Exp.sel.OutMsg(string.Format(global::Resources2.StringTable.GetString2(49410), index, total));

                // Repeats the at-least-two-entries rule from the check phase, because this loop
                // runs whatever the view reported.
                if (group.Params.Count < 2)
                {
                    SetEnColor(poly.en.ObjectId, CADColorIndex.黄);
                    continue;
                }

                if (!ApportionPolygon(poly, group, labelText, true))
                {
                    SetEnColor(poly.en.ObjectId, CADColorIndex.黄);
                    continue;
                }

                // Deletion happens only after ApportionPolygon has drawn the new pieces, so a
                // failed split never loses the source.
                if (LanveRix.CadUtil.Config.ft删除原始)
                {
                    poly.Del();
                    label.Del();
                }
                doneCount++;
            }

            string message;
            // One message when every parcel succeeded, another with the done and failed counts
            // otherwise.
            if (dkList.Count - doneCount == 0)
                message = string.Format(global::Resources2.StringTable.GetString2(49450), dkList.Count);
            else
                message = string.Format(global::Resources2.StringTable.GetString2(49496), doneCount, dkList.Count - doneCount);

            // Shown against the application's main window through its COM handle, since the form
            // is already closed.
            Steep.SteepShowhd((IntPtr)((Autodesk.AutoCAD.Interop.IAcadApplication)LanveRix.CadUtil.appCom).HWND, message);
            LanveRix.CadUtil.Exp.sel.OutMsg(message);
            errorView.Close();
        }

        /// <summary>
        /// Opens the entity for write and sets its colour index; returns false when the id gives no
        /// entity.
        /// </summary>
        public static bool SetEnColor(ObjectId id, int color)
        {
            Entity en = LanveRix.CadUtil.GetEn_(id, OpenMode.ForWrite);
            if (en == null)
                return false;
            en.ColorIndex = color;
            return true;
        }

        /// <summary>
        /// Runs ApportionAll through RunCmdT so the drawing changes happen inside a command.
        /// </summary>
        private void rawDataButton_Click(object sender, EventArgs args)
        {
            LanveRix.CadUtil.RunCmdT(new CmdFun(ApportionAll), "", true, true);
        }

        /// <summary>
        /// Cleans the ring before orienting it: back-tracking and collinear points are removed
        /// first, so the clockwise test and the upper-right restart work on the cleaned points.
        /// Fewer than two points left gives null.
        /// </summary>
        private static List<Point3d2> NormalizePolygon(List<Point3d2> points)
        {
            ObjDat dl = new ObjDat(points);
            dl.Version.删除回头线和直线点();
            if (dl.Version.ps.Count < 2)
            {
                return null;
            }

            dl.Version.get转换为顺时针();
            dl.Version.get从右上角开始重排();

            return dl.Version.ps;
        }

        /// <summary>
        /// Cuts one parcel into Params.Count pieces and draws them. Every piece but the last is cut
        /// from the running remainder `rest`; the last entry gets whatever remains. Nothing is
        /// drawn unless every cut succeeds and par.AllRecordsValid holds. With isExcel the
        /// configured output layers are used; otherwise the source polygon's and text's layers are
        /// used.
        /// </summary>
        public static bool ApportionPolygon(ObjDat objpol, ParamGroup par, DBText text, bool isExcel)
        {
            List<Point3d2> guidePoints = null;
            par.Records.Clear();
            double totalArea = objpol.Version.Geometry.Area;

            // "??" entries share the area left after ftxsCout equally: total 1000, ftxsCout 700
            // and two "??" entries give 150 each. A share under 0.1 fails the parcel; "?" entries
            // are not filled here.
            if (par.MatchingCount != 0)
            {
                double autoArea = (totalArea - par.ftxsCout) / par.MatchingCount;
                if (autoArea < 0.1)
                {
                    return false;
                }
                foreach (ParamEntry entry in par.Params)
                {
                    if (entry.Value == "??")
                        entry.Value = autoArea.ToString();
                }
            }

            // Reorders the entries by numeric value before cutting, so the cut order follows share
            // size. A Value that does not parse as a number sorts as zero.
            if (LanveRix.CadUtil.Config.ft优先切割面积大的)
            {
                LinqExp.SortSky<ParamEntry>(par.Params, (x, y) => 单元格.GetDouble(x.Value) < 单元格.GetDouble(y.Value));
            }

            // Normalized so the cut helpers start from a clockwise ring that begins at the upper
            // right.
            List<Point3d2> rest = objpol.Version.ps.ToList();
            rest = NormalizePolygon(rest);

            // Carries the position along the guide between iterations, so each algorithm-3 cut
            // starts its search where the previous one was found.
            double guideRatio = 0;
            // The last entry gets no cut of its own; entries whose numeric value is zero are
            // skipped and get no record.
            for (int i = 0; i < par.Params.Count - 1; i++)
            {
                if (par.NumericValues[i] == 0)
                    continue;

                // The share is scaled to the real area: value 200 with ftxsCout 800 on a 1000
                // parcel gives ratio 0.25 and a target of 250.
                double ratio = par.NumericValues[i] / par.ftxsCout;
                double targetArea = totalArea * ratio;
                ObjDat current = new ObjDat(rest);
                List<Point3d2> piece = null;

                // Tries both clip lines on separate copies of rest, because CutByLine replaces
                // rest through ref. It keeps the piece whose bounding box has the smaller width
                // plus height, taking the second on a tie.
                if (LanveRix.CadUtil.Config.ft切割算法 == 0)
                {
                    V3dLine clipLine = current.Version.z取裁剪线;
                    V3dLine clipLineFan = current.Version.z取裁剪线Fan;

                    List<Point3d2> backup = rest.ToList();
                    List<Point3d2> first = CutByLine(ref rest, clipLine.p1, clipLine.p2, par.PrimaryObject, targetArea, false);
                    List<Point3d2> firstRest = rest.ToList();
                    rest = backup.ToList();
                    List<Point3d2> second = CutByLine(ref rest, clipLineFan.p1, clipLineFan.p2, par.PrimaryObject, targetArea, false);
                    List<Point3d2> secondRest = rest.ToList();

                    if (first != null && second != null)
                    {
                        SortBox firstBox = new SortBox(first);
                        SortBox secondBox = new SortBox(second);
                        piece = second;
                        if (firstBox.Height + firstBox.Width < secondBox.Height + secondBox.Width)
                        {
                            piece = first;
                            rest = firstRest;
                        }
                    }
                    else if (first != null)
                    {
                        piece = first;
                        rest = firstRest;
                    }
                    else if (second != null)
                    {
                        piece = second;
                        rest = secondRest;
                    }
                }

                // Without a guide, the first clip line is stored into par, so the following cuts
                // of this parcel reuse the same direction.
                if (LanveRix.CadUtil.Config.ft切割算法 == 1)
                {
                    if (par.FirstCorner == null)
                    {
                        V3dLine clipLine = current.Version.z取裁剪线;
                        par.FirstCorner = clipLine.p1;
                        par.SecondCorner = clipLine.p2;
                    }
                    V3dLine guideLine = new V3dLine(par.FirstCorner, par.SecondCorner);
                    piece = CutByLine(ref rest, guideLine.p1, guideLine.p2, par.PrimaryObject, targetArea, false);
                }

                // PolygonSplitter.Cut returns the piece and hands back the new remainder through
                // its out argument.
                if (LanveRix.CadUtil.Config.ft切割算法 == 2)
                {
                    rest = rest.ToList().ToList();
                    piece = PolygonSplitter.Cut(rest, targetArea, out rest);
                }

                // Algorithm 3 needs a matched guide; the guide is extended to the parcel boundary
                // once per call and reused for every cut.
                if (LanveRix.CadUtil.Config.ft切割算法 == 3)
                {
                    if (par.PrimaryObject == null)
                    {
                        LanveRix.CadUtil.Exp.sel.OutMsg(global::Resources2.StringTable.GetString2(48258));
                        return false;
                    }
                    if (guidePoints == null)
                    {
                        guidePoints = ExtendGuideLine(objpol.Version.ps.ToList(), par.PrimaryObject.Version.ps);
                    }
                    piece = CutAlongGuide(ref rest, guidePoints, targetArea, guideRatio, out guideRatio);
                }

                // Any failed or empty cut abandons the whole parcel; the records gathered so far
                // are cleared at the next call.
                if (piece == null || piece.Count == 0)
                {
                    return false;
                }

                par.Records.Add(new PointRecord(piece, par.Params[i].Key));
            }
            // The remainder becomes the last entry's piece, named by that entry's Key.
            if (par.Params.Count > 1)
                par.Records.Add(new PointRecord(rest, par.Params[par.Params.Count - 1].Key));

            if (!par.AllRecordsValid)
            {
                return false;
            }

            // Each piece is normalized and drawn as a polyline in the source polygon's colour.
            foreach (PointRecord record in par.Records)
            {
                List<Point3d2> list = null;
                try
                {
                    list = NormalizePolygon(record.okps);
                }
                catch (Exception)
                {
                    list = NormalizePolygon(record.okps);
                }

                string polygonLayer = objpol.en.Layer;
                string textLayer = text.Layer;
                if (isExcel)
                {
                    polygonLayer = LanveRix.CadUtil.Config.ft地块输出图层;
                    textLayer = LanveRix.CadUtil.Config.ft挂接码输出图层;
                }
                ObjDat piecePolygon = ObjDat.CreatePolyline_(list, objpol.en.ColorIndex, polygonLayer, true);

                // A text is placed only when the piece has a non-blank name. It is positioned left
                // of the z质心最佳点 point by half the source text height per character and down by
                // half that height, then moved to that point.
                if (record.Name != null && record.Name.Trim() != "")
                {
                    Point3d2 center = piecePolygon.Version.z质心最佳点;
                    MatrixOp.MoveToPoint(ObjDat.CreateDBText_(new ObjDat.SetFun1(delegate (DBText label)
                    {
                        double height = text.Height;
                        label.Layer = textLayer;
                        label.Position = new Point3d(center.x - height * 0.5 * record.Name.Length, center.y - height * 0.5, 0);
                        label.TextString = record.Name;
                        label.Height = 0.5;
                    })).en, center, false);
                }
            }
            return true;
        }

        /// <summary>
        /// Tests only consecutive point pairs, so the closing edge counts only when the list
        /// repeats its first point at the end. Each hit records its distance from start and the
        /// index of its edge's end vertex; a NaN distance is dropped and the list is ordered by
        /// Distance.
        /// </summary>
        private static List<CrossPoint> GetCrossPoints(List<Point3d2> polygonPoints, Point3d2 start, Point3d2 end)
        {
            var crosses = new List<CrossPoint>();
            for (int k = 1; k < polygonPoints.Count; k++)
            {
                Point3d2 prev = polygonPoints[k - 1];
                Point3d2 curr = polygonPoints[k];
                Point3d2 cross = LineMath1.GetLineIntersect(prev, curr, start, end, 1e-08);
                if (cross != null)
                {
                    double distance = GeometryMath.Distance(cross, start);
                    if (!double.IsNaN(distance))
                    {
                        crosses.Add(new CrossPoint(distance, cross, k));
                    }
                }
            }

            LinqExp.SortSky<CrossPoint>(crosses, (x, y) => x.Distance > y.Distance);

            return crosses;
        }

        private partial class CrossPoint
        {
            /// <summary>
            /// Distance from the line's start point, used for ordering.
            /// </summary>
            public double Distance;
            public Point3d2 Point;
            /// <summary>
            /// Index of the edge's end vertex; the edge runs from points[Index - 1] to
            /// points[Index].
            /// </summary>
            public int Index;

            public CrossPoint(double distance, Point3d2 point, int index)
            {
                Distance = distance;
                Point = point;
                Index = index;
            }
        }

        private partial class CutLine
        {
            /// <summary>
            /// Two crossings on the polygon boundary that bound a candidate cut segment.
            /// </summary>
            public CrossPoint StartCross;
            public CrossPoint EndCross;

            public CutLine(CrossPoint startCross, CrossPoint endCross)
            {
                StartCross = startCross;
                EndCross = endCross;
            }

            /// <summary>
            /// A negative distance steps back from the second point toward the first, so half the
            /// length lands on the midpoint.
            /// </summary>
            public Point3d2 ComputeMidpoint()
            {
                double half = GeometryMath.Distance(StartCross.Point, EndCross.Point) * 0.5;
                return GeometryMath.Extend(StartCross.Point, EndCross.Point, -half);
            }

            /// <summary>
            /// A segment counts as lying inside the polygon when its midpoint does.
            /// </summary>
            public bool IsInsidePolygon(ObjDat polygon)
            {
                return polygon.Version.点是否在多边形内(ComputeMidpoint());
            }
        }

        /// <summary>
        /// Finds a cut through pivot b by collecting boundary crossings on the line from b through
        /// a and on the line from b through c. It tries, in order, the first crossing of each side,
        /// the first two on the a side and the first two on the c side, returning the first pair
        /// whose midpoint lies inside. It returns null when none qualifies.
        /// </summary>
        private static CutLine FindCutLine(List<Point3d2> polygonPoints, Point3d2 a, Point3d2 b, Point3d2 c, List<Point3d2> guidePoints)
        {
            ObjDat polygon = new ObjDat(polygonPoints);

            List<CrossPoint> leftCrosses = new List<CrossPoint>();
            List<CrossPoint> rightCrosses = new List<CrossPoint>();

            // 对于每一条边界
            for (int k = 1; k < polygonPoints.Count; k++)
            {
                var prev = polygonPoints[k - 1];
                var curr = polygonPoints[k];
                // 计算交点
                var leftCross = LineMath1.GetLineIntersect(prev, curr, b, a, 1e-08);
                if (leftCross != null)
                {
                    double distance = GeometryMath.Distance(leftCross, b);
                    if (!double.IsNaN(distance))
                    {
                        leftCrosses.Add(new CrossPoint(distance, leftCross, k));
                    }
                }

                var rightCross = LineMath1.GetLineIntersect(prev, curr, b, c, 1e-08);
                if (rightCross != null)
                {
                    double distance = GeometryMath.Distance(rightCross, b);
                    if (!double.IsNaN(distance))
                    {
                        rightCrosses.Add(new CrossPoint(distance, rightCross, k));
                    }
                }
            }

            // 排序交点
            LinqExp.SortSky<CrossPoint>(leftCrosses, (x, y) => x.Distance > y.Distance);
            LinqExp.SortSky<CrossPoint>(rightCrosses, (x, y) => x.Distance > y.Distance);

            // 筛选在多边形内的交点
            leftCrosses = FilterInsideCrosses(leftCrosses, polygon);
            rightCrosses = FilterInsideCrosses(rightCrosses, polygon);

            // 如果有足够的交点
            if (leftCrosses.Count != 0 && rightCrosses.Count != 0)
            {
                var bothSides = new CutLine(leftCrosses[0], rightCrosses[0]);
                if (bothSides.IsInsidePolygon(polygon))
                {
                    return bothSides;
                }
            }

            // 1) 如果有足够的交点，创建第一个交点对
            if (leftCrosses.Count >= 2)
            {
                var leftPair = new CutLine(leftCrosses[0], leftCrosses[1]);
                if (leftPair.IsInsidePolygon(polygon))
                {
                    return leftPair;
                }
            }

            // 2) 如果有足够的交点，创建第二个交点对
            if (rightCrosses.Count >= 2)
            {
                var rightPair = new CutLine(rightCrosses[0], rightCrosses[1]);
                if (rightPair.IsInsidePolygon(polygon))
                {
                    return rightPair;
                }
            }

            return null;
        }

        /// <summary>
        /// Keeps the first crossing and then each later one while the midpoint to its predecessor
        /// is inside the polygon, stopping at the first gap. For crossings at distances 1, 3 and 6
        /// where 4.5 is outside, only the first two remain.
        /// </summary>
        private static List<CrossPoint> FilterInsideCrosses(List<CrossPoint> crosses, ObjDat polygon)
        {
            List<CrossPoint> result = new List<CrossPoint>();

            // 添加第一个交点
            if (crosses.Count != 0)
            {
                result.Add(crosses[0]);
            }

            // 从第二个交点开始，筛选在多边形内的交点对
            for (int k = 1; k < crosses.Count; k++)
            {
                Point3d2 prev = crosses[k - 1].Point;
                Point3d2 curr = crosses[k].Point;
                // 计算中点
                Point3d2 middle = GeometryMath.Extend(prev, curr, GeometryMath.Distance(prev, curr) * -0.5);
                // 检查中点是否在多边形内
                if (!polygon.Version.点是否在多边形内(middle))
                {
                    break;
                }
                result.Add(crosses[k]);
            }

            return result;
        }

        /// <summary>
        /// Cuts a closed ring between the two crossings of FindCutLine, after ordering them by edge
        /// index. For ring P0..P6 (P6 = P0), start S on edge 2 and end E on edge 5: the first part
        /// is S,P2,P3,P4,E,S and the second part is S,P1,P0,P5,E,S. Both parts repeat their first
        /// point at the end.
        /// </summary>
        private static bool SplitPolygon(List<Point3d2> points, Point3d2 a, Point3d2 b, Point3d2 c, out List<Point3d2> firstPart, out List<Point3d2> secondPart, List<Point3d2> guidePoints)
        {
            firstPart = new List<Point3d2>();
            secondPart = new List<Point3d2>();

            CutLine cutLine = FindCutLine(points, a, b, c, guidePoints);
            if (cutLine == null)
            {
                return false;
            }

            Point3d2 startPoint = cutLine.StartCross.Point;
            int startIndex = cutLine.StartCross.Index;
            Point3d2 endPoint = cutLine.EndCross.Point;
            int endIndex = cutLine.EndCross.Index;

            if (startIndex > endIndex)
            {
                Point3d2 tmp = startPoint;
                int tmpIndex = startIndex;

                startPoint = endPoint;
                startIndex = endIndex;

                endPoint = tmp;
                endIndex = tmpIndex;
            }

            if (endPoint == null)
            {
                return false;
            }

            firstPart.Add(startPoint);
            for (int k = startIndex; k < points.Count && (k < endIndex || endIndex < startIndex); k++)
            {
                firstPart.Add(points[k]);
            }
            for (int k = 1; k < endIndex && endIndex < startIndex; k++)
            {
                firstPart.Add(points[k]);
            }
            firstPart.Add(endPoint);
            firstPart.Add(startPoint);

            secondPart.Add(startPoint);
            for (int k = startIndex - 1; k >= 1 && (k >= endIndex || endIndex > startIndex); k--)
            {
                secondPart.Add(points[k]);
            }
            for (int k = points.Count - 1; k >= endIndex; k--)
            {
                secondPart.Add(points[k]);
            }
            secondPart.Add(endPoint);
            secondPart.Add(startPoint);

            return true;
        }

        /// <summary>
        /// Walks the guide to the length ratio × total and returns the segment there and the point
        /// at offset from its start. For segments of 10 and 30 and ratio 0.5, the target is 20,
        /// giving segment 2 with offset 10 and segmentRatio about 0.33. Returns false when the
        /// target lies past the end.
        /// </summary>
        private static bool LocateOnGuide(List<Point3d2> guide, double ratio, out Point3d2 segmentStart, out Point3d2 segmentEnd, out Point3d2 point, out double angle)
        {
            segmentStart = null;
            segmentEnd = null;
            point = null;
            angle = 0;

            // 计算总长度
            double totalLength = 0;
            for (int k = 1; k < guide.Count; k++)
            {
                totalLength += GeometryMath.Distance(guide[k - 1], guide[k]);
            }

            // 计算切割点位置
            double targetLength = totalLength * ratio;
            double walked = 0;

            // 查找切割点
            for (int k = 1; k < guide.Count; k++)
            {
                double segmentLength = GeometryMath.Distance(guide[k - 1], guide[k]);
                double before = walked;

                walked += segmentLength;
                if (walked >= targetLength)
                {
                    segmentStart = guide[k - 1];
                    segmentEnd = guide[k];

                    // 计算角度
                    double beforeRatio = before / totalLength;
                    double offset = totalLength * (ratio - beforeRatio);
                    double segmentRatio = offset / segmentLength;

                    point = GeometryMath.Extend(guide[k], guide[k - 1], -offset);

                    // The tilt is zero at mid-segment and grows linearly to half the turn at the
                    // neighbouring vertex: factor (segmentRatio - 0.5) / 0.5 runs -1..0 here and
                    // 0..1 in the other branch. The guide's first and last segments get no tilt
                    // toward their open ends.
                    if (segmentRatio <= 0.5)
                    {
                        // 向后旋转
                        if (k == 1)
                        {
                            // 第一个点，角度为0
                            angle = 0;
                        }
                        else
                        {
                            Angle turn = GeometryMath.angle(guide[k - 1], guide[k], guide[k - 2]);
                            double degrees = turn.Degrees;

                            if (!double.IsNaN(degrees))
                            {
                                degrees = 0 - degrees;

                                if (degrees > 0)
                                {
                                    degrees = 180 - degrees;
                                }
                                else
                                {
                                    degrees = 0 - (180 - Math.Abs(degrees));
                                }

                                degrees = degrees * 0.5;
                                angle = degrees * ((segmentRatio - 0.5) / 0.5);
                            }
                        }
                    }
                    else
                    {
                        // 向前旋转
                        if (k == guide.Count - 1)
                        {
                            // 最后一个点，角度为0
                            angle = 0;
                        }
                        else
                        {
                            Angle turn = GeometryMath.angle(guide[k], guide[k - 1], guide[k + 1]);
                            double degrees = turn.Degrees;

                            if (!double.IsNaN(degrees))
                            {
                                if (degrees > 0)
                                {
                                    degrees = 180 - degrees;
                                }
                                else
                                {
                                    degrees = 0 - (180 - Math.Abs(degrees));
                                }

                                degrees = degrees * 0.5;
                                angle = degrees * ((segmentRatio - 0.5) / 0.5);
                            }
                        }
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a closed band of width w around an open line. Each vertex yields two points on
        /// opposite sides, half w away along a direction turned by half of (360 - turn angle).
        /// Missing neighbours at the ends are extrapolated w beyond them. The result is the first
        /// side forward, the second side backward, and the first point again.
        /// </summary>
        public static List<Point3d2> BuildOffsetPolygon(List<Point3d2> ps, double w)
        {
            new ObjDat(ps);

            List<Point3d2> tempP1 = new List<Point3d2>();
            List<Point3d2> tempP2 = new List<Point3d2>();

            for (int k = 0; k < ps.Count; k++)
            {
                Point3d2 previous = null;
                if (k > 0)
                {
                    previous = ps[k - 1];
                }
                else
                {
                    previous = GeometryMath.Extend(ps[k + 1], ps[k], w);
                }

                Point3d2 current = ps[k];

                Point3d2 next = null;
                if (k < ps.Count - 1)
                {
                    next = ps[k + 1];
                }
                else
                {
                    next = GeometryMath.Extend(ps[k - 1], ps[k], w);
                }

                Angle turn = GeometryMath.angle(current, previous, next);
                double halfAngle = turn.Degrees360;
                halfAngle = 360 - halfAngle;
                halfAngle = halfAngle * 0.5;

                Point3d2 p0 = GeometryMath.Rotate(current, Angle.FromDegrees(halfAngle), previous);
                Point3d2 p1 = GeometryMath.Rotate(current, Angle.FromDegrees(-halfAngle), previous);

                p0 = GeometryMath.Extend(p1, current, w * 0.5);
                p1 = GeometryMath.Extend(p0, current, w * 0.5);

                tempP1.Add(p0);
                tempP2.Add(p1);
            }

            List<Point3d2> qflaps = new List<Point3d2>();
            qflaps.AddRange(tempP1);
            for (int k = tempP2.Count - 1; k >= 0; k--)
            {
                qflaps.Add(tempP2[k]);
            }
            qflaps.Add(tempP1[0]);

            return qflaps;
        }

        /// <summary>
        /// Searches a ratio between startRatio and 1 along the guide where a cross cut gives a
        /// piece within 0.001 of targetArea. Each round walks the interval in steps of (upper -
        /// lower) / 2; a piece that is too large shrinks upper to that ratio. With no overshoot,
        /// lower restarts one step below upper. After ft最大尝试次数 rounds, points is set to null and
        /// null is returned.
        /// </summary>
        private static List<Point3d2> CutAlongGuide(ref List<Point3d2> points, List<Point3d2> guide, double targetArea, double startRatio, out double foundRatio)
        {
            ObjDat polygon = new ObjDat(points.ToList());
            // 计算切割线的长度，用于延长切割线
            double extendLength = polygon.Version.box.Width + polygon.Version.box.Height;

            // 确保多边形顺时针
            polygon.Version.get转换为顺时针();
            // 从右上角开始重排点
            polygon.Version.get从右上角开始重排();

            int divisions = 2;
            double lower = startRatio;
            double upper = 1;

            // 开始尝试
            int attempts = 0;
            for (; ; )
            {
                attempts++;
                if (attempts > LanveRix.CadUtil.Config.ft最大尝试次数)
                {
                    points = null;
                    foundRatio = 0;
                    return null;
                }
                // 计算切割长度
                double step = (upper - lower) / divisions;
                bool overshoot = false;

                // 尝试不同的切割长度
                lower += step;
                while (lower < upper)
                {
                    // 当前切割长度
                    double ratio = lower;

                    Point3d2 segmentStart;
                    Point3d2 segmentEnd;
                    Point3d2 point;
                    double angle;

                    // 计算切割线位置
                    LocateOnGuide(guide, ratio, out segmentStart, out segmentEnd, out point, out angle);

                    // The cut is perpendicular to the guide segment through the found point,
                    // stretched by the polygon's width plus height, then turned by -angle so it
                    // bends with the guide near vertices.
                    Point3d2 sideA = GeometryMath.Rotate(point, Angle.FromDegrees(90), segmentStart);
                    Point3d2 sideB = GeometryMath.Rotate(point, Angle.FromDegrees(-90), segmentStart);

                    sideA = GeometryMath.Extend(sideB, sideA, extendLength);

                    sideA = GeometryMath.Rotate(point, Angle.FromDegrees(-angle), sideA);
                    sideB = GeometryMath.Extend(sideA, point, GeometryMath.Distance(sideA, point));

                    // 切割多边形
                    List<Point3d2> firstPart;
                    List<Point3d2> secondPart;
                    if (SplitPolygon(points, sideA, point, sideB, out firstPart, out secondPart, guide))
                    {
                        ObjDat first = new ObjDat(firstPart);
                        ObjDat second = new ObjDat(secondPart);

                        // The piece whose bounding-box centre is nearer the segment start is the
                        // one measured, so pieces are taken in guide order.
                        if (GeometryMath.Distance(segmentStart, first.Version.box.CenV3d) > GeometryMath.Distance(segmentStart, second.Version.box.CenV3d))
                        {
                            ListCounter.Swap<ObjDat>(ref first, ref second);
                        }

                        // 计算面积
                        double difference = first.Version.g_删除直线点回头点.Area - targetArea;
                        // 检查面积是否满足条件
                        if (Math.Abs(difference) < 0.001)
                        {
                            // 找到合适的切割线
                            points = second.Version.ps;
                            // Returned so the caller starts the next cut at this ratio, never
                            // before it.
                            foundRatio = ratio;
                            return first.Version.ps;
                        }
                        // A piece that is too small falls through to the next, larger ratio; a
                        // failed split also moves on.
                        if (difference > 0.001)
                        {
                            // 面积太大，减小切割长度
                            upper = lower;
                            lower -= step;
                            overshoot = true;
                            break;
                        }
                    }
                    lower += step;
                }

                if (!overshoot)
                    lower = upper - step;
            }
        }

        /// <summary>
        /// Needs at least two guide points; the first and last segments are pushed out to the
        /// parcel boundary, and each end point is added only if a crossing is found.
        /// </summary>
        private static List<Point3d2> ExtendGuideLine(List<Point3d2> polygonPoints, List<Point3d2> guidePoints)
        {
            List<Point3d2> result = guidePoints.ToList();

            // 处理前两个顶点
            Point3d2 head = ExtendToBoundary(polygonPoints, guidePoints[1], guidePoints[0]);
            if (head != null)
            {
                result.Insert(0, head);
            }

            // 处理后两个顶点
            Point3d2 tail = ExtendToBoundary(polygonPoints, guidePoints[guidePoints.Count - 2], guidePoints[guidePoints.Count - 1]);
            if (tail != null)
            {
                result.Add(tail);
            }

            return result;
        }

        /// <summary>
        /// Casts from `from` through `toward` for the polygon's width plus height and takes the
        /// crossing at index 0. It returns the point LineMath.GetPointXJ gives for that edge's end
        /// vertex when that point is outside the polygon, or else the one for the edge's start
        /// vertex; it returns null when there is no crossing.
        /// </summary>
        private static Point3d2 ExtendToBoundary(List<Point3d2> polygonPoints, Point3d2 from, Point3d2 toward)
        {
            ObjDat polygon = new ObjDat(polygonPoints);

            // 计算延伸点，使用多边形的宽高之和作为延伸距离
            Point3d2 start = from;
            Point3d2 end = GeometryMath.Extend(from, toward, polygon.Version.box.Width + polygon.Version.box.Height);

            // 计算延伸点与多边形的交点
            List<CrossPoint> crosses = GetCrossPoints(polygonPoints, start, end);

            if (crosses.Count != 0)
            {
                CrossPoint nearest = crosses[0];

                Point3d2 nextFoot = null;
                // Index is at least 1, so Index - 1 below is always a valid vertex.
                LineMath.GetPointXJ(start, end, polygonPoints[nearest.Index], out nextFoot);

                Point3d2 prevFoot = null;
                LineMath.GetPointXJ(start, end, polygonPoints[nearest.Index - 1], out prevFoot);
                if (!polygon.Version.点是否在多边形内(nextFoot))
                {
                    return nextFoot;
                }

                return prevFoot;
            }

            return null;
        }

        /// <summary>
        /// Bisects the position of a cut perpendicular to the given line across the polygon until
        /// the piece nearer the span start is within 0.01 of targetArea. It then replaces points
        /// with the rest and returns the piece. It returns null after ft最大尝试次数 rounds, 80 failed
        /// splits or any exception.
        /// </summary>
        private static List<Point3d2> CutByLine(ref List<Point3d2> points, Point3d2 lineStart, Point3d2 lineEnd, ObjDat guide, double targetArea, bool drawMarks)
        {
            ObjDat polygon = new ObjDat(points.ToList());

            // A NaN line is replaced by a 0.02-long horizontal line through the z质心最佳点 point.
            if (double.IsNaN(lineStart.x) || double.IsNaN(lineStart.y) || double.IsNaN(lineEnd.x) || double.IsNaN(lineEnd.y))
            {
                var center = polygon.Version.z质心最佳点;
                lineStart = new Point3d2(center.x - 0.01, center.y);
                lineEnd = new Point3d2(center.x + 0.01, center.y);
            }

            // 计算切割线的长度，用于延长切割线
            double extendLength = polygon.Version.box.Width + polygon.Version.box.Height;

            // When the whole polygon already matches, points is emptied and an empty list
            // returned; ApportionPolygon treats an empty piece as failure.
            if (Math.Abs(polygon.Version.Geometry.Area - targetArea) < 0.01)
            {
                points.Clear();
                return points.ToList();
            }

            double step = 0.5;
            double position = 0.5;
            bool movedForward = false;
            int failures = 0;
            int attempts = 0;

            for (; ; )
            {
                attempts++;
                if (attempts > LanveRix.CadUtil.Config.ft最大尝试次数)
                {
                    return null;
                }
                GeometryMath.InterV3d startCross = null;
                GeometryMath.InterV3d endCross = null;
                bool found = false;
                try
                {
                    // Extends the line twice its length past both ends so it spans the polygon; a
                    // 10-long line becomes 50 long.
                    var extend = GeometryMath.Distance(lineStart, lineEnd) * 2;
                    Point3d2 farStart = GeometryMath.Extend(lineEnd, lineStart, extend);
                    Point3d2 farEnd = GeometryMath.Extend(lineStart, lineEnd, extend);

                    // 多边形与延长线的交点
                    var crosses = LineMath1.PointToPolygonIntersectDisUp(points.ToArray(), farStart, farEnd);

                    if (crosses.Count >= 2)
                    {
                        startCross = new GeometryMath.InterV3d(crosses[0], (V3dLine)null);
                        endCross = new GeometryMath.InterV3d(crosses[crosses.Count - 1], (V3dLine)null);

                        GeometryMath.InterV3d tmp = startCross;
                        bool horizontal = true;
                        // A span wider than tall is ordered left to right by x; otherwise start
                        // ends up with the larger y.
                        if (Math.Abs(endCross.v.x - startCross.v.x) < Math.Abs(endCross.v.y - startCross.v.y))
                        {
                            horizontal = false;
                        }
                        if (horizontal)
                        {
                            //x从左到右，transTo到y排序
                            if (endCross.v.x < startCross.v.x)
                            {
                                startCross = endCross;
                                endCross = tmp;
                            }
                        }
                        else
                        {
                            //y从下到上，转换到x排序
                            if (endCross.v.y > startCross.v.y)
                            {
                                startCross = endCross;
                                endCross = tmp;
                            }
                        }

                        found = true;
                    }
                }
                catch (Exception)
                {
                    return null;
                }

                if (found)
                {
                    Point3d2 from = startCross.v;
                    Point3d2 to = endCross.v;
                    double length = GeometryMath.Distance(from, to);

                    // 计算切割线
                    Point3d2 cutPoint = GeometryMath.Extend(from, to, -length * position);
                    if (drawMarks)
                        ObjDat.CreateCircle_(cutPoint, 1, 0.25);
                    Point3d2 sideA = GeometryMath.Rotate(cutPoint, Angle.FromDegrees(90), from);
                    Point3d2 sideB = GeometryMath.Rotate(cutPoint, Angle.FromDegrees(-90), from);

                    sideA = GeometryMath.Extend(sideB, sideA, extendLength);
                    sideB = GeometryMath.Extend(sideA, sideB, extendLength);

                    List<Point3d2> firstPart;
                    List<Point3d2> secondPart;
                    if (SplitPolygon(points, sideA, cutPoint, sideB, out firstPart, out secondPart,
                        new List<Point3d2>() { startCross.v, endCross.v }))
                    {
                        ObjDat first = new ObjDat(firstPart);
                        ObjDat second = new ObjDat(secondPart);

                        // The measured piece is the one whose z质心最佳点 point is nearer the span
                        // start.
                        if (GeometryMath.Distance(first.Version.z质心最佳点, from) > GeometryMath.Distance(second.Version.z质心最佳点, from))
                        {
                            ListCounter.Swap<ObjDat>(ref first, ref second);
                        }

                        double firstArea = first.Version.g_删除直线点回头点.Area;

                        if (Math.Abs(firstArea - targetArea) < 0.01)
                        {
                            points = second.Version.ps;
                            return first.Version.ps;
                        }

                        // 二分法调整切割线位置
                        step *= 0.5;
                        // After enough halvings the step underflows to zero; it is reset to 0.5 so
                        // the search keeps moving.
                        if (step == 0)
                        {
                            step = 0.5;
                        }

                        // Too small a piece moves the cut away from the start (lower position);
                        // too large moves it toward the start. The first move is ±0.25.
                        if (firstArea < targetArea)
                        {
                            position -= step;
                            movedForward = false;
                        }
                        else
                        {
                            position += step;
                            movedForward = true;
                        }
                    }
                    else
                    {
                        // A failed split halves the step and steps back against the last
                        // successful direction; more than 80 such failures give up.
                        step *= 0.5;
                        if (movedForward)
                        {
                            position -= step;
                        }
                        else
                        {
                            position += step;
                        }

                        failures++;
                        if (failures > 80)
                        {
                            return null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same bisection as CutByLine, but the span runs from the guide's first segment extended
        /// past guide[0] to its last segment extended past the final point. It uses a 0.001
        /// tolerance, a fixed 10000-round limit, and returns null after 50 failed splits.
        /// </summary>
        private static List<Point3d2> CutBetweenGuideEnds(ref List<Point3d2> points, List<Point3d2> guide, double targetArea, bool drawMarks)
        {
            ObjDat polygon = new ObjDat(points.ToList());
            // 计算切割线的长度，用于延长切割线
            double extendLength = polygon.Version.box.Width + polygon.Version.box.Height;

            if (Math.Abs(polygon.Version.Geometry.Area - targetArea) < 0.001)
            {
                points.Clear();
                return points.ToList();
            }

            double step = 0.5;
            double position = 0.5;
            bool movedForward = false;
            int failures = 0;

            int attempts = 0;
            for (; ; )
            {
                attempts++;
                if (attempts > 10000)
                {
                    return null;
                }
                GeometryMath.InterV3d startCross = null;
                GeometryMath.InterV3d endCross = null;
                bool found = false;
                try
                {
                    Point3d2 farStart = GeometryMath.Extend(guide[1], guide[0], extendLength);
                    Point3d2 farEnd = GeometryMath.Extend(guide[guide.Count - 2], guide[guide.Count - 1], extendLength);

                    // 多边形与延长线的交点
                    var crosses = LineMath1.PointToPolygonIntersectDisUp(points.ToArray(), farStart, farEnd);

                    if (crosses.Count >= 2)
                    {
                        startCross = new GeometryMath.InterV3d(crosses[0], (V3dLine)null);
                        endCross = new GeometryMath.InterV3d(crosses[crosses.Count - 1], (V3dLine)null);

                        GeometryMath.InterV3d tmp = startCross;
                        bool horizontal = true;
                        if (Math.Abs(endCross.v.x - startCross.v.x) < Math.Abs(endCross.v.y - startCross.v.y))
                        {
                            horizontal = false;
                        }
                        if (horizontal)
                        {
                            //x从左到右，transTo到y排序
                            if (endCross.v.x < startCross.v.x)
                            {
                                startCross = endCross;
                                endCross = tmp;
                            }
                        }
                        else
                        {
                            //y从下到上，转换到x排序
                            if (endCross.v.y > startCross.v.y)
                            {
                                startCross = endCross;
                                endCross = tmp;
                            }
                        }

                        found = true;
                    }
                }
                catch (Exception)
                {
                    return null;
                }

                if (found)
                {
                    Point3d2 from = startCross.v;
                    Point3d2 to = endCross.v;
                    double length = GeometryMath.Distance(from, to);

                    // 计算切割线
                    Point3d2 cutPoint = GeometryMath.Extend(from, to, -length * position);
                    if (drawMarks)
                        ObjDat.CreateCircle_(cutPoint, 1, 0.25);
                    Point3d2 sideA = GeometryMath.Rotate(cutPoint, Angle.FromDegrees(90), from);
                    Point3d2 sideB = GeometryMath.Rotate(cutPoint, Angle.FromDegrees(-90), from);

                    sideA = GeometryMath.Extend(sideB, sideA, extendLength);
                    sideB = GeometryMath.Extend(sideA, sideB, extendLength);

                    List<Point3d2> firstPart;
                    List<Point3d2> secondPart;
                    if (SplitPolygon(points, sideA, cutPoint, sideB, out firstPart, out secondPart,
                        new List<Point3d2>() { startCross.v, endCross.v }))
                    {
                        ObjDat first = new ObjDat(firstPart);
                        ObjDat second = new ObjDat(secondPart);

                        if (GeometryMath.Distance(first.Version.z质心最佳点, from) > GeometryMath.Distance(second.Version.z质心最佳点, from))
                        {
                            ListCounter.Swap<ObjDat>(ref first, ref second);
                        }

                        double firstArea = first.Version.g_删除直线点回头点.Area;

                        if (Math.Abs(firstArea - targetArea) < 0.001)
                        {
                            points = second.Version.ps;
                            return first.Version.ps;
                        }

                        // 二分法调整切割线位置
                        step *= 0.5;
                        if (step == 0)
                        {
                            step = 0.5;
                        }

                        if (firstArea < targetArea)
                        {
                            position -= step;
                            movedForward = false;
                        }
                        else
                        {
                            position += step;
                            movedForward = true;
                        }
                    }
                    else
                    {
                        step *= 0.5;
                        if (movedForward)
                        {
                            position -= step;
                        }
                        else
                        {
                            position += step;
                        }

                        failures++;
                        if (failures > 50)
                        {
                            break;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Wired to the form's Load event; it does nothing.
        /// </summary>
        private void FenDiForm_Load(object sender, EventArgs args)
        {
        }

        private void parcelLayerComboBox_SelectedIndexChanged(object sender, EventArgs args)
        {
        }

        private void guideLayerHelp_Click(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Opens UpdateForm modally; nothing from it is read back.
        /// </summary>
        private void calcButton_Click(object sender, EventArgs args)
        {
            new global::Dialogs.Update.UpdateForm().ShowDialog();
        }

        private void dataFileDialog_Load(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Disposes the designer container when called from Dispose(); base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(FenDiForm).FullName, typeof(FenDiForm).Assembly);
            buttonOk = new System.Windows.Forms.Button();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            panel1 = new CoreUI.SkyPanel();
            radioNoShare = new System.Windows.Forms.RadioButton();
            radioButton2 = new System.Windows.Forms.RadioButton();
            radioButton1 = new System.Windows.Forms.RadioButton();
            parcelLayerHelp = new CoreUI.Cons.baseCon.HelpButtion();
            parcelLayerComboBox = new System.Windows.Forms.ComboBox();
            parcelLayerLabel = new System.Windows.Forms.Label();
            dataFileDialog = new CoreUI.Cons.baseCon.SkyFileDialog();
            dataFileLabel = new System.Windows.Forms.Label();
            bsmLayerHelp = new CoreUI.Cons.baseCon.HelpButtion();
            bsmLayerComboBox = new System.Windows.Forms.ComboBox();
            bsmLayerLabel = new System.Windows.Forms.Label();
            groupBox1 = new CoreUI.SkyPanel();
            guideLayerHelp = new CoreUI.Cons.baseCon.HelpButtion();
            guideLayerComboBox = new System.Windows.Forms.ComboBox();
            algorithmHelp = new CoreUI.Cons.baseCon.HelpButtion();
            algorithmComboBox = new System.Windows.Forms.ComboBox();
            codeLayerHelp = new CoreUI.Cons.baseCon.HelpButtion();
            codeLayerComboBox = new System.Windows.Forms.ComboBox();
            guideLayerLabel = new System.Windows.Forms.Label();
            algorithmLabel = new System.Windows.Forms.Label();
            outputLayerComboBox = new System.Windows.Forms.ComboBox();
            outputLayerHelp = new CoreUI.Cons.baseCon.HelpButtion();
            outputLayerLabel = new System.Windows.Forms.Label();
            codeLayerLabel = new System.Windows.Forms.Label();
            deleteOriginalCheckBox = new System.Windows.Forms.CheckBox();
            largerFirstCheckBox = new System.Windows.Forms.CheckBox();
            calcButton = new System.Windows.Forms.Button();
            maxTriesLabel = new System.Windows.Forms.Label();
            maxTriesTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            panel1.SuspendLayout();
            groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            buttonOk.Location = new System.Drawing.Point(577, 493);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new System.Drawing.Size(80, 38);
            buttonOk.TabIndex = 10;
            buttonOk.Text = global::Resources2.StringTable.GetString2(48286);
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += new System.EventHandler(buttonOk_Click);
            // 
            // pictureBox1
            // 
            pictureBox1.Image = (System.Drawing.Image)(resources.GetObject("checkBox009.Image"));
            pictureBox1.Location = new System.Drawing.Point(12, 39);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(645, 209);
            pictureBox1.TabIndex = 36;
            pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.FromArgb(((int)((byte)(231))), ((int)((byte)(231))), ((int)((byte)(231))));
            panel1.ColorBK = System.Drawing.Color.FromArgb(((int)((byte)(180))), ((int)((byte)(180))), ((int)((byte)(180))));
            panel1.Controls.Add(radioNoShare);
            panel1.Controls.Add(radioButton2);
            panel1.Controls.Add(radioButton1);
            panel1.Controls.Add(parcelLayerHelp);
            panel1.Controls.Add(parcelLayerComboBox);
            panel1.Controls.Add(parcelLayerLabel);
            panel1.Controls.Add(dataFileDialog);
            panel1.Controls.Add(dataFileLabel);
            panel1.Controls.Add(bsmLayerHelp);
            panel1.Controls.Add(bsmLayerComboBox);
            panel1.Controls.Add(bsmLayerLabel);
            panel1.Location = new System.Drawing.Point(11, 255);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(645, 109);
            panel1.TabIndex = 35;
            // 
            // radioNoShare
            // 
            radioNoShare.AutoSize = true;
            radioNoShare.Location = new System.Drawing.Point(117, 81);
            radioNoShare.Name = global::Resources2.StringTable.GetString2(48296);
            radioNoShare.Size = new System.Drawing.Size(107, 16);
            radioNoShare.TabIndex = 50;
            radioNoShare.TabStop = true;
            radioNoShare.Text = "不分摊";
            radioNoShare.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            radioButton2.AutoSize = true;
            radioButton2.Location = new System.Drawing.Point(360, 81);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new System.Drawing.Size(119, 16);
            radioButton2.TabIndex = 49;
            radioButton2.TabStop = true;
            radioButton2.Text = global::Resources2.StringTable.GetString2(48342);
            radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            radioButton1.AutoSize = true;
            radioButton1.Location = new System.Drawing.Point(243, 81);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new System.Drawing.Size(95, 16);
            radioButton1.TabIndex = 48;
            radioButton1.TabStop = true;
            radioButton1.Text = "分摊[整宗]";
            radioButton1.UseVisualStyleBackColor = true;
            // 
            // parcelLayerHelp
            // 
            parcelLayerHelp.BackgroundImage = (System.Drawing.Image)resources.GetObject("yBlMqrds7ENKFABkkv5.BackgroundImage");
            parcelLayerHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            parcelLayerHelp.HelpCon = parcelLayerComboBox;
            parcelLayerHelp.HelpText = "选择输出地块多边形的图层";
            parcelLayerHelp.Location = new System.Drawing.Point(284, 12);
            parcelLayerHelp.Name = "helpButtion1";
            parcelLayerHelp.Size = new System.Drawing.Size(24, 24);
            parcelLayerHelp.TabIndex = 47;
            parcelLayerHelp.Text = "helpButtion1";
            // 
            // parcelLayerComboBox
            // 
            parcelLayerComboBox.FormattingEnabled = true;
            parcelLayerComboBox.Location = new System.Drawing.Point(117, 14);
            parcelLayerComboBox.Name = "LayerNameComboBox";
            parcelLayerComboBox.Size = new System.Drawing.Size(163, 20);
            parcelLayerComboBox.TabIndex = 45;
            parcelLayerComboBox.SelectedIndexChanged += new System.EventHandler(parcelLayerComboBox_SelectedIndexChanged);
            // 
            // parcelLayerLabel
            // 
            parcelLayerLabel.AutoSize = true;
            parcelLayerLabel.Location = new System.Drawing.Point(28, 17);
            parcelLayerLabel.Name = "label26";
            parcelLayerLabel.Size = new System.Drawing.Size(83, 12);
            parcelLayerLabel.TabIndex = 46;
            parcelLayerLabel.Text = global::Resources2.StringTable.GetString2(48416);
            // 
            // dataFileDialog
            // 
            dataFileDialog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            dataFileDialog.DefName = null;
            dataFileDialog.KZMALL = global::Resources2.StringTable.GetString2(48434);
            dataFileDialog.Location = new System.Drawing.Point(114, 43);
            dataFileDialog.Name = "sf1";
            dataFileDialog.otype = default(CoreUI.Cons.baseCon.OpenFileType);
            dataFileDialog.Size = new System.Drawing.Size(520, 30);
            dataFileDialog.TabIndex = 39;
            dataFileDialog.Title = global::Resources2.StringTable.GetString2(48510);
            dataFileDialog.Load += new System.EventHandler(dataFileDialog_Load);
            // 
            // dataFileLabel
            // 
            dataFileLabel.AutoSize = true;
            dataFileLabel.Location = new System.Drawing.Point(22, 54);
            dataFileLabel.Name = "label9";
            dataFileLabel.Size = new System.Drawing.Size(89, 12);
            dataFileLabel.TabIndex = 38;
            dataFileLabel.Text = "地图文件";
            // 
            // bsmLayerHelp
            // 
            bsmLayerHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            bsmLayerHelp.BackgroundImage = (System.Drawing.Image)resources.GetObject("iBgOswCoFI.BackgroundImage");
            bsmLayerHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            bsmLayerHelp.HelpCon = bsmLayerComboBox;
            bsmLayerHelp.HelpText = "选择要进行分摊的地块层";
            bsmLayerHelp.Location = new System.Drawing.Point(608, 12);
            bsmLayerHelp.Name = "helpButtion2";
            bsmLayerHelp.Size = new System.Drawing.Size(24, 24);
            bsmLayerHelp.TabIndex = 43;
            bsmLayerHelp.Text = "helpButtion2";
            // 
            // bsmLayerComboBox
            // 
            bsmLayerComboBox.FormattingEnabled = true;
            bsmLayerComboBox.Location = new System.Drawing.Point(411, 13);
            bsmLayerComboBox.Name = "LayerNameComboBox1";
            bsmLayerComboBox.Size = new System.Drawing.Size(191, 20);
            bsmLayerComboBox.TabIndex = 41;
            // 
            // bsmLayerLabel
            // 
            bsmLayerLabel.AutoSize = true;
            bsmLayerLabel.Location = new System.Drawing.Point(336, 18);
            bsmLayerLabel.Name = "label16";
            bsmLayerLabel.Size = new System.Drawing.Size(71, 12);
            bsmLayerLabel.TabIndex = 40;
            bsmLayerLabel.Text = global::Resources2.StringTable.GetString2(48608);
            // 
            // groupBox1
            // 
            groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)((byte)(231))), ((int)((byte)(231))), ((int)((byte)(231))));
            groupBox1.ColorBK = System.Drawing.Color.FromArgb(((int)((byte)(180))), ((int)((byte)(180))), ((int)((byte)(180))));
            groupBox1.Controls.Add(guideLayerHelp);
            groupBox1.Controls.Add(algorithmHelp);
            groupBox1.Controls.Add(codeLayerHelp);
            groupBox1.Controls.Add(guideLayerComboBox);
            groupBox1.Controls.Add(guideLayerLabel);
            groupBox1.Controls.Add(algorithmComboBox);
            groupBox1.Controls.Add(algorithmLabel);
            groupBox1.Controls.Add(outputLayerComboBox);
            groupBox1.Controls.Add(codeLayerComboBox);
            groupBox1.Controls.Add(outputLayerHelp);
            groupBox1.Controls.Add(outputLayerLabel);
            groupBox1.Controls.Add(codeLayerLabel);
            groupBox1.Location = new System.Drawing.Point(11, 372);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(645, 100);
            groupBox1.TabIndex = 37;
            // 
            // guideLayerHelp
            // 
            guideLayerHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            guideLayerHelp.BackgroundImage = (System.Drawing.Image)resources.GetObject("x8zKEH3M6MOUQoDvSWH.BackgroundImage");
            guideLayerHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            guideLayerHelp.HelpCon = guideLayerComboBox;
            guideLayerHelp.HelpText = "匹配到地块多边形的界址点连线中增加新的界址点";
            guideLayerHelp.Location = new System.Drawing.Point(612, 69);
            guideLayerHelp.Name = "helpButtion7";
            guideLayerHelp.Size = new System.Drawing.Size(24, 24);
            guideLayerHelp.TabIndex = 51;
            guideLayerHelp.Text = "helpButtion7";
            guideLayerHelp.Click += new System.EventHandler(guideLayerHelp_Click);
            // 
            // guideLayerComboBox
            // 
            guideLayerComboBox.FormattingEnabled = true;
            guideLayerComboBox.Location = new System.Drawing.Point(118, 70);
            guideLayerComboBox.Name = "LayerNameComboBox6";
            guideLayerComboBox.Size = new System.Drawing.Size(485, 20);
            guideLayerComboBox.TabIndex = 49;
            // 
            // algorithmHelp
            // 
            algorithmHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            algorithmHelp.BackgroundImage = (System.Drawing.Image)resources.GetObject("QgBObXvvVn.BackgroundImage");
            algorithmHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            algorithmHelp.HelpCon = algorithmComboBox;
            algorithmHelp.HelpText = "引导线所在图层列表";
            algorithmHelp.Location = new System.Drawing.Point(610, 41);
            algorithmHelp.Name = "helpButtion3";
            algorithmHelp.Size = new System.Drawing.Size(24, 24);
            algorithmHelp.TabIndex = 50;
            algorithmHelp.Text = "helpButtion3";
            // 
            // algorithmComboBox
            // 
            algorithmComboBox.FormattingEnabled = true;
            algorithmComboBox.Items.AddRange(new object[] {
                "整块分摊",
                global::Resources2.StringTable.GetString2(48806),
                global::Resources2.StringTable.GetString2(48860),
                global::Resources2.StringTable.GetString2(48898)});
            algorithmComboBox.Location = new System.Drawing.Point(117, 42);
            algorithmComboBox.Name = "LayerNameComboBox7_2";
            algorithmComboBox.Size = new System.Drawing.Size(485, 20);
            algorithmComboBox.TabIndex = 43;
            algorithmComboBox.Text = "整块分摊";
            // 
            // codeLayerHelp
            // 
            codeLayerHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            codeLayerHelp.BackgroundImage = (System.Drawing.Image)resources.GetObject(global::Resources2.StringTable.GetString2(48976));
            codeLayerHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            codeLayerHelp.HelpCon = codeLayerComboBox;
            codeLayerHelp.HelpText = global::Resources2.StringTable.GetString2(49036);
            codeLayerHelp.Location = new System.Drawing.Point(610, 12);
            codeLayerHelp.Name = "helpButtion6";
            codeLayerHelp.Size = new System.Drawing.Size(24, 24);
            codeLayerHelp.TabIndex = 43;
            codeLayerHelp.Text = "helpButtion6";
            // 
            // codeLayerComboBox
            // 
            codeLayerComboBox.FormattingEnabled = true;
            codeLayerComboBox.Location = new System.Drawing.Point(411, 13);
            codeLayerComboBox.Name = "LayerNameComboBox3_2";
            codeLayerComboBox.Size = new System.Drawing.Size(191, 20);
            codeLayerComboBox.TabIndex = 41;
            // 
            // guideLayerLabel
            // 
            guideLayerLabel.AutoSize = true;
            guideLayerLabel.Location = new System.Drawing.Point(19, 74);
            guideLayerLabel.Name = "label12";
            guideLayerLabel.Size = new System.Drawing.Size(95, 12);
            guideLayerLabel.TabIndex = 48;
            guideLayerLabel.Text = global::Resources2.StringTable.GetString2(49110);
            // 
            // algorithmLabel
            // 
            algorithmLabel.AutoSize = true;
            algorithmLabel.Location = new System.Drawing.Point(55, 46);
            algorithmLabel.Name = "label3";
            algorithmLabel.Size = new System.Drawing.Size(59, 12);
            algorithmLabel.TabIndex = 42;
            algorithmLabel.Text = "图     层";
            // 
            // outputLayerComboBox
            // 
            outputLayerComboBox.FormattingEnabled = true;
            outputLayerComboBox.Location = new System.Drawing.Point(117, 13);
            outputLayerComboBox.Name = "LayerNameComboBox2";
            outputLayerComboBox.Size = new System.Drawing.Size(163, 20);
            outputLayerComboBox.TabIndex = 45;
            // 
            // outputLayerHelp
            // 
            outputLayerHelp.BackgroundImage = (System.Drawing.Image)resources.GetObject(global::Resources2.StringTable.GetString2(49144));
            outputLayerHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            outputLayerHelp.HelpCon = outputLayerComboBox;
            outputLayerHelp.HelpText = "匹配到地块多边形的界址点连线中增加新的界址点";
            outputLayerHelp.Location = new System.Drawing.Point(284, 12);
            outputLayerHelp.Name = "helpButtion2";
            outputLayerHelp.Size = new System.Drawing.Size(24, 24);
            outputLayerHelp.TabIndex = 47;
            outputLayerHelp.Text = "helpButtion2";
            // 
            // outputLayerLabel
            // 
            outputLayerLabel.AutoSize = true;
            outputLayerLabel.Location = new System.Drawing.Point(7, 16);
            outputLayerLabel.Name = "label1";
            outputLayerLabel.Size = new System.Drawing.Size(107, 12);
            outputLayerLabel.TabIndex = 46;
            outputLayerLabel.Text = "图   层:可编辑地块";
            // 
            // codeLayerLabel
            // 
            codeLayerLabel.AutoSize = true;
            codeLayerLabel.Location = new System.Drawing.Point(312, 17);
            codeLayerLabel.Name = "label29";
            codeLayerLabel.Size = new System.Drawing.Size(95, 12);
            codeLayerLabel.TabIndex = 40;
            codeLayerLabel.Text = "图层：地块编码";
            // 
            // deleteOriginalCheckBox
            // 
            deleteOriginalCheckBox.AutoSize = true;
            deleteOriginalCheckBox.ForeColor = System.Drawing.Color.Black;
            deleteOriginalCheckBox.Location = new System.Drawing.Point(11, 482);
            deleteOriginalCheckBox.Name = "oppoSiteCheckb";
            deleteOriginalCheckBox.Size = new System.Drawing.Size(144, 16);
            deleteOriginalCheckBox.TabIndex = 38;
            deleteOriginalCheckBox.Text = "删除选择原始点";
            deleteOriginalCheckBox.UseVisualStyleBackColor = true;
            // 
            // largerFirstCheckBox
            // 
            largerFirstCheckBox.AutoSize = true;
            largerFirstCheckBox.Location = new System.Drawing.Point(11, 504);
            largerFirstCheckBox.Name = "checkBox003";
            largerFirstCheckBox.Size = new System.Drawing.Size(180, 16);
            largerFirstCheckBox.TabIndex = 40;
            largerFirstCheckBox.Text = global::Resources2.StringTable.GetString2(49304);
            largerFirstCheckBox.UseVisualStyleBackColor = true;
            // 
            // calcButton
            // 
            calcButton.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            calcButton.Cursor = System.Windows.Forms.Cursors.Hand;
            calcButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            calcButton.ForeColor = System.Drawing.Color.Red;
            calcButton.Location = new System.Drawing.Point(12, 3);
            calcButton.Name = "button2";
            calcButton.Size = new System.Drawing.Size(81, 29);
            calcButton.TabIndex = 66;
            calcButton.Text = "计算";
            calcButton.UseVisualStyleBackColor = false;
            calcButton.Click += new System.EventHandler(calcButton_Click);
            // 
            // maxTriesLabel
            // 
            maxTriesLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            maxTriesLabel.AutoSize = true;
            maxTriesLabel.ForeColor = System.Drawing.Color.Red;
            maxTriesLabel.Location = new System.Drawing.Point(418, 507);
            maxTriesLabel.Name = "label37";
            maxTriesLabel.Size = new System.Drawing.Size(89, 12);
            maxTriesLabel.TabIndex = 67;
            maxTriesLabel.Text = "自动任务※启用";
            // 
            // maxTriesTextBox
            // 
            maxTriesTextBox.ForeColor = System.Drawing.Color.Red;
            maxTriesTextBox.Location = new System.Drawing.Point(503, 502);
            maxTriesTextBox.Name = "textBox1";
            maxTriesTextBox.Size = new System.Drawing.Size(68, 21);
            maxTriesTextBox.TabIndex = 68;
            maxTriesTextBox.Text = global::Resources2.StringTable.GetString2(49352);
            maxTriesTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // FenDiForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(670, 541);
            this.Controls.Add(maxTriesTextBox);
            this.Controls.Add(maxTriesLabel);
            this.Controls.Add(calcButton);
            this.Controls.Add(largerFirstCheckBox);
            this.Controls.Add(deleteOriginalCheckBox);
            this.Controls.Add(pictureBox1);
            this.Controls.Add(buttonOk);
            this.Controls.Add(groupBox1);
            this.Controls.Add(panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = global::Resources2.StringTable.GetString2(49366);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "面积分摊";
            this.Load += new System.EventHandler(FenDiForm_Load);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
