/*
 * Wraps a text box and a "..." button into a path picker. The button opens a directory, save or
 * open dialog according to otype, passing Title, KZMALL and DefName, and writes any non-empty
 * result into the text box. Every text change, typed or picked, checks whether the path exists on
 * disk and raises PathChangeEvent with the outcome, while YZ gives callers a separate file-only
 * check.
 */
using System;
using System.Windows.Forms;
using NorvaFen;
using CoreSYS;

namespace CoreUI.Cons.baseCon
{
    /// <summary>
    /// 文件对话框的打开类型
    /// </summary>
    public enum OpenFileType
    {
        打开文件, 打开目录, 保存文件,
        /// <summary>
        /// FILE shares the value 0 with 打开文件, which is also the value of an unset field, so both
        /// take the switch's default branch.
        /// </summary>
        FILE = 打开文件
    }

    /// <summary>
    /// 文件对话框
    /// </summary>
	public partial class SkyFileDialog : UserControl
	{
        /// <summary>
        /// 打开类型
        /// </summary>
        private OpenFileType openFileType;

        /// <summary>
        /// 选择的类型
        /// </summary>
        public OpenFileType otype
        {
            get
            {
                return openFileType;
            }
            set
            {
                openFileType = value;
            }
        }

        /// <summary>
        /// 标题
        /// </summary>
        private string title;

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        /// <summary>
        /// 文本
        /// </summary>
        public string Text
        {
            get
            {
                return txtText.Text;
            }
            set
            {
                txtText.Text = value;
            }
        }
        /// <summary>
        /// 检查是否存在文件
        /// </summary>
        /// <param name="file">返回</param>
        /// <returns></returns>
        public bool YZ(ref string file)
        {
                    //判断是否存在该文件
                    if (System.IO.File.Exists(Text))
                    {
                        // file is assigned only on success, so on failure the caller's value is
                        // left unchanged. A directory fails here even in directory mode, because
                        // only File.Exists is checked.
                        file = Text;//返回文件路径
                    }else { Steep.SteepShowhd(this, "文件路径不存在，请检查是否输入有误"); return false; }
            return true;
        }
        /// <summary>
        /// 它的类型
        /// </summary>
        private string Typedata;

        /// <summary>
        /// 它的类型
        /// </summary>
        public string KZMALL
        {
            // Passed as the second argument to both the open-file and the save-file dialog calls.
            get
            {
                return Typedata;
            }
            set
            {
                Typedata = value;
            }
        }

        private string defname;

        /// <summary>
        /// 默认的名字
        /// </summary>
        public string DefName
        {
            get
            {
                return defname;
            }
            set
            {
                defname = value;
            }
        }
        /// <summary>
        /// 文件对话框
        /// </summary>
		public SkyFileDialog()
		{
            Title = "请选择";
			InitializeComponent();
            // Subscribed after InitializeComponent because txtText does not exist before it.
            txtText.TextChanged += new EventHandler(txtText_TextChanged);
		}

        /// <summary>
        /// 改变的入口
        /// </summary>
        public delegate void PathChange(SkyFileDialog sender, string path, bool isExists);
        public event PathChange PathChangeEvent;
		/// <summary>
		/// 文字改变
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtText_TextChanged(object sender, EventArgs e)
		{
            bool b = false;
            // Directory mode accepts only an existing directory, while the other modes accept an
            // existing file or an existing directory, so a folder typed in file mode still reports
            // true.
            if (otype == OpenFileType.打开目录) 
            {
                if (System.IO.Directory.Exists(txtText.Text))
                {
                    b = true;
                }
            } 
            else
            {
                b = false; 
                if (System.IO.File.Exists(txtText.Text) || System.IO.Directory.Exists(txtText.Text))
                {
                    b = true;
                }
            }
            // Handlers get the raw text even when the path is missing, and the flag tells them
            // whether it exists.
            if (PathChangeEvent != null) PathChangeEvent(this, txtText.Text, b); 
		}

		private void btnSelect_Click(object sender, EventArgs e)
		{
            string Path = "";
                switch (otype)
                {
                    case OpenFileType.打开目录:
                        Path = NorvaFen.Dop.OpenDir(Title, "");
                        break;
                    case OpenFileType.保存文件:
                        Path = CoreSYS.OSEnvironment.SaveFileDialog(Title, Typedata, defname, "");
                        break;
                    default:
                        Path = CoreSYS.OSEnvironment.OpenFileDialogOne(Title, this.Typedata);
                        break;
                }
            

			if (Path != "")
			{
				txtText.Text = Path;
				
				// Setting Text to the value it already holds raises no TextChanged, so this call
				// also tells listeners about a path that is picked again.
				this.txtText_TextChanged(null,null);
			}

		}

    }

}
