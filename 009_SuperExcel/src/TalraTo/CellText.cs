/*
 * The constructor calls Run at once, so every new CellText performs that step on creation.
 */
using Aspose.Cells;
using Aspose.Cells.Rendering;
using SourceGrid;

namespace TalraTo
{
    /// <summary>
    /// 单元格文本属性定义
    /// </summary>
    public partial class CellText
    {
        public CellText()
        {
            this.Run();
        }
    }
}
