// Stand-in for ActiproSoftware SyntaxEditor's .NET add-on (project resolver), not Actipro code: it
// keeps the assemblies and source texts whose names the C# member list offers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom
{
    public class SourceProjectContent
    {
        readonly Dictionary<string, string> codes = new Dictionary<string, string>();
        internal IEnumerable<string> Codes { get { return codes.Values; } }
        public void Clear() { codes.Clear(); }
        public void LoadForFile(SyntaxLanguage language, string path) { if (File.Exists(path)) codes[path] = File.ReadAllText(path); }
        public void LoadForCode(SyntaxLanguage language, string key, string code) { codes[key] = code ?? ""; }
    }

    public class DotNetProjectResolver
    {
        readonly List<Assembly> assemblies = new List<Assembly>();
        public string CachePath { get; set; }
        public List<CodeSnippetFolder> CodeSnippetFolders { get; } = new List<CodeSnippetFolder>();
        public List<CodeSnippetFolder> SnippetFolders { get { return CodeSnippetFolders; } }
        public SourceProjectContent SourceProjectContent { get; } = new SourceProjectContent();

        public void AddExternalReferenceForMSCorLib() { Add(typeof(object).Assembly); }
        public void AddAllAssembliesInAppDomainAsExternalReferences() { foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) Add(a); }

        /// <summary>Takes a file path or an assembly name; one that cannot be loaded is left out.</summary>
        public void AddExternalReference(string assembly)
        {
            try { Add(File.Exists(assembly) ? Assembly.LoadFrom(assembly) : Assembly.Load(assembly)); }
            catch (Exception) { }
        }

        void Add(Assembly a) { if (!a.IsDynamic && !assemblies.Contains(a)) assemblies.Add(a); }

        /// <summary>The public types of the given namespaces.</summary>
        internal IEnumerable<Type> Types(ICollection<string> namespaces)
        {
            foreach (Assembly a in assemblies)
            {
                Type[] types;
                try { types = a.GetExportedTypes(); } catch (Exception) { continue; }
                foreach (Type t in types) if (!t.IsNested && namespaces.Contains(t.Namespace ?? "")) yield return t;
            }
        }
    }
}
