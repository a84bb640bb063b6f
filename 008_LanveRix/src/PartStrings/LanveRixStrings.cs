namespace PartStrings
{
    /// <summary>Texts of the LanveRix part by number, kept as "I3E.N" in the product's string file.</summary>
    public static class LanveRixStrings
    {
        public static string Get(int id) { return Resources2.StringTable.Text("I3E." + id); }
    }
}
