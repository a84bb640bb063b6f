/*
 * Picks a shared SourceGrid view for a cell from two per-instance settings, backType and isRed.
 * The views are static, built together on the first SetCellView call and then reused by every
 * ColorConfig, so changing one view's colors restyles every cell that uses it. Header cells get a
 * ColumnHeader view and ignore backType.
 */
using SourceGrid.Cells.Views;
using SourceGrid;
using System.Drawing;
using static SuperExcel.NOPI.TableBrow;

namespace SuperExcel.NOPI
{
    public class ColorConfig
    {
        /// <summary>
        /// Defaults to no background and normal text, which SetCellView maps to the 普通 view.
        /// </summary>
        public ColorConfig()
        {
            backType = backType.无;
            isRed = false;
        }
        public static Cell 浅红背景;
        public static Cell 浅黄背景;
        public static Cell 浅红错误;
        public static Cell 浅黄错误;
        public static Cell 红字;
        public static Cell 普通;
        public static ColumnHeader 序号普通;
        public static ColumnHeader 序号错误;
        public backType backType;
        public bool isRed;
        public void SetCellView(SourceGrid.Cells.ICell cell,bool isHead=false)
        {
            // Testing only 浅红背景 is enough because all eight views are assigned together in this
            // block.
            if(浅红背景==null)
            {
                浅红背景 = new Cell();
                浅红背景.BackColor = Color.FromArgb(255, 191, 193);
                浅黄背景 = new Cell();
                浅黄背景.BackColor = Color.FromArgb(255, 255, 140);
                浅红错误 = new Cell();
                浅红错误.BackColor = Color.FromArgb(255, 191, 193);
                浅红错误.ForeColor = Color.Red;
                浅黄错误 = new Cell();
                浅黄错误.BackColor = Color.FromArgb(255, 228, 200);
                浅黄错误.ForeColor = Color.Red;

                红字 = new Cell();
                红字.ForeColor = Color.Red;

                普通 = new Cell();

                序号普通 = new ColumnHeader();
                序号错误 = new ColumnHeader();
                序号错误.ForeColor = Color.Red;
            }

            if (isHead && !isRed)
            {
                cell.View = 序号普通;
                return;
            }
            if(isHead && isRed)
            {
                cell.View = 序号错误;
                return;
            }

            // For body cells, isRed swaps in the red-text variant of the chosen background; for
            // example, backType 浅红背景 with isRed gives back color (255,191,193) and a red fore
            // color.
            if (backType == backType.浅红背景 && !isRed)
            {
                cell.View = 浅红背景;
                return;
            }
            if (backType == backType.浅红背景 && isRed)
            {
                cell.View = 浅红错误;
                return;
            }
            if (backType == backType.浅黄背景 && !isRed)
            {
                cell.View = 浅黄背景;
                return;
            }
            if (backType == backType.浅黄背景 && isRed)
            {
                cell.View = 浅黄错误;
                return;
            }
            // If backType matches none of the checked values, cell.View keeps whatever it held
            // before.
            if (backType == backType.无 && isRed)
            {
                cell.View = 红字;
                return;
            }
            if (backType == backType.无 && !isRed)
            {
                cell.View = 普通;
                return;
            }
        }


    }
}
