/*
 * Pairs one shape file path with a key taken from its name. After Open runs, it also holds the
 * loaded Document, whose first layer ShapeOS reads into cout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreSYS;

namespace LanriNex.Asdk.shp
{
    public class ShapeDat
    {
    public string file;

    public string key;
    /// <summary>
    /// Gathers the key of every entry in all the lists and drops repeats, so keys a, b, a give a,
    /// b.
    /// </summary>
    public static List<String> GetKesys(List<List<ShapeDat>> keys)
    {
     List<string> ccList=
     new List<string>();

    foreach(var c in keys)
    foreach(var t in c)
    {
     ccList.Add(t.key);
    }
 return LinqExp.Distinct(ccList,t=>t).ToList();
  }  
  /// <summary>
  /// Returns the first match, or null when no entry has the key.
  /// </summary>
  public static ShapeDat GetObjForKey(string key,List<ShapeDat> dats)
  {
    foreach(var its in dats)
    {
        if(its.key==key)
        return its;

    }
    return null;
  }

  public ValneBex.GisVerOp Document;

  public int cout;
  
  /// <summary>
  /// 打开文件
  /// </summary>
 public string Open()
 {
 
         this.Document=ValneBex.GisVerOp.OpenVerFile(file);
         // A file with any layer count other than one is rejected.
         if(this.Document.ls.lays.Count()!=1)
         {
             
             return "打开文件出错";
         }
         return ValneBex.GisVerOp.error;
}

 public ShapeDat(string file){
     
     this.file=file;
         key=ShapeOS.GetFileKey(file);
     }

     public override string ToString()
     {
      return file+" "+key;
     }
    }
}
