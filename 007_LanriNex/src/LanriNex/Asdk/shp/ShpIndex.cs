/*
 * Buckets shape indexes into square grid cells by each shape's center. Lookups then return the
 * indexes of every cell overlapping an object's enlarged bounding box. Each index lands in one
 * cell: the first existing cell that contains the center, or a new one.
 */
using ValneBex.GisBase;
using System.Collections.Generic;
using ValneBex.GisVer;
using LanveRix.Engine.CadDatOp;

namespace LanriNex.Asdk.shp
{

    public class ShpIndex
    {
    int 索引网格大小;
		public List<ShpBox> boxs;
		public List<int> GetBoxIndex(VerObj obj)
		{
			var indexs =
			new List<int>();
			var dat =
			new ObjDat(obj);
            // An object without a bounding box matches no cell and gets an empty list.
            if (dat.Version.box != null)
            {
				foreach(var box in boxs)
				{
					
					// 根据包围盒判断
					var boxSortBox=new SortBox(dat.Version.box.BoxPS);

					//放大1.1
					boxSortBox.Zoom(1.1);
					
                    if(
						boxSortBox.
                     包围盒是否重叠(box.box,0.0001))
                    {
					indexs.AddRange(box.indexs);
					}
				}
            }
			return indexs;
		}
		public void AddShp(VerObj obj,int i)
		{
			var dat =
			new ObjDat(obj); //取得物体中点，可用于判定边界;
            Point3d2 ps=dat.Version.ps[0];
		if(dat.Version.box!=null)
		{
			 ps= 
			  dat.Version.box.CenV3d;
		}
            //得到网格中点
            int fromx=
            (int)(ps.x/索引网格大小)*索引网格大小;
            // Truncation snaps the center to a cell corner: with a cell size of 100, a center at
            // (250, 130) gives a cell from (200, 100) to (300, 200).
            int fromy=
            (int)(ps.y/索引网格大小)*索引网格大小;

            bool isok=true;
            foreach(var box in boxs)
            {
            if(box.box.是否包含(ps))
             {
                 //典型判定
                  box.indexs.Add(i);
                  
                   isok=false;
                    break ; 
            	}		
            }

        if(isok)
        {
        ShpBox _box=
            new ShpBox(new SortBox(new Point3d2[]{
            new Point3d2(fromx,fromy),
            new Point3d2(fromx+索引网格大小,fromy+索引网格大小),
            }));
            
            _box.indexs.Add(i);
            boxs.Add(_box);

        }
    }
}
public class ShpBox
{
    public SortBox box;
    public List<int> indexs=new List<int>();
    public List<object> objs=new List<object>();
    public ShpBox(SortBox box){
        this.box=box;
    }
}
}
