/*
 * Loads a UTF-8 text file as a template, edits a working copy by substring replacement and writes
 * that copy back as UTF-8. Text stays null until OpenFile succeeds, and 恢复模板 resets the copy so
 * one template can be filled repeatedly.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace CoreSYS.Base64
{
  public class DocXmlOp
  {
    public StringBuilder Text;
    StringBuilder Text_Template;//文档模板的原始文档
    string Text_FilePath;//文件地址

    public void 恢复模板()
    {
      Text = new StringBuilder(Text_Template.ToString());
    }

    public void 替换(string codeText, string newText)
    {
      // StringBuilder.Replace changes every occurrence in the working copy in place, leaving the
      // template untouched.
      Text = Text.Replace(codeText, newText);
    }

    public bool OpenFile(string file, Control con = null)
    {
      // The path is stored even when the file is missing, so a later SaveFile with no argument
      // targets it.
      Text_FilePath = file;
      if (!File.Exists(file))
      {
        if (con != null)
        {
          Steep.SteepShowhd(con, "该HiInclude/HiInclude 所引用文件[" + file + "]不存在！");
        }
        return false;
      }

      try
      {
        Text_Template = new StringBuilder(File.ReadAllText(file,Encoding.UTF8));
        恢复模板();
        return true;
      }
      catch (Exception)
      {
        if (con != null)
        {
          Steep.SteepShowhd(con, "读取文件：" + file + "发生错误！");
        }
        return false;
      }
    }

    public bool SaveFile(string file = "")
    {
      if (file == "")
      {
        file = Text_FilePath;
      }
      // The parent directory is created first so writing to a new location does not fail.
      OSEnvironment.CreateDirectory(OSEnvironment.GetDir(file));
      File.WriteAllText(file, Text.ToString(),Encoding.UTF8);
      return true;
    }


  }
}
