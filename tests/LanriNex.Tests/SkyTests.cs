/*
 * Drives the Sky script editor control inside a real shown Form and checks the static ClsScript,
 * isCodeRun and ReOp helpers. Each editor test adds the control to a Form and shows it before
 * calling into it. Code goes in through the Code property, and the toolbar buttons are pressed by
 * reading private fields through reflection with Field and Click. Compile and run go out to the
 * host through CompileEvent and RunEvent handlers that the tests attach: one test answers with
 * CS-Script and another answers null.
 */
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
using Xunit;

namespace LanriNex.Tests
{
    /// <summary>The jobs of Sky (006): the script code editor and the table-script classes.</summary>
    public class SkyTests
    {
        [Fact]
        public void CodeEditorOpensOnTheTemplateAndTellsAnEditedScriptFromIt()
        {
            // The program has CoreSYS.OSEnvironment (whose static fields are dialogs) in use long before an
            // editor opens; InitCode's thread would otherwise build those dialogs beside this thread's form.
            CoreSYS.OSEnvironment.RunPath_Dir();
            SkyCodeControl.InitCode();
            using (var form = new Form())
            {
                var code = new SkyCodeControl { Dock = DockStyle.Fill };
                form.Controls.Add(code);
                form.Show();
                // init and then SetDefCode load the template; the checks after them read it back
                // through Code.
                code.init();
                code.SetDefCode();
                Assert.Contains("public class MyClass", code.Code);
                // The untouched template counts as empty code, and after ClsScript strips it,
                // isCodeRun reports false.
                Assert.True(code.z是否为空代码);
                Assert.False(SkyCodeControl.isCodeRun(SkyCodeControl.ClsScript(code.Code)));
                // Turning MyFun into an int method with a body flips both checks. The second
                // Replace only matches if the template's empty body is exactly a brace, a newline,
                // eight spaces and a brace.
                code.Code = code.Code.Replace("public void MyFun()", "public int MyFun()").Replace("{\n        }", "{ return 1; }");
                Assert.False(code.z是否为空代码);
                Assert.True(SkyCodeControl.isCodeRun(SkyCodeControl.ClsScript(code.Code)));

                // Typing pinyin initials offers the Chinese name they stand for.
                var editor = (ActiproSoftware.SyntaxEditor.SyntaxEditor)Field(code, "editor");
                code.Code = code.Code.Replace("{ return 1; }", "{ 表格 t = null;  }");
                // "null;" is 5 characters, so IndexOf plus 6 puts the caret after the first of the
                // two spaces before the closing brace.
                editor.Selection.StartOffset = code.Code.IndexOf("null;") + 6;
                // Inserting "bg" with nothing after it places the typed initials at the caret.
                editor.SelectedView.InsertSurroundingText(ActiproSoftware.SyntaxEditor.DocumentModificationType.NoChange, "bg", "");
                // The key handler is private, so it is invoked by reflection with the last typed
                // character 'g', as the editor would raise it after a keystroke.
                typeof(SkyCodeControl).GetMethod("editor_KeyTyped", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(code, new object[] { editor, new ActiproSoftware.SyntaxEditor.KeyTypedEventArgs('g') });
                Assert.Equal("表格", editor.IntelliPrompt.MemberList.SelectedItem.Text);
            }
        }

        [Fact]
        public void CodeEditorListsACompileErrorWithItsLineAndRunsTheMendedScript()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sky-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string src = Path.Combine(dir, "MyClass.cs"), ran = Path.Combine(dir, "ran.txt");
            using (var form = new Form())
            {
                var code = new SkyCodeControl { Dock = DockStyle.Fill };
                form.Controls.Add(code);
                form.Show();
                // The editor's host compiles what it is handed with CS-Script and runs MyClass.MyFun.
                code.CompileEvent += text =>
                {
                    File.WriteAllText(src, text);
                    // A clean compile answers with an empty list. A CompilerException's errors
                    // become CompileDat rows of line, column and text, which the control lists in
                    // errorsListView.
                    try { CSScript.CompileFiles(new[] { src }); return new List<CompileDat>(); }
                    catch (CompilerException e) { return e.Errors.Cast<CompilerError>().Select(x => new CompileDat { row = x.Line, column = x.Column, msg = x.ErrorText }).ToList(); }
                };
                code.RunEvent += text =>
                {
                    // Loads the compiled file again and calls MyFun on a new Sky.Script.MyClass;
                    // null is the run result handed back to the control.
                    var helper = new AsmHelper(CSScript.LoadFiles(new[] { src }));
                    helper.InvokeInst(helper.CreateObject("Sky.Script.MyClass"), "MyFun");
                    return null;
                };
                code.Code = "namespace Sky.Script\n{\n    public class MyClass\n    {\n        public void MyFun()\n        {\n            int n = \"x\";\n        }\n    }\n}";
                // toolStripButton2 is the compile button and toolStripButton3 the run button, as
                // the checks after each click show.
                Click(code, "toolStripButton2");
                ListView errors = (ListView)Field(code, "errorsListView");
                Assert.Equal("7", errors.Items.Cast<ListViewItem>().Single().Text);

                // The mended body sorts 3,1,2 with 排序 and writes the result to ran.txt, so that
                // file only exists if the run handler really executed the script.
                code.Code = code.Code.Replace("int n = \"x\";", "System.IO.File.WriteAllText(@\"" + ran + "\", string.Join(\",\", new 列表<int> { 3, 1, 2 }.排序((a, b) => a > b).ConvertAll(i => i.ToString()).ToArray()));");
                Click(code, "toolStripButton3");
                Assert.Equal("1,2,3", File.ReadAllText(ran));
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void CodeEditorCompileAndRunStayUsableWhenTheHostHasNoCompileResult()
        {
            using (var form = new Form())
            {
                var code = new SkyCodeControl { Dock = DockStyle.Fill };
                form.Controls.Add(code);
                form.Show();
                // This host has no result for the text it is handed and answers null.
                code.CompileEvent += text => null;
                code.RunEvent += text => null;
                code.Code = "namespace Sky.Script\n{\n    public class MyClass\n    {\n        public void MyFun()\n        {\n            int n = 1;\n        }\n    }\n}";
                Click(code, "toolStripButton2");
                // The button staying Enabled after a null answer is what this test pins down.
                Assert.True(((ToolStripButton)Field(code, "toolStripButton2")).Enabled);
                Click(code, "toolStripButton3");
                Assert.True(((ToolStripButton)Field(code, "toolStripButton3")).Enabled);
            }
        }

        /// <summary>
        /// Reads a private instance field by name. GetField returns null for an unknown name and
        /// GetValue then throws, so renaming a designer field breaks these tests.
        /// </summary>
        static object Field(object o, string name) { return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o); }
        /// <summary>
        /// PerformClick raises the button's Click as a user click would.
        /// </summary>
        static void Click(object o, string button) { ((ToolStripButton)Field(o, button)).PerformClick(); }

        [Fact]
        public void AReplacementWithNoParametersKeepsTheText()
        {
            // With null parameters, ReOp yields exactly one replacement whose new text equals the
            // input.
            Assert.Equal("宗地面积", new ReOp("宗地面积", null).rds.Single().newTxt);
        }

        [Fact]
        public void ClsScriptLeavesOnlyTheBodyOfTheOldWrapper()
        {
            // The input wraps the body in a namespace, a 主脚本入口 class implementing IMyScriptMain
            // and a static Main; all three must go while the Main body stays.
            string body = SkyCodeControl.ClsScript("namespace Core.SYS.代码块.脚本\n{\npublic class 主脚本入口 : IMyScriptMain\n{\npublic static void Main()\n{ 显示(); }\n}\n}");
            Assert.DoesNotContain("namespace", body);
            Assert.DoesNotContain("主脚本入口", body);
            Assert.DoesNotContain("static void Main", body);
            Assert.Contains("{ 显示(); }", body);
        }
    }
}
