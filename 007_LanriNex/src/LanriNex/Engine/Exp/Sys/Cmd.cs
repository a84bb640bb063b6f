/*
 * Drives the current AutoCAD document in LanveRix.CadUtil by simulating mouse clicks and queueing
 * command strings. MouseLeftDowUp clicks on the document window and puts the cursor back. 执行 and
 * RunCmd queue commands on LanveRix.CadUtil.doc and do nothing while it is null.
 */
using System;
using Autodesk.AutoCAD.EditorInput;
using CoreSYS;
using System.Drawing;
using System.Web;
using Autodesk.AutoCAD.Interop;

namespace LanriNex.Engine.Exp.Sys
{
    public class Cmd
    {
        internal static Point GetMousePosition() => System.Windows.Forms.Control.MousePosition;

        public static void MouseLeftDowUp()
        {
            // The cursor position is saved first so the click leaves the pointer where the user
            // had it.
            var old = GetMousePosition();
            WinAPI.SetMouseXY(Steep.GetHandlCen(LanveRix.CadUtil.doc.Editor.Document.Window.Handle));
            // DoEvents between steps lets the window handle each input before the next one.
            LanveRix.CadUtil.DoEvents(0);
            WinAPI.mouse_event(MouseEventFlag.LeftDown, 0, 0, 0, UIntPtr.Zero);
            LanveRix.CadUtil.DoEvents(0);
            WinAPI.mouse_event(MouseEventFlag.LeftUp, 0, 0, 0, UIntPtr.Zero);
            LanveRix.CadUtil.DoEvents(0);
            WinAPI.SetMouseXY(old);
        }


        public void 执行(params string[] cmds)
        {
            if (LanveRix.CadUtil.doc == null)
            {
                return;
            }
            foreach (string tempcmd in cmds)
            {
                // Strings are queued as given, with no newline added, activating the document
                // without echo.
                LanveRix.CadUtil.doc.SendStringToExecute(tempcmd, true, false, false);
            }
        }

        public void RunCmd(string c)
        {
            if (LanveRix.CadUtil.doc == null)
            {
                return;
            }
            if (LanveRix.CadUtil.appCom.Application.ActiveDocument != null)
            {
                if (LanveRix.CadUtil.doc == null)
                {
                    return;
                }
                LanveRix.CadUtil.appCom.Application.ActiveDocument.Activate();

                // The trailing newline submits the command as if Enter were pressed.
                string cc = c + "\n";

                try
                {
                    OsHelper.SetFocus(LanveRix.CadUtil.doc.Editor.Document.Window.Handle);
                    LanveRix.CadUtil.doc.SendStringToExecute(cc, true, false, true);
                    OsHelper.SetFocus(LanveRix.CadUtil.doc.Editor.Document.Window.Handle);
                }
                catch (Exception e)
                {
                    // A failed send only prints a message, and the exception is not rethrown.
                    LanveRix.CadUtil.Exp.sel.OutMsg("命令运行失败！！");
                }
            }
        }

    }
}
