/*
 * Holds a cell's border, width, height and alignments as public fields.
 */
namespace SuperExcel.ExcelCore
{
  public class CellFormatRead
  {
    public BorderAround BorderAround;
    public double width, height;
    public XHAlign HorizontalAlignment;
    public XVAlign VerticalAlignment;
  }
}
