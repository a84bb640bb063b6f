// Stand-in for CS-Script (CSScriptLibrary), not CS-Script code: compiles C# script files with
// CodeDom's CSharpCodeProvider (Mono's mcs under Mono), referencing the assemblies the host has
// loaded, and calls into the compiled assembly by reflection. Only the members the code calls.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.CSharp;

namespace CSScriptLibrary
{
    /// <summary>Compilation failed: the message holds one line per error, "file(line,column): error CSnnnn: text".</summary>
    public class CompilerException : ApplicationException
    {
        public CompilerException(string message, CompilerErrorCollection errors) : base(message) { Errors = errors; }
        public CompilerErrorCollection Errors { get; }
    }

    public static class CSScript
    {
        /// <summary>Compiles the files into a library in the temp folder and returns its path.</summary>
        public static string CompileFiles(string[] sourceFiles, params string[] refAssemblies)
        {
            string dll = Path.Combine(Path.GetTempPath(), "CSScript", Guid.NewGuid().ToString("N") + ".dll");
            Directory.CreateDirectory(Path.GetDirectoryName(dll));
            Compile(sourceFiles, refAssemblies, dll);
            return dll;
        }

        /// <summary>Compiles the files and loads the result.</summary>
        public static Assembly LoadFiles(string[] scriptFiles, params string[] refAssemblies)
        {
            return Assembly.LoadFrom(CompileFiles(scriptFiles, refAssemblies));
        }

        static void Compile(string[] files, string[] refs, string output)
        {
            var options = new CompilerParameters { GenerateExecutable = false, OutputAssembly = output, IncludeDebugInformation = false };
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string r in new[] { "System.dll", "System.Core.dll", "System.Data.dll", "System.Drawing.dll", "System.Windows.Forms.dll", "System.Xml.dll", "System.Xml.Linq.dll" })
                if (names.Add(r)) options.ReferencedAssemblies.Add(r);
            // Like CS-Script, a script may use whatever the host has loaded (the product's own classes among them).
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                string loc;
                try { if (a.IsDynamic) continue; loc = a.Location; } catch (NotSupportedException) { continue; }
                if (!string.IsNullOrEmpty(loc) && names.Add(Path.GetFileName(loc))) options.ReferencedAssemblies.Add(loc);
            }
            foreach (string r in refs ?? new string[0])
                if (names.Add(Path.GetFileName(r))) options.ReferencedAssemblies.Add(r);
            CompilerResults results;
            using (var provider = new CSharpCodeProvider())
                results = provider.CompileAssemblyFromFile(options, files);
            if (!results.Errors.HasErrors) return;
            var text = new StringBuilder();
            foreach (CompilerError e in results.Errors)
                if (!e.IsWarning)
                    text.Append(e.FileName).Append('(').Append(e.Line).Append(',').Append(e.Column).Append("): error ")
                        .Append(e.ErrorNumber).Append(": ").Append(e.ErrorText).Append('\n');
            throw new CompilerException(text.ToString().TrimEnd('\n'), results.Errors);
        }
    }

    /// <summary>Calls into a compiled script assembly.</summary>
    public class AsmHelper
    {
        readonly Assembly asm;
        public AsmHelper(Assembly asm) { this.asm = asm; }

        /// <summary>Creates an instance of the type named in full.</summary>
        public object CreateObject(string typeName, params object[] args)
        {
            return Activator.CreateInstance(asm.GetType(typeName, true), args);
        }

        /// <summary>Calls an instance method by name, choosing the overload that takes the arguments.</summary>
        public object InvokeInst(object obj, string methodName, params object[] list)
        {
            list = list ?? new object[0];
            MethodInfo m = obj.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == methodName && Fits(x.GetParameters(), list));
            if (m == null) throw new MissingMethodException(obj.GetType().FullName, methodName);
            try { return m.Invoke(obj, list); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        static bool Fits(ParameterInfo[] ps, object[] args)
        {
            if (ps.Length != args.Length) return false;
            for (int i = 0; i < ps.Length; i++)
                if (args[i] != null && !ps[i].ParameterType.IsInstanceOfType(args[i])) return false;
            return true;
        }
    }
}
