namespace HikxePX4gmudDk8vrG
{
    // The small helpers that ColorRamps calls under the obfuscator's names: array cell access,
    // and the object base constructor.
    internal partial class ColorRamps
    {
        static void HitCqhIWiZQtYOteSuQ(float[,] matrix, int col, int row, float value) { matrix[col, row] = value; }
        static float rOdKq9IbhBq2SRkD2dq(float[,] matrix, int col, int row) { return matrix[col, row]; }
        static int cBXO7YIxrajINrgrE59(int[,] filter, int col, int row) { return filter[col, row]; }
        static void PnZaaFIv2bp60W1sMwS(object o) { }
    }
}

// The obfuscator's module and type start-up calls: nothing to start here.
namespace N1PiOmf9hd9rmYuMtF
{
    internal static class uqLYVcJ75YlX7FmYHp { internal static void GcRwih1zREgmW() { } }
}
namespace rca94IYvcdESRVx5Ep
{
    internal static class YhE2ESRf6Z83rQOlU9 { internal static void kLjw4iIsCLsZtxc4lksN0j() { } }
}
