/*
 * Loads a layer's objects, shows the layer in the embedded list, and offers CAD object types that
 * suit the layer's geometry type, plus a field picker for text. The caller reads the public result
 * fields after the form closes and should check IsAccepted first. Cancel closes without setting
 * it. If the layer type is not recognized, FillComboItems sets closeOnLoad, and the Load handler
 * closes the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;
using ValneBex.GisVer;
using System.Collections.Generic;
using System.Linq;
using CoreSYS;
using LanveRix.Engine.CadDatOp;
namespace GalvaLia
{
    internal partial class ObjectSelectForm : System.Windows.Forms.Form
    {
        Lay lay;
        public List<string> SelectedFieldNames;
        private int objCount;
        public bool IsAccepted = false;
        public CadObjType SelectedObjType;
        public string SelectedFieldName;
        public VerObj[] Objects;
        bool closeOnLoad = false;
		public ObjectSelectForm()
		{
			InitializeComponent();
		}
        public ObjectSelectForm(Lay a)
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            if (a == null)
                return;
            lay = a;
            // GetObjs returns the objects and passes the count through the out parameter. Its
            // progress messages are forwarded to OutMsg.
            Objects = a.verOp.GetObjs(out objCount, d=>LanveRix.CadUtil.Exp.sel.OutMsg(d));
            layMsg.OpenLay(new Lay[] { a });
            FillComboItems();

        }
        /// <summary>
        /// Point-type layers get four point and text choices. Line and polygon layers get two
        /// polyline choices. Any other type shows an error and leaves both combos empty.
        /// </summary>
        private void FillComboItems()
        {
            bool valid = false;
            if (this.lay.Type == ValneBex.GisVer.GisType.点 || (int)lay.Type == -2147483647)
            {
                typeComboBox.Items.Add(ObjType.TypeForCn(CadObjType.DBPoint));
                typeComboBox.Items.Add(ObjType.TypeForCn(CadObjType.Circle));
                typeComboBox.Items.Add(ObjType.TypeForCn(CadObjType.DBText));
                typeComboBox.Items.Add(ObjType.TypeForCn(CadObjType.MText));
                valid = true;
            }
            else if (this.lay.Type == ValneBex.GisVer.GisType.线 || (int)lay.Type == -2147483646 ||
                this.lay.Type == ValneBex.GisVer.GisType.面 || (int)lay.Type == -2147483645)
            {
                typeComboBox.Items.Add(ObjType.TypeForCn(CadObjType.Polyline));
                typeComboBox.Items.Add(ObjType.TypeForCn(CadObjType.Polyline3d));
                valid = true;
            }
            if (!valid)
            {
                System.Windows.Forms.MessageBox.Show("出现错误，联系开发人员，图层类型发生未知错误"+lay.Type);
                // The form cannot be closed from inside its constructor, so closing waits for the
                // Load handler, which checks this flag.
                closeOnLoad = true;
                return;
            }
            // Setting the selection raises SelectedIndexChanged, which sets field visibility for
            // the first entry; for example, DBPoint hides the field controls.
            typeComboBox.SelectedItem = typeComboBox.Items[0];
            foreach(var z in lay.zdOp.ZDpros)
            {
                fieldComboBox.Items.Add(z.name);
            }
            // If the layer has no fields, no field is preselected.
            if (fieldComboBox.Items.Count > 0)
                fieldComboBox.SelectedItem = fieldComboBox.Items[0];
        }
        
        /// <summary>
        /// The field label and combo are shown only while single-line text is selected.
        /// </summary>
        void ComboBox1SelectedIndexChanged(object sender, EventArgs e)
        {
            if (typeComboBox.SelectedItem.ToString() == ObjType.TypeForCn(CadObjType.DBText))
            {
                fieldLabel.Visible = true;
                fieldComboBox.Visible = true;
            }
            else
            {
                fieldLabel.Visible = false;
                fieldComboBox.Visible = false;
            }
        }
        void Button2Click(object sender, EventArgs e)
        {
            Close();
        }

        void ObjectSelectFormLoad(object sender, EventArgs e)
        {
            if(closeOnLoad)
                Close();
        }
        /// <summary>
        /// 确认
        /// </summary>
        void Button1Click(object sender, EventArgs e)
        {
            // A layer count of zero shows a hint beside the OK button and keeps the form open.
            if (lay.Cout == 0)
            {
                Steep.SteepShowhd(okButton, "请先加载此图层数据");
                return;
            }
            SelectedFieldNames = layMsg.GetSelZD();
            SelectedObjType = ObjType.CnForType(typeComboBox.SelectedItem.ToString());
            // The field is read for every type but only used by the text check below; with no
            // fields it is empty.
            SelectedFieldName = fieldComboBox.Text;
            if (SelectedObjType == CadObjType.DBText || SelectedObjType == CadObjType.MText)
            {
                // This counts objects whose chosen field is blank after trimming. For example, 3
                // blank values out of 10 triggers a prompt that reports 3, and declining it keeps
                // the form open.
                int emptyCount = this.Objects.Where(d => d.zd.GetZD(SelectedFieldName).value.Trim() == "").Count();
                if (emptyCount != 0 &&
                    !OSEnvironment.ShowBox(string.Format("当前图层中有{0}为空的要素共{1}个，是否忽略继续查询", SelectedFieldName, emptyCount), "提示"))
                {
                    return;
                }
            }
            Close();
            // IsAccepted is set only on this path.
            IsAccepted = true;
        }

        void P1MsgListMouseEnter(object sender, EventArgs e)
        {
        }
    }
}
