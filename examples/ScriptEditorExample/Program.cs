// Example: the script code editor control (ScriptEditor.SkyCodeControl, 006_Sky) on a window. The control
// leaves compiling and running to the program that hosts it (CompileEvent, RunEvent): this one compiles the
// script with CS-Script and runs its Sky.Script.MyClass.MyFun, showing what the script writes to the console
// in the pane below the editor. 编译 lists the compile errors in the control; 运行 compiles, then runs.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CSScriptLibrary;
using ScriptEditor;
using Sky.Script;

static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        // As in the plug-in, CoreSYS.OSEnvironment (whose static fields are dialogs) is made on this thread
        // before InitCode's thread reads the run folder through it.
        CoreSYS.OSEnvironment.RunPath_Dir();
        SkyCodeControl.InitCode();
        var form = new Form { Text = "脚本编辑器示例", Width = 900, Height = 650 };
        var code = new SkyCodeControl { Dock = DockStyle.Fill };
        var output = new TextBox { Dock = DockStyle.Bottom, Height = 150, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        form.Controls.Add(code);
        form.Controls.Add(output);

        string source = Path.Combine(Path.GetTempPath(), "ScriptEditorExample.cs");
        Assembly compiled = null;
        code.CompileEvent += text =>
        {
            File.WriteAllText(source, text);
            try { compiled = CSScript.LoadFiles(new[] { source }); return new List<CompileDat>(); }
            catch (CompilerException e)
            {
                compiled = null;
                return e.Errors.Cast<CompilerError>().Select(x => new CompileDat { row = x.Line, column = x.Column, msg = x.ErrorText }).ToList();
            }
        };
        code.RunEvent += text =>
        {
            var console = Console.Out;
            var written = new StringWriter();
            Console.SetOut(written);
            try
            {
                var helper = new AsmHelper(compiled);
                helper.InvokeInst(helper.CreateObject("Sky.Script.MyClass"), "MyFun");
            }
            catch (Exception e) { written.WriteLine((e.InnerException ?? e).Message); }
            finally { Console.SetOut(console); }
            output.AppendText(written.ToString().Replace("\n", Environment.NewLine));
            return null;
        };
        form.Shown += (s, e) => { code.init(); code.SetDefCode(); };
        Application.Run(form);
    }
}
