/*
 * Wraps an AutoCAD block table record so its properties can be read and written through one object
 * that also carries the record's name from TabObj. The constructor hands the record to the TabObj
 * base, which copies its Name once, and keeps the same record in the public block field. Every
 * property then reads from or writes straight to that record, so changes land on the drawing's own
 * record. ToString returns the copied name.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;


namespace LanriNex.Engine.Exp
{
    /// <summary>
    /// Name comes from the base constructor and is not refreshed, so renaming the record later
    /// leaves ToString showing the old name.
    /// </summary>
    public class BlockTab : TabObj
    { 
        /// <summary>
        /// Every property reads and writes through this reference, and it must be non-null because
        /// the base constructor already reads its Name.
        /// </summary>
        public BlockTableRecord block;

        public BlockTab(BlockTableRecord block) : base(block)
        {
            this.block = block;
        }
        #region 属性

        /// <summary>
        /// 返回 块定义 的对象起始节点的 ObjectId。 
        /// 块定义 表示块的描述性信息，与特定的块引用不相关。
        /// </summary>
        public ObjectId BlockBeginId
        {
            get
            { return block.BlockBeginId; }
        }
        /// <summary>
        /// 返回 块定义 的对象终止节点的 ObjectId。
        /// 块定义 表示块的描述性信息，与特定的块引用不相关。 
        /// </summary>
        public ObjectId BlockEndId
        {
            get { return block.BlockEndId; } 
        }
        /// <summary>
        /// 获取或设置块表记录的均匀缩放。 
        /// </summary>
        public BlockScaling BlockScaling
        {
            get { return block.BlockScaling; }
            // Setters assign directly on the wrapped record, so under the AutoCAD API the record
            // must be open for write whenever any setter here runs.
            set { block.BlockScaling = value; }
        }
        /// <summary> 
        /// 获取或设置有关块表记录的附加文本。 
        /// </summary>
        public string Comments
        {
            get { return block.Comments; }
            set { block.Comments = value; }
        }
        /// <summary>
        /// 返回 块定义 的绘图次序表的 ObjectId。 
        /// 块定义 表示块的描述性信息，与特定的块引用不相关。 
        /// </summary>
        public ObjectId DrawOrderTableId
        {
            get { return block.DrawOrderTableId; }
        }
        /// <summary> 
        /// 获取或设置块表记录是否可以在块引用中分解为原始对象。
        /// </summary>
        public bool Explodable
        {
            get { return block.Explodable; }
            set { block.Explodable = value; }
        }

        /// <summary> 
        /// 返回块表记录是否包括任何属性定义。
        /// </summary>
        public bool HasAttributeDefinitions
        {
            get { return block.HasAttributeDefinitions; }
        }
        /// <summary>
        /// 返回块表记录是否包括最初随图形提供的预览图标。
        /// </summary>
        public bool HasPreviewIcon
        {
            get { return block.HasPreviewIcon; }
        }
        /// <summary>
        /// 返回块表记录是否为匿名记录。
        /// 匿名块通常是由与块关联的对象（如，扩展数据应用程序）临时创建的。
        /// </summary>
        public bool IsAnonymous
        {
            get { return block.IsAnonymous; }
        }
        /// <summary>
        /// 返回块表记录是否为动态块定义。
        /// </summary>
        public bool IsDynamicBlock
        {
            get { return block.IsDynamicBlock; }
        }
        /// <summary>
        /// 返回块表记录是否包含来自某个外部参照的对象。 
        /// </summary>
        public bool IsFromExternalReference
        {
            get { return block.IsFromExternalReference; }
        }
        /// <summary>
        /// 返回块表记录是否为覆盖的外部参照。 
        /// </summary>
        public bool IsFromOverlayReference
        {
            get { return block.IsFromOverlayReference; }
        }
        /// <summary>
        /// 返回该块表记录是否表示一个布局。 
        /// </summary>
        public bool IsLayout
        {
            get { return block.IsLayout; }
        }
        /// <summary>
        /// 获取或设置外部参考（XRef）是显式加载还是显式卸载。
        /// </summary>
        public bool IsUnloaded
        {
            get { return block.IsUnloaded; }
            // The setter only stores the flag on the record; nothing in this wrapper loads or
            // unloads the referenced drawing itself.
            set { block.IsUnloaded = value; }
        }
        /// <summary>
        /// 获取或设置与块关联的布局的 ObjectId。
        /// </summary>
        public ObjectId LayoutId
        {
            get { return block.LayoutId; }
            set { block.LayoutId = value; }
        }
        /// <summary>
        /// 获取或设置块的基点。将使用此坐标系统中的基点作为块引用的参照点。
        /// </summary>
        public Point3d Origin
        {
            get { return block.Origin; }
            // The base point is in the block's own coordinates, and each block reference places
            // this point at its insertion point.
            set { block.Origin = value; }
        }
        /// <summary>
        /// 获取或设置为外部参考文件保存的路径。[Read/Write]
        /// </summary>
        public string PathName
        {
            get { return block.PathName; }
            set { block.PathName = value; }
        }
        /// <summary>
        /// 获取或设置块表记录的预览图标。预览图标的大小为 128 X 128，采用 24 位真彩颜色。
        /// </summary>
        public System.Drawing.Bitmap PreviewIcon
        {
            get { return block.PreviewIcon; }
            set { block.PreviewIcon = value; }
        }
        /// <summary>
        /// 获取或设置块表记录中的图形单位。
        /// </summary>
        public UnitsValue Units
        {
            get { return block.Units; }
            set { block.Units = value; }
        }
        /// <summary> 
        /// 返回块表记录是否为外部参照文件。 
        /// </summary>
        public XrefStatus XrefStatus
        {
            // There is no setter, so the status can only be read through this wrapper.
            get { return block.XrefStatus; }
        }
        #endregion
        
        /// <summary>
        /// Returns the name captured at construction rather than reading block.Name again.
        /// </summary>
        public override string ToString()
        { 
            return Name; 
        }

    }
}
