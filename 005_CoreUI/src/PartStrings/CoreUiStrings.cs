namespace PartStrings
{
    /// <summary>Texts of the CoreUI part by number, kept as "X16.N" in the product's string file.</summary>
    public static class CoreUiStrings
    {
        public static string Get(int id) { return Resources2.StringTable.Text("X16." + id); }
    }
}
