namespace oDx2bd2CMfcTUuFr3U
{
    /// <summary>Texts of the CoreUI part by number, kept as "X16.N" in the product's string file.</summary>
    public static class X16MiWSlK89m7RZPwJ
    {
        public static string txFHrjdfBC(int id) { return Resources2.StringTable.Text("X16." + id); }
    }
}
