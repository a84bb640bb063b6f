/*
 * Builds map annotations from prepared text parameters. Draw3_ handles an upper, a lower and a
 * right text with a dividing line, and Draw2_ handles an upper and a lower text. Each first passes
 * its texts to CountNonEmpty, which marks blank texts as not drawn. It then creates all texts at
 * the centre point and builds the line from them. Entities flagged for drawing are kept and the
 * rest are deleted. The kept entities go into a LandParcel, and when there are two or more they
 * are also put into an "ANTEXT" group whose RELATE_OBJ field stores the source object's id.
 */
using Autodesk.AutoCAD.DatabaseServices;
using ValneBex.GisBase;
using LanveRix;
using LanveRix.Engine.CadDatOp;
using LanriNex.Engine.Exp.SysTab;
using System.Collections.Generic;
using System.Drawing.Text;
using System.Linq;

namespace LanriNex
{
   /// <summary>
   /// 绘制文字注记
   /// </summary>
   public class AnnotationOp
   {
       /// <summary>
       /// 统计非空文字个数，空文字不绘制
       /// </summary>
       private static int CountNonEmpty(params DBTextPar[] ts)
       {
           // A text counts as blank when it is empty after trimming. Its text is replaced by a
           // resource string and isDraw is set to false, so callers delete it instead of adding
           // it. For example, "12", "  ", "A" gives 2.
           int count = 0;
           foreach (var t in ts)
           {
               if (t.text.Trim() == "")
               {
                   t.text = Resources2.StringTable.GetString2(27292);
                   t.isDraw = false;
               }
               else
               {
                   count++;
               }
           }
           return count;
       }

       public static CurMap.LandParcel Draw3_(ObjDat obj, Point3d2 cen, DBTextPar upText, DBTextPar dowText
           , DBTextPar rightText, FenShuLine fsx,bool 任意字段值为空不绘制 ,bool isGroup=true)
       {
           var ens=new List<Entity>();
           // With the flag set, any blank text cancels the whole annotation: one blank among three
           // gives 2 < 3, and null is returned before anything is created.
           if (CountNonEmpty(upText, dowText,rightText) < 3&&任意字段值为空不绘制) return null;
 
           // Texts are created before the line because CreateLine receives them. Blank texts are
           // created too and are removed below.
           upText.CreateDBtext(cen);//原始创建
           dowText.CreateDBtext(cen);//原始创建
           rightText.CreateDBtext(cen);
           fsx.CreateLine(cen, upText,dowText,rightText);
           if (fsx.isDraw)
           {
               ens.Add(fsx.Outline);
           }
           if (upText.isDraw)
           {
               ens.Add(upText.DBtext);
           }
           else
           {
            CadUtil.DelEn_(upText.DBtext);   
           }
           if (dowText.isDraw)
           {
               ens.Add(dowText.DBtext);
           }
           else
           {
               CadUtil.DelEn_(dowText.DBtext);
           }
           if (rightText.isDraw)
           {
               ens.Add(rightText.DBtext);
           }
           else
           {
               CadUtil.DelEn_(rightText.DBtext);
               
           }
           // The parcel holds only the entities kept above. Its group is set only when more than
           // one entity was kept and isGroup is true.
           var enp = new CurMap.LandParcel(ens, null);
           if (ens.Count > 1 && isGroup)
           {
               enp.groupDat = CadUtil.TabOps.SharedGroupOp.CreateGroup("ANTEXT"
                   , GroupOp.ensToids(ens).ToArray());
               enp.groupDat.group.Description = "注记生成";
               var g = new ObjZD(enp.groupDat.group);
               // Links the group to its source entity by storing the id as text. SaveObjZD_ writes
               // the field after it has been set.
               g.SetZDvalue("RELATE_OBJ", obj.en.Id.OldId.ToString());
               g.SaveObjZD_();
           }
   

           return enp;
       }
      /// <summary>
      /// 绘制单文字注记
      /// </summary>
       public static CurMap.LandParcel Draw2_(ObjDat obj,Point3d2 cen,DBTextPar upText,DBTextPar dowText,FenShuLine fsx,bool 任意字段值为空不绘制,ObjDat delObj=null)
       {
           var ens = new List<Entity>();
           // Same rule as Draw3_ with two texts: one blank text with the flag set gives 1 < 2, and
           // null is returned.
           if (CountNonEmpty(upText, dowText) < 2 && 任意字段值为空不绘制) return null;
           upText.CreateDBtext(cen);
           dowText.CreateDBtext(cen);
           fsx.CreateLine(cen, upText, dowText);
           if (fsx.isDraw) ens.Add(fsx.Outline);
           if (!upText.isDraw)
           {
               CadUtil.DelEn_(upText.DBtext);
           }
           else
           {
               ens.Add(upText.DBtext);
           }

           if (!dowText.isDraw)
           {
               CadUtil.DelEn_(dowText.DBtext);
            
           }
           else
           {
               ens.Add(dowText.DBtext);
           }
           if (ens.Count >= 1 && delObj != null)
           {
               SortBox sortBox = new SortBox(ens[0]);
               for (int i = 1; i < ens.Count; i++)
               {
                   sortBox.AddBox(new SortBox(ens[i]));
               }
               bool isR = false;
               ObjDat ens2=new ObjDat(sortBox.GetPs());
               var pols = delObj.Version.qjj交集检查(ens2.Version);
               if (pols != null && pols.Count == 1
                   && System.Math.Abs(pols[0].Arge- ens2.Version.Geometry.Area) < ens2.Version.Geometry.Area * 0.5)
               {
                   isR = false;
               }
               if (isR && !(delObj.Version.Geometry.Area > ens2.Version.Geometry.Area*2))
               {
                   foreach (var en in ens)
                   {
                       CadUtil.DelEn_(en);
                   }
                   return null;
               }
           }
           var enp = new CurMap.LandParcel(ens, null);
           // Unlike Draw3_, grouping here does not depend on a flag. Any result with at least two
           // entities, such as the line plus one text, is grouped.
           if (ens.Count > 1)
           {
               enp.groupDat = CadUtil.TabOps.SharedGroupOp.CreateGroup("ANTEXT"
                   , GroupOp.ensToids(ens).ToArray());
               enp.groupDat.group.Description = "注记生成";
               var g=new ObjZD(enp.groupDat.group);
               g.SetZDvalue("RELATE_OBJ", obj.en.Id.OldId.ToString());
               g.SaveObjZD_();
           }
           return enp;
       }
   }
}
