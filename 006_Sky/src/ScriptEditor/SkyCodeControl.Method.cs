/*
 * Sets up the script editor's shared static state and loads assembly references and a snippet
 * folder into dpr so that code completion has types to offer. InitCodeThread runs LoadReferences
 * and only then sets isCodeInit, so isCodeInit becoming true means every reference and the snippet
 * folder have been added. The remaining members are instance helpers for the right-click menu,
 * delayed calls and member-list display.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;
using CoreSYS;

namespace ScriptEditor
{

	public partial class SkyCodeControl : UserControl
	{

		static SkyCodeControl()
		{
			isCodeInit = false;
			// dpr starts as null here, so it must be assigned before LoadReferences runs, because
			// LoadReferences dereferences it on its first use.
			dpr = null;

			// 默认代码
			defCode = @"namespace Sky.Script
{
   public class MyClass
    {
      public void MyFun()
        {
        }
    }
}";

			// 配对字符
			pd配对1 = "{([<";
			pd配对2 = "/}])>";
		}

		/*
		  导入全部程序集
		  为编辑器增加代码补全功能
		*/
		static void LoadReferences()
		{
			// 启动语义解析服务
			ActiproSoftware.SyntaxEditor.SemanticParserService.Start();

			// 缓冲目录
			dpr.CachePath = OSEnvironment.RunPath_Dir() + "cache";

			// 加载 mscorlib
			dpr.AddExternalReferenceForMSCorLib();

			// 系统程序集
			List<string> ls = new List<string>();
			// Paths are built by plain concatenation, so RunPath_Dir must return a directory
			// ending in a separator.
			ls.Add(OSEnvironment.RunPath_Dir() + "Sky.Base.exe");
			ls.Add(OSEnvironment.RunPath_Dir() + "Core.SYS.dll");
			ls.Add(OSEnvironment.RunPath_Dir() + "Core.UI.dll");

			// 脚本中要使用到外部的程序集
			ls.Add(OSEnvironment.RunPath_Dir() + "CSScriptLibrary.dll");
			ls.Add(OSEnvironment.RunPath_Dir() + @"Skybot\Sky.Memory.exe");
			ls.Add(OSEnvironment.RunPath_Dir() + @"RalvoDor\SuperExcel.exe");
			ls.Add(OSEnvironment.RunPath_Dir() + @"CScript\CScriptCore.dll");
			ls.Add(OSEnvironment.RunPath_Dir() + @"CSScriptCompiler.dll");
			ls.Add(OSEnvironment.RunPath_Dir() + @"bin\DotNetAssemblyCompiler.dll");

			// Names without a path are passed as assembly names rather than file paths.
			ls.Add("System.Core");
			ls.Add("System.Windows.Forms");
			ls.Add("System.Drawing");
			ls.Add("System.Xml");
			ls.Add("System.Xml.Linq");
			ls.Add("System.Data");
			ls.Add("System.Xml.Linq");

			foreach (var x in ls)
				dpr.AddExternalReference(x);

			// 导入代码片段
			csharp = new CodeSnippetFolder("snip", OSEnvironment.RunPath_Dir() + @"start\csharp.snip");
			dpr.SnippetFolders.Add(csharp);
		}

		/// <summary>
		/// 后台线程：导入程序集，完成后代码补全可用
		/// </summary>
		static void InitCodeThread()
		{
			LoadReferences();
			// Set only after LoadReferences returns; if it throws, the flag stays false.
			isCodeInit = true;
		}

		/// <summary>
		/// 延时 毫秒数 后在界面线程执行
		/// </summary>
		void FireAfter(voidFun fun, int 毫秒数)
		{
			time.RunTimeFunction(毫秒数, fun);
		}

		/*
		  鼠标右键显示菜单
		*/
		private void editor_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				menu1.Show(MousePosition.X, MousePosition.Y);
			}
		}

		// 第一个字符串是否比第二个短
		private static bool IsShorter(string first, string second)
		{
			return first.Length < second.Length;
		}

		// 光标右移一位后显示成员列表
		private void ShowMemberListAfterCaret()
		{
			var selection = editor.SelectedView.Selection;
			// Moves the selection start one character right, e.g. offset 10 becomes 11, before the
			// member list opens.
			selection.StartOffset = selection.StartOffset + 1;
			editor.SelectedView.GetCurrentLanguageForContext().ShowIntelliPromptMemberList(editor);
		}

		// 按 Tag 中的序号比较两个列表项
		private static bool IsTagLess(IntelliPromptMemberListItem first, IntelliPromptMemberListItem second)
		{
			// The unboxing cast throws if Tag is null or is not a boxed int.
			int a = (int)first.Tag;
			int b = (int)second.Tag;
			return a < b;
		}

	}
}
