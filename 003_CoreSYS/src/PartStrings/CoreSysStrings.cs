namespace PartStrings
{
    /// <summary>Texts of the CoreSYS part by number, kept as "m4b.N" in the product's string file.</summary>
    public static class CoreSysStrings
    {
        public static string Get(int id) { return Resources2.StringTable.Text("m4b." + id); }
    }
}
