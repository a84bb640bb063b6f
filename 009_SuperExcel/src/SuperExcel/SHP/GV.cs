/*
 * Holds one shared reference to a vector-file wrapper in a public field that starts as null.
 */
namespace SuperExcel.SHP
{
    public class GV
    {
        public GisVerOp gv = null;
    }
}
