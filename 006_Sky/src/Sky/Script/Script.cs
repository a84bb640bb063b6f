/*
 * Declares fields for a spreadsheet operator, cell and sheet accessors, data and system objects.
 */
using CoreSYS;
using Sky.Script;
namespace Sky.Script
{
    public class Script
    {
        NxOp xls;
        数据 dat;
        public CellEn cell;
        public SheetEn sheet;
        public 数据 datLab;
        public 系统 win;

    }
}
