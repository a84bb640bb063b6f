namespace LanriNex
{
    /// <summary>The start's texts by number, kept as "dll.sNNNN" in the product's string file (Resources2/Strings.txt).</summary>
    public static class dll
    {
        /// <summary>
        /// Each getter looks the text up again on every read. The key is "dll." plus the property
        /// name, so renaming a property without also renaming its key in Strings.txt breaks the
        /// lookup.
        /// </summary>
        public static string s9912 { get { return Resources2.StringTable.Text("dll.s9912"); } }
        public static string s30008 { get { return Resources2.StringTable.Text("dll.s30008"); } }
        public static string s30030 { get { return Resources2.StringTable.Text("dll.s30030"); } }
        public static string s30076 { get { return Resources2.StringTable.Text("dll.s30076"); } }
        public static string s30142 { get { return Resources2.StringTable.Text("dll.s30142"); } }
        public static string s30152 { get { return Resources2.StringTable.Text("dll.s30152"); } }
        public static string s30268 { get { return Resources2.StringTable.Text("dll.s30268"); } }
        public static string s30286 { get { return Resources2.StringTable.Text("dll.s30286"); } }
        public static string s30670 { get { return Resources2.StringTable.Text("dll.s30670"); } }
        public static string s30710 { get { return Resources2.StringTable.Text("dll.s30710"); } }
        public static string s30722 { get { return Resources2.StringTable.Text("dll.s30722"); } }
        public static string s30774 { get { return Resources2.StringTable.Text("dll.s30774"); } }
        public static string s30788 { get { return Resources2.StringTable.Text("dll.s30788"); } }
        public static string s30800 { get { return Resources2.StringTable.Text("dll.s30800"); } }
        public static string s30866 { get { return Resources2.StringTable.Text("dll.s30866"); } }
        public static string s30948 { get { return Resources2.StringTable.Text("dll.s30948"); } }
        public static string s30968 { get { return Resources2.StringTable.Text("dll.s30968"); } }
        /// <summary>
        /// These follow the same pattern: the key must match the property name exactly.
        /// </summary>
        public static string s57462 { get { return Resources2.StringTable.Text("dll.s57462"); } }
        public static string s65532 { get { return Resources2.StringTable.Text("dll.s65532"); } }
        public static string s65542 { get { return Resources2.StringTable.Text("dll.s65542"); } }
        public static string s65578 { get { return Resources2.StringTable.Text("dll.s65578"); } }
    }
}
