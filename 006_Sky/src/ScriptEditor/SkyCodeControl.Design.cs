/*
 * Connects the script editor's toolbar to handlers that callers register through the public
 * events. Run, batch run and publish batch each call Save(false) first and then pass the editor
 * text on. Run sends the text to compileFunction1 and shows the returned diagnostics. Only when
 * that list is empty does it invoke the run handlers and clear the editor. The other buttons
 * comment or uncomment lines, toggle a reused find/replace window, and copy an error message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ActiproSoftware.Windows.ProductSamples.SyntaxEditorSamples.Demo.SdiEditor;
using ActiproSoftware.SyntaxEditor;
using CoreSYS.IO;
using Sky.Script;
using CSScriptLibrary;

namespace ScriptEditor
{
    public partial class SkyCodeControl
    {
        /// <summary>
        /// 运行完成事件
        /// </summary>
        public event CompileFunction RunEvent
        {
            add
            {
                // Subscribers are combined into compileFunction2, which the run button invokes
                // only after a compile with no diagnostics.
                compileFunction2 += value;
            }
            remove
            {
                compileFunction2 -= value;
            }
        }

        /// <summary>
        /// 运行
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            Save(false);
            // The emptiness check comes after Save, so it judges the text just saved; an empty
            // script shows a message and stops.
            if (z是否为空代码)
            {
                CoreSYS.Steep.SteepShow("脚本内容为空");
                return;
            }
            // With no run subscriber the button does nothing, not even compile.
            if (compileFunction2 == null)
            {
                return;
            }
            // The button stays disabled while compiling; the null-result return and the final line
            // both re-enable it, and so does the path after a caught exception.
            toolStripButton3.Enabled = false;
            try
            {
                // If no compile delegate is set, nothing is compiled or run, and the button is
                // simply re-enabled.
                if (compileFunction1 != null)
                {
                    Save(false);
                    List<Sky.Script.CompileDat> result = compileFunction1(editor.Text);
                    if (result == null)
                    {
                        toolStripButton3.Enabled = true;
                        return;
                    }
                    ShowCompile(result, false);
                    // An empty list means no diagnostics; for example, a result holding one error
                    // entry skips the run and leaves the text in place.
                    if (result.Count == 0)
                    {
                        try
                        {
                            // The run handlers receive an empty string, not the script; their
                            // exceptions are swallowed so that the editor is still cleared.
                            compileFunction2("");
                        }
                        catch (Exception)
                        {
                        }
                        editor.Text = "";
                    }
                }
            }
            catch (Exception)
            {
            }
            toolStripButton3.Enabled = true;
        }

        public bool z批处理菜单可视
        {
            get
            {
                return toolStripButton7.Visible;
            }
            set
            {
                toolStripButton7.Visible = value;
                // Any assignment hides toolStripButton8, whatever value is set.
                toolStripButton8.Visible = false;
            }
        }
        /// <summary>
        /// 批注
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            editor.SelectedView.CommentLines();
        }
        /// <summary>
        /// 取消批注
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            editor.SelectedView.UncommentLines();
        }
        /// <summary>
        /// 查找
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            // The find/replace form is created on first use and kept for later clicks.
            if (findReplaceForm == null)
            {
                findReplaceForm = new FindReplaceForm2(editor, findReplaceOptions);
            }
            // The same button toggles the window: it closes it when visible and shows it owned by
            // form otherwise.
            if (findReplaceForm.Visible)
            {
                findReplaceForm.Close();
            }
            else
            {
                findReplaceForm.Show(form);
            }
        }
        /// <summary>
        /// 批量执行处理事件
        /// </summary>
        public event CompileFunction z运行批处理事件
        {
            add
            {
                compileFunction3 += value;
            }
            remove
            {
                compileFunction3 -= value;
            }
        }
        /// <summary>
        /// 发布批量执行处理事件
        /// </summary>
        public event CompileFunction z发布批处理事件
        {
            add
            {
                compileFunction4 += value;
            }
            remove
            {
                compileFunction4 -= value;
            }
        }
        /// <summary>
        /// 批量执行
        /// </summary>
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            Save(false);
            if (z是否为空代码)
            {
                CoreSYS.Steep.SteepShow("脚本内容为空");
                return;
            }
            if (compileFunction3 == null)
            {
                return;
            }
            // Batch run hands the raw text to its subscribers with no compile step.
            compileFunction3(editor.Text);
        }
        /// <summary>
        /// 发布批量执行
        /// </summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            Save(false);
            // Publishing skips the empty-script check that run and batch run perform.
            if (compileFunction4 == null)
            {
                return;
            }
            compileFunction4(editor.Text);
        }
        /// <summary>
        /// 错误内容复制
        /// </summary>
        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the third column of the first selected row in the error list.
            string text = errorsListView.SelectedItems[0].SubItems[2].Text;
            CoreSYS.OS.SetCopyDat(text);
        }

        protected override void Dispose(bool disposing)
        {
            // components is released only on an explicit dispose, before the base class cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
