/*
 * Stores a grid's column widths and row header width as XML at
 * RunPath/project/set/skyTitleCell/<name>.xml.
 */
using System;
using System.Collections.Generic;
using CoreSYS;

namespace CoreUI
{
  [Serializable]
  public class SkyTitleCellConfig
  {
    /// <summary>
    /// Save writes to savePath, which is set only here, so saving needs an instance returned by
    /// Read.
    /// </summary>
    public static SkyTitleCellConfig Read(string name)
    {
      var path =   OSEnvironment.RunPath + "/project/set/skyTitleCell/" + name + ".xml";
      var temp = CoreSYS.XmlIO<SkyTitleCellConfig>.XmlToObj(path);
      temp.savePath = path;
      return temp;
    }

    public List<int> cellWidths;

    private string savePath;

    public void Save()
    {
      CoreSYS.XmlIO<SkyTitleCellConfig>.ObjToXml(this, savePath);
    }

    public int RowHeadersWidth;
  }

}
