using System.Windows.Forms;
using ScriptEditor;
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
                code.init();
                code.SetDefCode();
                Assert.Contains("public class MyClass", code.Code);
                Assert.True(code.z是否为空代码);
                Assert.False(SkyCodeControl.isCodeRun(SkyCodeControl.ClsScript(code.Code)));
                code.Code = code.Code.Replace("public void MyFun()", "public int MyFun()").Replace("{\n        }", "{ return 1; }");
                Assert.False(code.z是否为空代码);
                Assert.True(SkyCodeControl.isCodeRun(SkyCodeControl.ClsScript(code.Code)));
            }
        }

        [Fact]
        public void ClsScriptLeavesOnlyTheBodyOfTheOldWrapper()
        {
            string body = SkyCodeControl.ClsScript("namespace Core.SYS.代码块.脚本\n{\npublic class 主脚本入口 : IMyScriptMain\n{\npublic static void Main()\n{ 显示(); }\n}\n}");
            Assert.DoesNotContain("namespace", body);
            Assert.DoesNotContain("主脚本入口", body);
            Assert.DoesNotContain("static void Main", body);
            Assert.Contains("{ 显示(); }", body);
        }
    }
}
