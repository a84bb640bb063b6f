/*
 * Holds one tile's image together with either three byte raster bands or a float DEM, and writes
 * them to disk. SaveImage writes the whole bitmap, while SaveImage4m uses QuarterImg to cut it
 * into four equal quadrants and saves each under a name taken from the TileNameOper. Save3DS4m
 * feeds each quadrant's DEM array through SaveDem3DS into one shared Template3ds, and SaveDem
 * writes the full DEM array as raw binary. Dispose frees the bitmap and drops the other
 * references.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
namespace LanveRix.Raster
{
    /// <summary>
    /// 该类表示数据集合，比如DEM或者纹理，矢量图未处理 4m一块
    /// </summary>
    public class TileDat:IDisposable
    {
        /// <summary>
        /// Owned by this tile: Dispose disposes it, and every save method reads it or the DEM
        /// without a null check.
        /// </summary>
        public  Bitmap bitMap;
        /// <summary>
        /// Only the RGB constructor fills this; in the other constructors it stays null.
        /// </summary>
        public List<RasterStruct<byte>> RasterList;
        /// <summary>
        /// Save3DS4m and SaveDem dereference this, so they need a tile built with the DEM
        /// constructor.
        /// </summary>
        public  RasterStruct<float> Dem;
        /// <summary>
        /// 缺省构造函数
        /// </summary>
        public TileDat()
        {
            // RasterList is left null here as well.
            Dem = null;
            this.bitMap = null;
        }
        /// <summary>
        /// 构造处理后的栅格数据 图片加rgb波段
        /// </summary>
        /// <param name="bitMap">4x4m范围</param>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        public TileDat(Bitmap bitMap, RasterStruct<byte> r, RasterStruct<byte> g, RasterStruct<byte> b)
        {
            this.bitMap = bitMap;
            // Bands are stored in r, g, b order, so index 0 is red, 1 green and 2 blue.
            RasterList = new List<RasterStruct<byte>>();
            RasterList.Add(r);
            RasterList.Add(g);
            RasterList.Add(b);
        }
        /// <summary>
        /// 构造纹理和DEM类
        /// </summary>
        /// <param name="bitMap"></param>
        /// <param name="Dem"></param>
        public TileDat(Bitmap bitMap, RasterStruct<float> Dem)
        {
            // RasterList stays null for a texture-plus-DEM tile.
            this.Dem = Dem;
            this.bitMap=bitMap;
        }
        /// <summary>
        /// 存纹理
        /// </summary>
        /// <param name="SaveUrl">要保存的路径</param>
        public bool SaveImage(string SaveUrl,ImageFormat imageFormat)
        {
            // The folder derived from SaveUrl is created when it is missing, and a failed creation
            // returns false before anything is written.
            string Url = CoreSYS.OSEnvironment.GetDir(SaveUrl);
            if (!System.IO.Directory.Exists(Url))
            {
                if (!CoreSYS.OSEnvironment.CreateDirectory(Url))
                {
                    return false;
                }
            }
            // Exceptions from Save are not caught here, unlike in SaveImage4m.
            bitMap.Save(SaveUrl, imageFormat);
            return true;
        }
        /// <summary>
        /// 保存四分之一的图片
        /// </summary>
        /// <param name="SaveUrl">最终要保存的路径</param>
        /// <param name="imageFormat">格式</param>
        /// <param name="imageExtension">扩展名</param>
        /// <param name="tName">栅格文件名</param>
        /// <returns></returns>
        public bool SaveImage4m(string SaveUrl, ImageFormat imageFormat, string imageExtension, TileNameOper tName)
        {
            try
            {
                
                Bitmap topLeft, topRight, botLeft, botRight;
                string Url = null;
                // Here SaveUrl is the target folder itself, and it is passed to CreateDirectory
                // without an existence check.
                if (!CoreSYS.OSEnvironment.CreateDirectory(SaveUrl))
                {
                    return false;
                }
                QuarterImg(bitMap, out topLeft, out topRight, out botLeft, out botRight);
                // Example: topLeftName "A" and extension ".png" give SaveUrl/A.tdf.png. An
                // existing file is kept, not overwritten, although the quadrant has still been
                // built.
                Url = SaveUrl + "/" + tName.topLeftName + ".tdf" + imageExtension;
                if (!File.Exists(Url))
                {
                    topLeft.Save(Url, imageFormat);
                }
                Url = SaveUrl + "/" + tName.topRightName + ".tdf" + imageExtension;
                if (!File.Exists(Url))
                {
                    topRight.Save(Url, imageFormat);
                }
                Url = SaveUrl + "/" + tName.botLeftName + ".tdf" + imageExtension;
                if (!File.Exists(Url))
                {
                    botLeft.Save(Url, imageFormat);
                }
                Url = SaveUrl + "/" + tName.botRightName + ".tdf" + imageExtension;
                if (!File.Exists(Url))
                {
                    botRight.Save(Url, imageFormat);
                }
                // The quarters are disposed only on the success path; any exception skips this and
                // returns false from the catch.
                topLeft.Dispose();
                topRight.Dispose();
                botLeft.Dispose();
                botRight.Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 将大图片分割成4小张
        /// </summary>
        /// <param name="codeImg">要分割的图片</param>
        /// <param name="topLeft">左上</param>
        /// <param name="topRight">右上</param>
        /// <param name="botLeft">左下</param>
        /// <param name="botRight">右下</param>
        public void QuarterImg(Bitmap codeImg,out Bitmap topLeft,out Bitmap topRight,out Bitmap botLeft,out Bitmap botRight)
        {
            // Integer halving drops a trailing row or column: a width of 257 gives w = 128, so the
            // loop stops at column 256 and column 256 is never copied.
            int w, h;
            Color p;
            //分割矩阵的宽
            w = codeImg.Width / 2;
            //分割矩阵的高
            h = codeImg.Height / 2;
            //分割矩阵新建Bitmap图片
             topLeft = new Bitmap(w, h, PixelFormat.Format32bppArgb);
             topRight = new Bitmap(w, h, PixelFormat.Format32bppArgb);
             botLeft = new Bitmap(w, h, PixelFormat.Format32bppArgb);
             botRight = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            //循环分割图片
            for(int i=0;i<w*2;i++)
            {
                for (int j = 0; j < h * 2; j++)
                {
                    //记录每一个像素点的颜色值
                    p = codeImg.GetPixel(i, j);
                    // Each pixel lands in exactly one quadrant, shifted by w or h. With w = h =
                    // 128, pixel (130, 5) goes to topRight at (2, 5).
                    if (i < w && j < h)
                        topLeft.SetPixel(i, j, p);
                    else if (i >=w && j < h)
                        topRight.SetPixel(i-w, j, p);
                    else if (i < w && j >= h)
                        botLeft.SetPixel(i, j-h, p);
                    else if(i>=w && j >= h)
                        botRight.SetPixel(i-w, j-h, p);

                }
            }
        }
        /// <summary>
        /// 存草图
        /// </summary>
        /// <param name="SaveUrl">要保存的路径</param>
        /// <param name="imgName">图片名称比如 XXX,需要添加扩展名 </param>
        /// <param name="t3d">模板</param>
        /// <param name="dat">生成的数据</param>
        public bool SaveDem3DS(string SaveUrl,string imgName,Template3ds t3d,float[] dat)
        {
            #region 生成3ds模型
            // The template is modified in place, so the last call's image name, object name and
            // points stay on it.
            t3d.ImgName = imgName;
            // ObjName is the first eight characters of imgName, so an imgName shorter than eight
            // characters makes Substring throw.
            t3d.ObjName = imgName.Substring(0, 8);
                t3d.pList = dat;
            #endregion
            return t3d.Save3DS(SaveUrl);
        }
        /// <summary>
        /// 存四分之一的建筑模型
        /// </summary>
        /// <param name="SavePath">模型保存的文件夹</param>
        /// <param name="t3d">模型集合</param>
        /// <param name="imageExtension">纹理扩展名</param>
        /// <param name="tName">文件名</param>
        /// <returns></returns>
        public bool Save3DS4m(string SavePath,Template3ds t3d,string imageExtension,TileNameOper tName)
        {
            // The texture name matches the file SaveImage4m writes (name + ".tdf" + extension),
            // which ties each model to its quadrant image.
            SaveDem3DS(SavePath + @"\" + tName.topLeftName + ".3ds", tName.topLeftName + ".tdf" + imageExtension, t3d, Dem.topLeftDat);
            SaveDem3DS(SavePath + @"\" + tName.topRightName + ".3ds", tName.topRightName + ".tdf" + imageExtension, t3d, Dem.topRightDat);
            SaveDem3DS(SavePath + @"\" + tName.botLeftName + ".3ds", tName.botLeftName + ".tdf" + imageExtension, t3d, Dem.botLeftDat);
            SaveDem3DS(SavePath + @"\" + tName.botRightName + ".3ds", tName.botRightName + ".tdf" + imageExtension, t3d, Dem.botRightDat);
            // True is returned whatever the four SaveDem3DS calls reported.
            return true;
        }
        /// <summary>
        /// 存dem
        /// </summary>
        /// <param name="SaveUrl"></param>
        /// <returns></returns>
        public bool SaveDem(string SaveUrl)
        {
            Stream s;
            BinaryWriter bw;
            #region 存dem高程
            string Url = CoreSYS.OSEnvironment.GetDir(SaveUrl);
            if (!System.IO.Directory.Exists(Url))
            {
                if (!CoreSYS.OSEnvironment.CreateDirectory(Url))
                {
                    return false;
                }
            }
            // FileMode.Create replaces any existing file at SaveUrl.
            s = File.Open(SaveUrl, FileMode.Create);
            bw = new BinaryWriter(s);
            // Values are written back to back in array order, with no header or size prefix.
            for (int  i = 0; i < Dem.dat.Length; i++)
            {
                bw.Write(Dem.dat[i]);
            }
            // The writer is closed before the stream it wraps. An exception during writing leaves
            // both open.
            bw.Close();
            s.Close();
            #endregion
            return true;
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // The bitmap is disposed but the field is not cleared, so it must not be used after
            // Dispose.
            if (bitMap != null)
            {
              bitMap.Dispose();        
            }
            if (Dem != null)
            {
                Dem = null;
            }
            if (RasterList != null)
            {
                // Clearing the list only removes the band references; the bands themselves are not
                // disposed here.
                RasterList.Clear();
            }
            RasterList = null;
        }
    }
}
