/*
 * Holds one attribute-field definition (name, type, width, precision, plus empty value strings),
 * copied from a ZDPro or given directly. GetField turns it into an OGR FieldDefn. GetNode wraps it
 * in a tree node.
 */
using System;
using System.Windows.Forms;
using OSGeo.OGR;
using ValneBex.GisVer;

namespace LanriNex.MainUI.outShp
{
    public class ShpConvert
    {
        #region 执行转换
        /// <summary>
        ///  实行转换
        /// </summary>
        public ShpConvert(ZDPro pro)
        {
            name = pro.name;
            type = pro.type;
            length = pro.fiel.GetWidth();
            precision = pro.fiel.GetPrecision();
            // Both strings start empty rather than null.
            value = "";
            defValue = "";
        }

        /// <summary>
        /// 按名称、类型、宽度和小数位新建字段
        /// </summary>
        public ShpConvert(string name, ValneBex.GisVer.ZDType type, int length, int precision)
        {
            this.name = name;
            this.type = type;
            this.length = length;
            this.precision = precision;
            value = "";
            defValue = "";
        }

        public FieldDefn GetField()
        {
            // The enum cast maps by numeric value, so each ZDType becomes the OGR FieldType with
            // the same number.
            FieldDefn ss = new FieldDefn(name, (FieldType)type);

            ss.SetWidth(length);
            // Only Double fields get a precision; every other type keeps just its width.
            if (type == ValneBex.GisVer.ZDType.Double)
            {
                ss.SetPrecision(precision);
            }
            return ss;
        }

        //转换成节点
        public TreeNode GetNode(ContextMenuStrip menu = null)
        {
            TreeNode node = new TreeNode(this.name);

            // Tag keeps this object so a selected node leads back to its field definition.
            node.Tag = this;
            node.ContextMenuStrip = menu;

            return node;
        }



        public string name;

        public ValneBex.GisVer.ZDType type;
        public int length, precision;
        public string value, defValue;
        #endregion
    }
}
