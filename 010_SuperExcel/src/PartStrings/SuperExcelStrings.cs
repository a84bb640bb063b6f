namespace PartStrings
{
    /// <summary>Texts of the SuperExcel part by number, kept as "QCA.N" in the product's string file.</summary>
    public static class SuperExcelStrings
    {
        public static string Get(int id) { return Resources2.StringTable.Text("QCA." + id); }
    }
}
