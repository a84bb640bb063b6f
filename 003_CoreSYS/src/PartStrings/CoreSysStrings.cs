namespace fSxStKlmqHyEdGRUYu
{
    /// <summary>Texts of the CoreSYS part by number, kept as "m4b.N" in the product's string file.</summary>
    public static class m4bpguG5abU260W8Ln
    {
        public static string iAGT7PZUW(int id) { return Resources2.StringTable.Text("m4b." + id); }
    }
}
