using System;
using System.Windows.Forms;
using SourceGrid;
using LanveRix.InDat;
using LanriNex.Engine;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using SkyNet;
using LanriNex.Engine.Exp;

namespace CadLayerUi
{
    /// <summary>
    /// 表格数据图层视图类
    /// </summary>

    internal partial class LayerGridControl : UserControl
    {
        /// <summary>
        /// 图层信息
        /// </summary>
        public LanriNex.Engine.Exp.Layer CurLayer;

        /// <summary>
        /// 对象类型
        /// </summary>
        public CadObjType ObjType;

        /// <summary>
        /// 图层对象
        /// </summary>
        public LayObjs LayerObjs;

        /// <summary>
        /// 表格操作
        /// </summary>
        public GridOp GridOperator;

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public LayerGridControl()
        {
            //初始化
            InitializeComponent();
        }

        /// <summary>
        /// 初始化构造函数
        /// </summary>
        /// <param name="layer">图层信息</param>
        /// <param name="objType">对象类型</param>
        /// <param name="objs">图层对象</param>
        public LayerGridControl(LanriNex.Engine.Exp.Layer layer, CadObjType objType, LayObjs objs)
        {
            //初始化
            InitializeComponent();

            // The parameterless constructor leaves these fields and GridOperator null.
            this.CurLayer = layer;

            this.ObjType = objType;

            this.LayerObjs = objs;

            CadUtil.ForTime(() => {

                // GridOperator is assigned only inside the action handed to CadUtil.ForTime, and
                // the grid is filled from the objs argument rather than from LayerObjs.
                this.GridOperator = new GridOp(this.grid);
                //显示数据
                this.GridOperator.UpGrid(objs);

            }, ("动态电缆"), ("加载动态电缆数据"));

        }

        #endregion

        /// <summary>
        /// 表格控件大小
        /// </summary>
        /// <param name="sender">来源</param>
        /// <param name="e">参数</param>
        private void LayerGridControl_SizeChanged(object sender, EventArgs e)
        {
            // The 30 pixels left at the top keep the table below the main toolbar, which is 29
            // pixels high. For example, a control 335 pixels high gives the split container a
            // height of 305.
            this.splitContainer.Size = new System.Drawing.Size(this.Width, this.Height - 30);
            // This moves the container from its designer position of 28 down to 30, so it matches
            // the height taken off above.
            this.splitContainer.Location = new System.Drawing.Point(0, 30);
        }

        /// <summary>
        /// 表格控件的绘制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grid_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
