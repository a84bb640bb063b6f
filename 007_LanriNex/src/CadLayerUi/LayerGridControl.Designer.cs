using System;
namespace CadLayerUi
{
    partial class LayerGridControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new CoreUI.Properties.BlankResourceManager(typeof(LayerGridControl).FullName, typeof(LayerGridControl).Assembly);
            this.grid = new global::SourceGrid.Grid();
            this.bottomToolStrip = new global::System.Windows.Forms.ToolStrip();
            this.unlockEditButton = new global::System.Windows.Forms.ToolStripButton();
            this.printExcelButton = new global::System.Windows.Forms.ToolStripButton();
            this.bottomTextBox = new global::System.Windows.Forms.ToolStripTextBox();
            this.colorRowsButton = new global::System.Windows.Forms.ToolStripButton();
            this.restoreRowColorButton = new global::System.Windows.Forms.ToolStripButton();
            this.bottomSeparator = new global::System.Windows.Forms.ToolStripSeparator();
            this.addRowButton = new global::System.Windows.Forms.ToolStripButton();
            this.saveToDbButton = new global::System.Windows.Forms.ToolStripButton();
            this.mainToolStrip = new global::System.Windows.Forms.ToolStrip();
            this.undoButton = new global::System.Windows.Forms.ToolStripButton();
            this.redoButton = new global::System.Windows.Forms.ToolStripButton();
            this.undoSeparator = new global::System.Windows.Forms.ToolStripSeparator();
            this.updateButton = new global::System.Windows.Forms.ToolStripButton();
            this.updateSeparator = new global::System.Windows.Forms.ToolStripSeparator();
            this.searchTextBox = new global::System.Windows.Forms.ToolStripTextBox();
            this.filterSplitButton = new global::System.Windows.Forms.ToolStripSplitButton();
            this.filterMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.filterSeparator = new global::System.Windows.Forms.ToolStripSeparator();
            this.clearFilterMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.filterButtonSeparator = new global::System.Windows.Forms.ToolStripSeparator();
            this.clearFilterButton = new global::System.Windows.Forms.ToolStripButton();
            this.clearFilterSeparator = new global::System.Windows.Forms.ToolStripSeparator();
            this.loadAllButton = new global::System.Windows.Forms.ToolStripButton();
            this.loadAllSeparator = new global::System.Windows.Forms.ToolStripSeparator();
            this.moreSplitButton = new global::System.Windows.Forms.ToolStripSplitButton();
            this.filterByLastColumnMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.batchReplaceSplitButton = new global::System.Windows.Forms.ToolStripSplitButton();
            this.importExcelMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.endSeparator = new global::System.Windows.Forms.ToolStripSeparator();
            this.splitContainer = new global::System.Windows.Forms.SplitContainer();
            this.spareButton = new global::System.Windows.Forms.ToolStripButton();
            this.gridContextMenu = new global::System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewCellMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.copyMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.pasteMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.editSeparator = new global::System.Windows.Forms.ToolStripSeparator();
            this.printMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.exportMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.menuSeparator = new global::System.Windows.Forms.ToolStripSeparator();
            this.addMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.deleteMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.grid.SuspendLayout();
            this.bottomToolStrip.SuspendLayout();
            this.mainToolStrip.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.gridContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Controls.Add(this.bottomToolStrip);
            this.grid.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.grid.EnableSort = true;
            this.grid.Location = new global::System.Drawing.Point(0, 0);
            this.grid.Name = "ASGXtnmiWS";
            this.grid.OptimizeMode = global::SourceGrid.CellOptimizeMode.ForRows;
            this.grid.SelectionMode = global::SourceGrid.GridSelectionMode.Row;
            this.grid.Size = new global::System.Drawing.Size(774, 307);
            this.grid.TabIndex = 0;
            this.grid.TabStop = true;
            this.grid.ToolTipText = "";
            this.grid.Paint += new global::System.Windows.Forms.PaintEventHandler(this.grid_Paint);
            // 
            // bottomToolStrip
            // 
            this.bottomToolStrip.Dock = global::System.Windows.Forms.DockStyle.Bottom;
            this.bottomToolStrip.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.unlockEditButton,
            this.printExcelButton,
            this.bottomTextBox,
            this.colorRowsButton,
            this.restoreRowColorButton,
            this.bottomSeparator,
            this.addRowButton,
            this.saveToDbButton});
            this.bottomToolStrip.Location = new global::System.Drawing.Point(0, 278);
            this.bottomToolStrip.Name = "RMDQoHgB8o";
            this.bottomToolStrip.Size = new global::System.Drawing.Size(774, 29);
            this.bottomToolStrip.TabIndex = 4;
            this.bottomToolStrip.Text = "RMDQoHgB8o";
            // 
            // unlockEditButton
            // 
            this.unlockEditButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.unlockEditButton.Image = ((global::System.Drawing.Image)(resources.GetObject("oHtQ58oAV5.Image")));
            this.unlockEditButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.unlockEditButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.unlockEditButton.Name = "oHtQ58oAV5";
            this.unlockEditButton.Size = new global::System.Drawing.Size(26, 26);
            this.unlockEditButton.Text = "解锁编辑";
            // 
            // printExcelButton
            // 
            this.printExcelButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printExcelButton.Image = ((global::System.Drawing.Image)(resources.GetObject("AMsQPRk9kd.Image")));
            this.printExcelButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.printExcelButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.printExcelButton.Name = "AMsQPRk9kd";
            this.printExcelButton.Size = new global::System.Drawing.Size(26, 26);
            this.printExcelButton.Text = "打印 Excel";
            // 
            // bottomTextBox
            // 
            this.bottomTextBox.Name = "uUeQVYbI8D";
            this.bottomTextBox.Size = new global::System.Drawing.Size(64, 29);
            // 
            // colorRowsButton
            // 
            this.colorRowsButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.colorRowsButton.Image = ((global::System.Drawing.Image)(resources.GetObject("rW3QLmMEj2.Image")));
            this.colorRowsButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.colorRowsButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.colorRowsButton.Name = "rW3QLmMEj2";
            this.colorRowsButton.Size = new global::System.Drawing.Size(26, 26);
            this.colorRowsButton.Text = "选中行着以色";
            // 
            // restoreRowColorButton
            // 
            this.restoreRowColorButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.restoreRowColorButton.Image = ((global::System.Drawing.Image)(resources.GetObject("VYZQdpcBSi.Image")));
            this.restoreRowColorButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.restoreRowColorButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.restoreRowColorButton.Name = "VYZQdpcBSi";
            this.restoreRowColorButton.Size = new global::System.Drawing.Size(26, 26);
            this.restoreRowColorButton.Text = "还原行着色";
            // 
            // bottomSeparator
            // 
            this.bottomSeparator.Name = "ODsQyE1gTI";
            this.bottomSeparator.Size = new global::System.Drawing.Size(6, 29);
            // 
            // addRowButton
            // 
            this.addRowButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addRowButton.Image = ((global::System.Drawing.Image)(resources.GetObject("ttVQTqsBMX.Image")));
            this.addRowButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.addRowButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.addRowButton.Name = "ttVQTqsBMX";
            this.addRowButton.Size = new global::System.Drawing.Size(26, 26);
            this.addRowButton.Text = "添加行";
            // 
            // saveToDbButton
            // 
            this.saveToDbButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToDbButton.Image = ((global::System.Drawing.Image)(resources.GetObject("CcyQJVho9V.Image")));
            this.saveToDbButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveToDbButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.saveToDbButton.Name = "CcyQJVho9V";
            this.saveToDbButton.Size = new global::System.Drawing.Size(26, 26);
            this.saveToDbButton.Text = "保存到数据库";
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.undoButton,
            this.redoButton,
            this.undoSeparator,
            this.updateButton,
            this.updateSeparator,
            this.searchTextBox,
            this.filterSplitButton,
            this.filterButtonSeparator,
            this.clearFilterButton,
            this.clearFilterSeparator,
            this.loadAllButton,
            this.loadAllSeparator,
            this.moreSplitButton,
            this.batchReplaceSplitButton,
            this.endSeparator});
            this.mainToolStrip.Location = new global::System.Drawing.Point(0, 0);
            this.mainToolStrip.Name = "DwXXxgb3TT";
            this.mainToolStrip.Size = new global::System.Drawing.Size(774, 29);
            this.mainToolStrip.TabIndex = 1;
            this.mainToolStrip.Text = "toolStrip1";
            // 
            // undoButton
            // 
            this.undoButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.undoButton.Image = ((global::System.Drawing.Image)(resources.GetObject("lmhQlCmCPe.Image")));
            this.undoButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.undoButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.undoButton.Name = "lmhQlCmCPe";
            this.undoButton.Size = new global::System.Drawing.Size(26, 26);
            this.undoButton.Text = "撤销";
            this.undoButton.TextImageRelation = global::System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // redoButton
            // 
            this.redoButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.redoButton.Image = ((global::System.Drawing.Image)(resources.GetObject("u7dQIT1XUK.Image")));
            this.redoButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.redoButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.redoButton.Name = "u7dQIT1XUK";
            this.redoButton.Size = new global::System.Drawing.Size(26, 26);
            this.redoButton.Text = "重做";
            this.redoButton.TextImageRelation = global::System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // undoSeparator
            // 
            this.undoSeparator.Name = "KjfQpYNbPN";
            this.undoSeparator.Size = new global::System.Drawing.Size(6, 29);
            // 
            // updateButton
            // 
            this.updateButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.updateButton.Image = ((global::System.Drawing.Image)(resources.GetObject("naEQ3LJSCp.Image")));
            this.updateButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.updateButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.updateButton.Name = "naEQ3LJSCp";
            this.updateButton.Size = new global::System.Drawing.Size(26, 26);
            this.updateButton.Text = "更新";
            this.updateButton.TextImageRelation = global::System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // updateSeparator
            // 
            this.updateSeparator.Name = "NueQkRj84D";
            this.updateSeparator.Size = new global::System.Drawing.Size(6, 29);
            // 
            // searchTextBox
            // 
            this.searchTextBox.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.searchTextBox.Name = "IP2X2mpVQq";
            this.searchTextBox.Size = new global::System.Drawing.Size(100, 29);
            // 
            // filterSplitButton
            // 
            this.filterSplitButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.filterSplitButton.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.filterMenuItem,
            this.filterSeparator,
            this.clearFilterMenuItem});
            this.filterSplitButton.Image = ((global::System.Drawing.Image)(resources.GetObject("RXvQXaSpfN.Image")));
            this.filterSplitButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.filterSplitButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.filterSplitButton.Name = "RXvQXaSpfN";
            this.filterSplitButton.Size = new global::System.Drawing.Size(38, 26);
            this.filterSplitButton.Text = "筛选";
            this.filterSplitButton.ToolTipText = "筛选";
            // 
            // filterMenuItem
            // 
            this.filterMenuItem.Name = "xRxQQyxbEc";
            this.filterMenuItem.Size = new global::System.Drawing.Size(160, 22);
            this.filterMenuItem.Text = "筛选";
            // 
            // filterSeparator
            // 
            this.filterSeparator.Name = "zkBQ7ExP04";
            this.filterSeparator.Size = new global::System.Drawing.Size(157, 6);
            // 
            // clearFilterMenuItem
            // 
            this.clearFilterMenuItem.Name = "WdPQYv2h7W";
            this.clearFilterMenuItem.Size = new global::System.Drawing.Size(160, 22);
            this.clearFilterMenuItem.Text = "清除筛选";
            // 
            // filterButtonSeparator
            // 
            this.filterButtonSeparator.Name = "NsvQCR23BC";
            this.filterButtonSeparator.Size = new global::System.Drawing.Size(6, 29);
            // 
            // clearFilterButton
            // 
            this.clearFilterButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.clearFilterButton.Image = ((global::System.Drawing.Image)(resources.GetObject("NF8QjbEWee.Image")));
            this.clearFilterButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.clearFilterButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.clearFilterButton.Name = "NF8QjbEWee";
            this.clearFilterButton.Size = new global::System.Drawing.Size(26, 26);
            this.clearFilterButton.Text = "清除筛选";
            this.clearFilterButton.TextImageRelation = global::System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // clearFilterSeparator
            // 
            this.clearFilterSeparator.Name = "UIpQq3kUA2";
            this.clearFilterSeparator.Size = new global::System.Drawing.Size(6, 29);
            // 
            // loadAllButton
            // 
            this.loadAllButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.loadAllButton.Image = ((global::System.Drawing.Image)(resources.GetObject("q1gQWqms2s.Image")));
            this.loadAllButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.loadAllButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.loadAllButton.Name = "q1gQWqms2s";
            this.loadAllButton.Size = new global::System.Drawing.Size(26, 26);
            this.loadAllButton.Text = "加载全部数据";
            this.loadAllButton.TextImageRelation = global::System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // loadAllSeparator
            // 
            this.loadAllSeparator.Name = "vmeQfAKxrc";
            this.loadAllSeparator.Size = new global::System.Drawing.Size(6, 29);
            // 
            // moreSplitButton
            // 
            this.moreSplitButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.moreSplitButton.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.filterByLastColumnMenuItem});
            this.moreSplitButton.Image = ((global::System.Drawing.Image)(resources.GetObject("sr9QFDq4fL.Image")));
            this.moreSplitButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.moreSplitButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.moreSplitButton.Name = "sr9QFDq4fL";
            this.moreSplitButton.Size = new global::System.Drawing.Size(38, 26);
            this.moreSplitButton.Text = "更多操作";
            // 
            // filterByLastColumnMenuItem
            // 
            this.filterByLastColumnMenuItem.Name = "T0gQOLXNNw";
            this.filterByLastColumnMenuItem.Size = new global::System.Drawing.Size(189, 22);
            this.filterByLastColumnMenuItem.Text = "按照上次选择列过滤";
            // 
            // batchReplaceSplitButton
            // 
            this.batchReplaceSplitButton.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.batchReplaceSplitButton.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.importExcelMenuItem});
            this.batchReplaceSplitButton.Image = ((global::System.Drawing.Image)(resources.GetObject("gs4QBU8fTn.Image")));
            this.batchReplaceSplitButton.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
            this.batchReplaceSplitButton.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.batchReplaceSplitButton.Name = "gs4QBU8fTn";
            this.batchReplaceSplitButton.Size = new global::System.Drawing.Size(38, 26);
            this.batchReplaceSplitButton.Text = "批量替换";
            // 
            // importExcelMenuItem
            // 
            this.importExcelMenuItem.Name = "zbaQZh44eE";
            this.importExcelMenuItem.Size = new global::System.Drawing.Size(177, 22);
            this.importExcelMenuItem.Text = "导入Excel数据";
            // 
            // endSeparator
            // 
            this.endSeparator.Name = "CWvQhBNiqc";
            this.endSeparator.Size = new global::System.Drawing.Size(6, 29);
            // 
            // splitContainer
            // 
            this.splitContainer.Location = new global::System.Drawing.Point(0, 28);
            this.splitContainer.Name = "JbGXzW7AWC";
            this.splitContainer.Panel1Collapsed = true;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.grid);
            this.splitContainer.Size = new global::System.Drawing.Size(774, 307);
            this.splitContainer.SplitterDistance = 184;
            this.splitContainer.TabIndex = 2;
            // 
            // spareButton
            // 
            this.spareButton.Name = "hSeQnhRhtl";
            this.spareButton.Size = new global::System.Drawing.Size(23, 23);
            // 
            // gridContextMenu
            // 
            this.gridContextMenu.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.viewCellMenuItem,
            this.copyMenuItem,
            this.pasteMenuItem,
            this.editSeparator,
            this.printMenuItem,
            this.exportMenuItem,
            this.menuSeparator,
            this.addMenuItem,
            this.deleteMenuItem});
            this.gridContextMenu.Name = "mWaQDJCrYN";
            this.gridContextMenu.Size = new global::System.Drawing.Size(137, 170);
            // 
            // viewCellMenuItem
            // 
            this.viewCellMenuItem.Image = ((global::System.Drawing.Image)(resources.GetObject("Vf0QrK3hQv.Image")));
            this.viewCellMenuItem.Name = "Vf0QrK3hQv";
            this.viewCellMenuItem.Size = new global::System.Drawing.Size(136, 22);
            this.viewCellMenuItem.Text = "查看单元格";
            // 
            // copyMenuItem
            // 
            this.copyMenuItem.Image = ((global::System.Drawing.Image)(resources.GetObject("c2ZQ1eWCcX.Image")));
            this.copyMenuItem.Name = "c2ZQ1eWCcX";
            this.copyMenuItem.Size = new global::System.Drawing.Size(136, 22);
            this.copyMenuItem.Text = "复制";
            // 
            // pasteMenuItem
            // 
            this.pasteMenuItem.Name = "LN4QctRm61";
            this.pasteMenuItem.Size = new global::System.Drawing.Size(136, 22);
            this.pasteMenuItem.Text = "粘贴";
            // 
            // editSeparator
            // 
            this.editSeparator.Name = "mrZQU9bdXD";
            this.editSeparator.Size = new global::System.Drawing.Size(133, 6);
            // 
            // printMenuItem
            // 
            this.printMenuItem.Name = "irPQAH1gXR";
            this.printMenuItem.Size = new global::System.Drawing.Size(136, 22);
            this.printMenuItem.Text = "打印";
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.Image = ((global::System.Drawing.Image)(resources.GetObject("nbBQaUI9Vi.Image")));
            this.exportMenuItem.Name = "nbBQaUI9Vi";
            this.exportMenuItem.Size = new global::System.Drawing.Size(136, 22);
            this.exportMenuItem.Text = "导出";
            // 
            // menuSeparator
            // 
            this.menuSeparator.Name = "gXOQsAKkM6";
            this.menuSeparator.Size = new global::System.Drawing.Size(133, 6);
            // 
            // addMenuItem
            // 
            this.addMenuItem.Name = "omuQK0nN9N";
            this.addMenuItem.Size = new global::System.Drawing.Size(136, 22);
            this.addMenuItem.Text = "添加";
            // 
            // deleteMenuItem
            // 
            this.deleteMenuItem.Image = global::MenuIcons.ActionKind.删除;
            this.deleteMenuItem.Name = "WhjQeuMmPy";
            this.deleteMenuItem.Size = new global::System.Drawing.Size(136, 22);
            this.deleteMenuItem.Text = "删除";
            // 
            // LayerGridControl
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.mainToolStrip);
            this.Name = "UeqYjIGNGA1IBGmDrm";
            this.Size = new global::System.Drawing.Size(774, 335);
            this.SizeChanged += new global::System.EventHandler(this.LayerGridControl_SizeChanged);
            this.grid.ResumeLayout(false);
            this.grid.PerformLayout();
            this.bottomToolStrip.ResumeLayout(false);
            this.bottomToolStrip.PerformLayout();
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.gridContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private global::SourceGrid.Grid grid;
        private global::System.Windows.Forms.ToolStrip mainToolStrip;
        private global::System.Windows.Forms.SplitContainer splitContainer;
        private global::System.Windows.Forms.ToolStripTextBox searchTextBox;
        private global::System.Windows.Forms.ToolStripButton spareButton;
        private global::System.Windows.Forms.ToolStrip bottomToolStrip;
        private global::System.Windows.Forms.ToolStripButton updateButton;
        private global::System.Windows.Forms.ToolStripSeparator filterButtonSeparator;
        private global::System.Windows.Forms.ToolStripSeparator updateSeparator;
        private global::System.Windows.Forms.ToolStripSplitButton filterSplitButton;
        private global::System.Windows.Forms.ToolStripMenuItem filterMenuItem;
        private global::System.Windows.Forms.ToolStripButton undoButton;
        private global::System.Windows.Forms.ToolStripButton unlockEditButton;
        private global::System.Windows.Forms.ToolStripButton printExcelButton;
        private global::System.Windows.Forms.ToolStripTextBox bottomTextBox;
        private global::System.Windows.Forms.ToolStripButton colorRowsButton;
        private global::System.Windows.Forms.ToolStripButton restoreRowColorButton;
        private global::System.Windows.Forms.ToolStripSeparator bottomSeparator;
        private global::System.Windows.Forms.ToolStripButton addRowButton;
        private global::System.Windows.Forms.ToolStripButton saveToDbButton;
        private global::System.Windows.Forms.ToolStripButton clearFilterButton;
        private global::System.Windows.Forms.ToolStripSeparator undoSeparator;
        private global::System.Windows.Forms.ContextMenuStrip gridContextMenu;
        private global::System.Windows.Forms.ToolStripMenuItem viewCellMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem copyMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem pasteMenuItem;
        private global::System.Windows.Forms.ToolStripSeparator editSeparator;
        private global::System.Windows.Forms.ToolStripMenuItem addMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem deleteMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem printMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem exportMenuItem;
        private global::System.Windows.Forms.ToolStripSeparator menuSeparator;
        private global::System.Windows.Forms.ToolStripSeparator clearFilterSeparator;
        private global::System.Windows.Forms.ToolStripButton loadAllButton;
        private global::System.Windows.Forms.ToolStripSplitButton moreSplitButton;
        private global::System.Windows.Forms.ToolStripMenuItem filterByLastColumnMenuItem;
        private global::System.Windows.Forms.ToolStripSplitButton batchReplaceSplitButton;
        private global::System.Windows.Forms.ToolStripMenuItem importExcelMenuItem;
        private global::System.Windows.Forms.ToolStripSeparator loadAllSeparator;
        private global::System.Windows.Forms.ToolStripSeparator endSeparator;
        private global::System.Windows.Forms.ToolStripButton redoButton;
        private global::System.Windows.Forms.ToolStripSeparator filterSeparator;
        private global::System.Windows.Forms.ToolStripMenuItem clearFilterMenuItem;
    }
}
