/*
 * Cuts a source image and a terrain dataset into a pyramid of image tiles and 3DS terrain tiles on
 * a background thread, halving the tile span at each level until the tiles get finer than the
 * source pixels. StartCutting launches DoCut, which opens both datasets, walks the tile list of
 * each level and saves an image and a terrain file per tile. Progress and status reach subscribers
 * through EventMessage, raised on the worker thread. OverCutting, Suspend and Resume steer the
 * running work through TileCuttingState and the stop flag.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using OSGeo.OGR;
using OSGeo.OSR;
using OSGeo.GDAL;


namespace LanveRix.Raster
{
    public class TileCutting
    {
        public string LinkPath;
        public string SavePath;
        private string imgSrcPath;	//原始图像数据
        private string dataSrcPath;	//地形数据

        public DatasetOperate Dop;
        private TerrainOperate ter;
        /// <summary>
        /// Built once in the constructor and passed to every Save3DS4m call, so all terrain tiles
        /// share one template.
        /// </summary>
        private Template3ds templet;

        public ImageFormat imageFormat;
        public string imageExtension;
        /// <summary>
        /// Stays 0 until the first StartCutting run. DoCut sets it to 1 only after both datasets
        /// are open, and Suspend and Resume switch between 1 and 4.
        /// </summary>
        public int TileCuttingState;		// 1 表示正在进行切片 3 表示正常中止 4 挂起
        public Thread WorkerThread;

        public delegate void EventPaceMessHandler(TileStruct tileStrut, string type);
        private EventPaceMessHandler EventMessEvent;					// 消息传递事件
        public event EventPaceMessHandler EventMessage
        {
            // Lock-free add: combine with a snapshot of the field, then CompareExchange stores the
            // result only if the field still holds that snapshot. Otherwise the loop retries with
            // the newer value, so concurrent subscriptions are not lost.
            add
            {
                EventPaceMessHandler eventhandle = EventMessEvent;
                EventPaceMessHandler snapshot;
                do
                {
                    snapshot = eventhandle;
                    EventPaceMessHandler combined = (EventPaceMessHandler)
System.Delegate.Combine(snapshot, value);
                    eventhandle = System.Threading.Interlocked.CompareExchange<EventPaceMessHandler>(
ref EventMessEvent, combined, snapshot);
                }
                while (eventhandle != snapshot);
            }
            // Same compare-and-retry loop as add, with Delegate.Remove in place of Combine.
            remove
            {
                EventPaceMessHandler eventhandle = EventMessEvent;
                EventPaceMessHandler snapshot;
                do
                {
                    snapshot = eventhandle;
                    EventPaceMessHandler remaining = (EventPaceMessHandler)
System.Delegate.Remove(snapshot, value);
                    eventhandle = System.Threading.Interlocked.CompareExchange<EventPaceMessHandler>(
ref EventMessEvent, remaining, snapshot);
                }
                while (eventhandle != snapshot);
            }
        }
        /// <summary>
        /// Read only in the level loop's condition, so a stop request lets the current level finish
        /// before the loop exits.
        /// </summary>
        private bool _bOverCut = false;				// 是否中止切片

        /// <summary>
        /// 切片任务：影像、地形数据，保存目录，瓦片图片格式和扩展名
        /// </summary>
        public TileCutting(string imgSrcPath, string dataSrcPath, string savePath, ImageFormat imageFormat, string imageExtension)
        {
            this.imgSrcPath = imgSrcPath;
            this.dataSrcPath = dataSrcPath;
            SavePath = savePath;
            this.imageFormat = imageFormat;
            this.imageExtension = imageExtension;
            templet = new Template3ds();
        }

        /**********************************************************************/
        /*
        /*               公共函数
        /*
        /**********************************************************************/

        /**********************************************************************/
        /// <summary>
        /// 主切片函数，开始切片
        /// </summary>
        public void StartCutting()
        {
            // Only a fresh object starts a worker. After a stop (3) or while cutting, calling this
            // again does nothing.
            if (TileCuttingState == 0)
            {
                WorkerThread = new Thread(new ThreadStart(DoCut));
                WorkerThread.Name ="TileCutting" + imgSrcPath;
                WorkerThread.IsBackground = true;
                // A background thread does not keep the process alive after the foreground threads
                // exit.
                WorkerThread.Priority = ThreadPriority.Highest;
                WorkerThread.Start();
            }
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        private void OnEventMessage(TileStruct tileStrut, string type)
        {
            // Runs on the worker thread, so Windows Forms handlers must marshal back to the UI
            // thread themselves.
            if (EventMessEvent != null)
            {
                EventMessEvent.Invoke(tileStrut, type);
            }
        }

        /**********************************************************************/
        /// <summary>
        /// 切片函数，在每一层金字塔中切分图像和数据
        /// </summary>
        private void DoCut()
        {
            int lev;						// 当前的分级
            double dEach;					// 图像，地形每一块的宽度
            double error;					// 分片边角值误差值
            int tileSize;
            int demSize;
            List<TileStruct> ts;			// 当前文件夹下数据块的集合
            TileDat img = null;
            TileDat fmdata = null;
            TileStruct ttile = null;
            bool reached = false;

            // Status messages pass a null tile and a fixed code. Per-tile messages pass the tile
            // and a file path instead.
            OnEventMessage(null, "IMAGE_OPEN");
            Dop = new DatasetOperate(imgSrcPath, 0d, 0d);
            OnEventMessage(null, "TERRAIN_OPEN");
            ter = new TerrainOperate(new DatasetOperate(dataSrcPath, 0d, 0d));
            OnEventMessage(null, "CUT_START");
            TileCuttingState = 1;
            // Tile span for level 0. The loop halves it at each level, so level 1 uses
            // 0.0087890625 and level 2 uses 0.00439453125.
            dEach = 0.017578125;
            tileSize = 512;
            demSize = 41;

            // 如果当前分级下，数据片的大小，即图像数据的大小大于误差值 就结束分片
            for (lev = 0; !_bOverCut && !reached; lev++, dEach *= 0.5)
            {
                ts = Dop.GetTileList(dEach, tileSize);
                img = null;
                fmdata = null;
                ttile = null;

                // 枚举当前层次的数据集
                for (int j = 0; j < ts.Count; j++)
                {
                    ttile = ts[j];
                    // Extent covered by one output pixel. With CoorSize 0.017578125 and PixeSize
                    // 512 this is about 3.43e-5. When both source pixel sizes are larger, the
                    // source cannot fill this level, so cutting ends. Tiles of this level that
                    // were already written are kept.
                    error = ttile.CoorSize / ttile.PixeSize;
                    if (Math.Abs(Dop.dataConf.latPixel) > error && Math.Abs(Dop.dataConf.LonPixel) > error)
                    {
                        reached = true;
                        break;
                    }
                    TileNameOper zonop = new TileNameOper(ttile.lonRow, ttile.latColumn);
                    string str = String.Format("Width={0}Longitude={1}Latitude={2}", lev, ttile.lonRow.ToString(), ttile.latColumn.ToString());

                    // Releases the previous tile's bitmaps before this tile's are read.
                    if (img != null)
                    {
                        img.Dispose();
                    }
                    if (fmdata != null)
                    {
                        fmdata.Dispose();
                    }
                    img = Dop.ReadRasterBitmap(ttile);

                    // Only tiles whose IsInclude flag is false get their black pixels filled from
                    // the DEM rendering.
                    if (!ttile.IsInclude)
                    {
                        TileDat fm = ter.ReadRasterDEM(ttile);
                        BitmapData bData = img.bitMap.LockBits(new Rectangle(0, 0, img.bitMap.Width, img.bitMap.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                        BitmapData bDataDat = fm.bitMap.LockBits(new Rectangle(0, 0, fm.bitMap.Width, fm.bitMap.Height)
                            , ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                        unsafe
                        {
                            byte* pJpg = (byte*)bData.Scan0.ToPointer();			//获取原始JPEG的首地址
                            byte* pDatScan0 = (byte*)bDataDat.Scan0.ToPointer();	//获取DEM图像BITMAP的首地址
                            // The pointers move 3 bytes per pixel and skip no row padding. This
                            // relies on Stride equalling Width*3, which holds for 512-pixel rows
                            // (1536 bytes), and on the DEM bitmap being at least as large as the
                            // image.
                            for (int i = 0; i < bData.Height; i++)
                            {
                                for (int n = 0; n < bData.Width; n++)
                                {
                                    // 黑色像素用DEM图像的颜色填充
                                    if (pJpg[0] == 0 && pJpg[1] == 0 && pJpg[2] == 0)
                                    {
                                        pJpg[0] = pDatScan0[0];
                                        pJpg[1] = pDatScan0[1];
                                        pJpg[2] = pDatScan0[2];
                                    }
                                    pJpg += 3;
                                    pDatScan0 += 3;
                                }
                            }
                        }
                        ///释放内存
                        img.bitMap.UnlockBits(bData);
                        // Both bitmaps must be unlocked before the image is saved. The DEM bitmap
                        // served only as a fill source and is disposed here.
                        fm.bitMap.UnlockBits(bDataDat);
                        fm.Dispose();
                    }

                    // For level 2, row 5 and column 7, str is "Width=2Longitude=5Latitude=7".
                    string imgDirPath = SavePath + "/" + str;
                    img.SaveImage4m(imgDirPath, imageFormat, imageExtension, zonop);

                    string dataDirPath = SavePath + str + @"\dat.3ds";
                    // Changes the tile to a 41-sample grid for the terrain read. The error check
                    // for this tile already ran with the image pixel size.
                    ttile.PixeSize = demSize;
                    fmdata = ter.ReadRasterDEM4m(ttile);
                    fmdata.Save3DS4m(imgDirPath, templet, imageExtension, zonop);
                    // For per-tile messages, the type argument carries the terrain path rather
                    // than a status code.
                    OnEventMessage(ttile, dataDirPath);
                }
            }

            ///结束处理函数
            OnEventMessage(null, "THE END");
            // Reached after a normal finish or a stop, so both datasets are released either way.
            Dop.Dispose();
            ter.Dispose();
        }

        /// <summary>
        /// 中止切片
        /// </summary>
        public void OverCutting()
        {
            // Only raises the flag and does not wait for the worker. The state shows 3 at once,
            // even while the current level is still being written.
            _bOverCut = true;
            TileCuttingState = 3;
        }

        /// <summary>
        /// 挂起线程
        /// </summary>
        public void Suspend()
        {
            // Acts only while cutting (1). Resume acts only from the suspended state (4), so
            // unmatched calls do nothing.
            if (TileCuttingState == 1)
            {
                WorkerThread.Suspend();
                TileCuttingState = 4;
            }
        }

        /// <summary>
        /// 恢复线程
        /// </summary>
        public void Resume()
        {
            if (TileCuttingState == 4)
            {
                WorkerThread.Resume();
                TileCuttingState = 1;
            }
        }

        /// <summary>
        /// 资源释放
        /// </summary>
        public void Dispose()
        {
            // Releases only the image dataset.
            Dop.Dispose();
        }
    }
}
