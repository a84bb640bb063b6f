/*
 * Runs one queued action. Run sends a non-blank command string to RunCmd; otherwise it calls the
 * handler with null, routed through CadContext.读写 when IsTarget is set.
 */
using System;
using System.Windows.Forms;

namespace LanriNex
{
    /// <summary>
    /// 排队到 skycad_ 命令里执行的函数; 参数总是 null
    /// </summary>
    public delegate void CmdFun(object t);

    public class CommandItem
    {
        #region Fields

        public CmdFun Handler;
        public bool IsTarget = false;
        public bool IsLayered = true;
        public bool is是否重复 = true;
        public string cmd = null;

        #endregion Fields

        #region Constructors

        public CommandItem(CmdFun fun_, string cmd_, bool isTar_ = false, bool isLay_ = true, bool is是否重复_ = true)
        {
            // A null command stays null, so Run falls through to the handler.
            if (cmd_ != null)
            {
                cmd = cmd_.Trim();
            }
            IsTarget = isTar_;
            IsLayered = isLay_;
            Handler = fun_;
            is是否重复 = is是否重复_;
        }

        #endregion Constructors

        #region Methods

        public void Run()
        {
            // The field is public and may be reassigned untrimmed, so a whitespace-only string
            // also counts as no command.
            if (cmd != null && cmd.Trim() != "")
            {
                LanveRix.CadUtil.Exp.cmd.RunCmd(cmd);
                return;
            }
            if (IsTarget)
            {
                RalvoDor.CadContext.读写(RunInTransaction);
            }
            else
            {
                Handler(null);
            }
        }

        void RunInTransaction(RalvoDor.事务存取 access)
        {
            try
            {
                Handler(null);
            }
            catch (Exception err)
            {
                // Errors are caught here, not rethrown. The flag is cleared and the exception text
                // is shown.
                RalvoDor.CadContext.isInTransaction = false;
                MessageBox.Show(err.ToString());
            }

        }

        #endregion Methods
    }
}
