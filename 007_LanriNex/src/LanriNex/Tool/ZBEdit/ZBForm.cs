/*
 * Lets the user edit the vertex coordinates of one CAD entity as text, one point per line. The
 * constructor reads the vertices inside a transaction through PolylineEditContext, which also
 * records the entity's colour and recolours it. Typing, key presses and activation only set two
 * flags through SetRefresh; a 500 ms timer reads those flags, parses the text, writes the points
 * back to the entity and moves the view to it. Clicking or pressing a key in the text box draws a
 * small circle at the point on the caret's line. Closing the form restores the colour and deletes
 * that circle.
 */
using Autodesk.AutoCAD.DatabaseServices;
using CoreSYS;
using LanriNex.Engine.Exp;
using ValneBex.GisBase;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace LanriNex.Tool.ZBEdit {
    public partial class ZBForm : System.Windows.Forms.Form {
        /// <summary>
        /// Text shown when the form opened; refbtn puts it back and triggers a rewrite of the
        /// entity.
        /// </summary>
        string bz1;
        ObjectId tu;

        ObjDat tuDat;
        /// <summary>
        /// Entity colour before editing; QueDingQa restores it when the form closes.
        /// </summary>
        int tuCol;
        Timer LBtiemer;

        /// <summary>
        /// Marker circle for the caret's line, or null. It is deleted before a new one is drawn and
        /// when the form closes.
        /// </summary>
        public ObjDat enPoint;
        bool mbDrag;
        bool mbFirst;

        /// <summary>
        /// 编辑对象的坐标: 打开时读出对象的顶点(每行一个)并把对象改为黄色, 输入或粘贴后由定时器写回对象
        /// </summary>
        public ZBForm(ObjectId id) {
            InitializeComponent();
            tu = id;
            PolylineEditContext context = new PolylineEditContext();
            context.owner = this;
            context.entityId = id;
            context.str = "";
            // WriteVertices also sets tuDat and tuCol on this form, so both are filled before the
            // timer starts.
            CadUtil.RunInTrans(context.WriteVertices);
            bz1 = context.str;
            txtInn.Text = bz1;
            LBtiemer = new Timer();
            LBtiemer.Interval = 500;
            LBtiemer.Tick += LBtiemer_Tick;
            LBtiemer.Start();
            this.Activated += Form1_Activated;
            txtInn.KeyDown += textBox1_KeyDown;
            txtInn.MouseDown += textBox1_MouseDown;
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e) {
            textBox1_MouseDown(null, null);
        }
        private void textBox1_MouseDown(object sender, MouseEventArgs e) {

            CadUtil.RunInTrans(refbtn_ClickO);
                                CadUtil.Exp.fly.UpFly();
        }

        private void Form1_Activated(object sender, EventArgs e) {
            SetRefresh();
        }

        /// <summary>
        /// After SetRefresh, the first tick applies through mbDrag and clears it, and the next tick
        /// applies again through mbFirst. So each refresh writes the entity twice, on consecutive
        /// ticks.
        /// </summary>
        private void LBtiemer_Tick(object sender, EventArgs e) {
           
            if (mbDrag) {
                ApplyZB();
            CadUtil.Exp.fly.GotoPoint(tuDat, 70, true);
            } else if (mbFirst) {
                ApplyZB();
                CadUtil.Exp.fly.GotoPoint(tuDat, 70, true);

                mbFirst = false;
            }
            mbDrag = false;

        }

        /// <summary>
        /// Spaces and full-width spaces are removed and full-width commas become commas: "1.5， 2
        /// ,3" gives (1.5,2,3), and "4,5" gives (4,5,0). Fields after the third are ignored. A line
        /// with fewer than two fields, or a field that does not parse, is dropped, or added as null
        /// when isAddError is set, so list indexes then match line indexes.
        /// </summary>
        public static List<Point3d2> TextToV3D(string text,bool isAddError=false) {

            List<Point3d2> dat = new List<Point3d2>();
            text = text.Replace("\r\n", "\n");
            string[] str = text.Split('\n');
            for (int i = 0; i < str.Length; i++) {

                str[i] = str[i].Replace(" ", "");
                str[i] = str[i].Replace("　", "");
                str[i] = str[i].Replace("，", ",");

                string[] zb = str[i].Split(',');
                string x = "";
                string y = "";
                string z = "0";

                if (zb.Length >= 2) {
                    x = zb[0];
                    y = zb[1];
                    if (zb.Length >= 3) {
                         z = zb[2];
                       }
              }
                double xd, yd, zd;
                if (double.TryParse(x, out xd) && double.TryParse(y, out yd) && double.TryParse(z, out zd))
                {
                    dat.Add(new Point3d2(xd, yd, zd));
                } else if (isAddError) {
                    dat.Add(null);
                }
            }
            return dat;
        }

        void ApplyZB() {


            var zbs = TextToV3D(txtInn.Text);
            this.Text = "已输入" + zbs.Count + "个坐标";

            // An empty list and a single point for a polyline type both stop the write and leave
            // the entity unchanged.
            if (zbs.Count == 0) {
                lbxv.Text = "坐标不能为空";
                Steep.SteepShowhd(txtInn, lbxv.Text);

                return;
            } else if (zbs.Count == 1 &&
                (tuDat.type.typeCAD == CadObjType.Polyline ||
                 tuDat.type.typeCAD == CadObjType.Polyline2d)) {

                lbxv.Text = "坐标个数不合法";

                 Steep.SteepShowhd(txtInn, lbxv.Text);
                return;
            }

            lbxv.Text = "";

            CadUtil.RunInTrans((t) => {
                // The entity is opened again for write inside this transaction, and its point list
                // is replaced as a whole.
                tuDat = new ObjDat(CadUtil.GetEn_(tu, OpenMode.ForWrite), false, false);
                tuDat.ReadVer_(false);
                tuDat.Version.ps = zbs;
                tuDat.Version.SaveVer_();
            });
        }

        void SetRefresh() {
            mbDrag = true;
            mbFirst = true;
        }

        private void refbtn_Click(object sender, EventArgs e) {
            txtInn.Text = bz1;
            SetRefresh();
        }

        private void btn1_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void Form1_Load(object sender, EventArgs e) {
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e) {
            CadUtil.RunInTrans(QueDingQa);
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e) {
            SetRefresh();
        }

        /// <summary>
        /// Counts the '\n' characters before SelectionStart to find the caret's line. For
        /// "1,2\r\n3,4" with the caret at 6, the '\n' at 4 is counted, so line is 1 and the marker
        /// goes to (3,4,0).
        /// </summary>
        private void refbtn_ClickO(object t) {

            string str = txtInn.Text;
            int line = 0;

            for (int j = 0; j < str.Length; j++) {
                if (txtInn.SelectionStart == j) {
                    break;
                }
                if (str[j] == '\n') {
                    line++;
                }
            }

            if (enPoint != null) {
                enPoint.Del();
                enPoint = null;
            }

            var zbs = TextToV3D(str,true);

            // A caret beyond the last parsed line draws no marker.
            if (line < zbs.Count) {
                var xy = zbs[line];
                if (xy == null) {
                     Steep.SteepShow("坐标个数不合法");
                    return;
                }
                enPoint = ObjDat.CreateCircle_(xy, 0.25, "_CON", CADColorIndex.紫);
            }

        }
        /// <summary>
        /// Called when the form closes; it restores the saved colour and removes the marker.
        /// </summary>
        private void QueDingQa(object t) {
            tuDat = new ObjDat(CadUtil.GetEn_(tu, OpenMode.ForWrite), false, true);
            tuDat.en.ColorIndex = tuCol;

            if (enPoint != null) {
                enPoint.Del();
            }
        }

        /// <summary>
        /// Carries the form and entity into the transaction callback and gathers the vertex text in
        /// str.
        /// </summary>
        private sealed class PolylineEditContext {
            public ZBForm owner;
            public ObjectId entityId;
            public string str;

            internal void WriteVertices(object t) {

                owner.tuDat = new ObjDat(CadUtil.GetEn_(entityId, OpenMode.ForWrite), true, true);
                owner.tuCol = owner.tuDat.en.ColorIndex;
                owner.tuDat.en.ColorIndex = CADColorIndex.黄;

                var ps = owner.tuDat.Version.ps;

                bool isAllZ0 = true;
                // If every z is zero (an empty list counts as all zero), only x and y are written.
                isAllZ0 = ps.Where((z) => z.z == 0).Count() == ps.Count;

                // Each value has three decimals and lines are joined by CRLF with none after the
                // last: (1,2,0),(3,4,0) gives "1.000,2.000\r\n3.000,4.000".
                for (int i = 0; i < ps.Count; i++) {

                    Point3d2 zb = ps[i];

                    if (isAllZ0) {
                        str += string.Format("{0:f3},{1:f3}", zb.x, zb.y);
                    } else {
                        str += string.Format("{0:f3},{1:f3},{2:f3}", zb.x, zb.y, zb.z);
                    }

                    if (i == ps.Count - 1) {
                        continue;
                    }
                    str += "\r\n";
                }
            }
        }
    }
}
