/*
 * Derives grouping keys from shape file names and orders opened shape files by the count in their
 * first layer.
 */
using System.Collections.Generic;
using System.Linq;
using CoreSYS;

namespace LanriNex.Asdk.shp
{
public class ShapeOS
{
    public List<ShapeDat> Shapes;
    public string key;

public void 文件大小排序()
{
   
   foreach(var c in Shapes){
   // Each Document must already be loaded by ShapeDat.Open, since cout is read from its first
   // layer.
   c.cout=c.Document.ls.lays[0].Cout;

}

    LinqExp.SortSky<ShapeDat>(Shapes,(a,b)=>a.cout<b.cout);
}

  public static string GetFileKey(string file)
  {
     string path=OSEnvironment.GetDirNameNoKZM(file);
      string _key="";
     // Stops at the first character that fails isABC, so only the leading run is kept, and the key
     // is empty if the first character fails.
     for(int i=0;i<path.Length;i++)
 {
   if(!BoxSelector.isABC(path[i]))
   break;
   _key=_key+path[i];
 }

    return _key;
}
 public static List<string> GetKeys(string dir)
   {
      List<string> keys=
      new List<string>();

      List<FileDat> shps=

       OSEnvironment.GetFiles(
      dir
      ,
      "*.shp"
      ,CoreSYS.SortType.修改时间)
      .ToList()
      ;
    foreach(FileDat file in shps)
    {
     string key=GetFileKey(file.PathName);
     keys.Add(key);
    }
     // Gives one key per distinct prefix among the .shp files in dir.
     return LinqExp.Distinct(keys,t=>t).ToList();
   }
}
}
