namespace Lbd4TnK4jlgIvZxonU
{
    /// <summary>Texts of the SuperExcel part by number, kept as "QCA.N" in the product's string file.</summary>
    public static class QCA20ZMK1Wt6awLLAQ
    {
        public static string XnLCvNVQa7(int id) { return Resources2.StringTable.Text("QCA." + id); }
    }
}
