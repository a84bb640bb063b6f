namespace RAMfKqDTP7TdZAPd1m
{
    /// <summary>Texts of the LanveRix part by number, kept as "I3E.N" in the product's string file.</summary>
    public static class I3E4VDHG77PWYgHQlg
    {
        public static string k1DogwGwis(int id) { return Resources2.StringTable.Text("I3E." + id); }
    }
}
