namespace LanveRix.Raster
{  //瓦片名称
    public class TileNameOper
    {
        public string topLeftName;
        public string topRightName;
        public string botLeftName;
        public string botRightName;

        public int lonRow;
        public int latColumn;

        public string name;
        public TileNameOper(int lonRow,int latColumn)
        {
            // Row and column digits are joined, then padded or cut to exactly 8 characters.
            name = FixLength((AnyRadixConvert.h2x(lonRow, AnyRadixConvert.rDigits.Length) + AnyRadixConvert.h2x(latColumn, AnyRadixConvert.rDigits.Length)));
            this.lonRow = lonRow;
            this.latColumn = latColumn;
            // Drops the first character; the quarter's letter replaces it (L top left, M top right,
            // N bottom left, O bottom right), so each quarter has a name of its own.
            string namehead = name.Substring(1, 7);
            topLeftName = "L" + namehead;
            topRightName = "M" + namehead;
            botLeftName = "N" + namehead;
            botRightName = "O" + namehead;
        }
        /// <summary>
        /// Longer strings keep their last 8 characters; shorter ones get leading zeros.
        /// </summary>
        string FixLength(string a) { int istep, i; if (a.Length > 8) { a = a.Substring(a.Length - 8, 8); return a; } istep = 8 - a.Length; for (i = 0; i < istep; i++) a = "0" + a; return a; }
    }
}
