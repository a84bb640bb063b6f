/*
 * Cuts a raster image (DOM) and its elevation data (DEM) into a multi-level tile pyramid on one
 * low-priority background thread, and can resume after an interruption. InitPyramid opens both
 * datasets and starts the worker. The worker first plans the levels and tiles with
 * ComputeTilePyConfigure, then goes through the planned tiles with cuttDom and cuttDem. The plan
 * (TileConfig.xml) and the progress record (schedule.pyr) are kept in the pyramid folder. When
 * both can be read back, the plan is reused and cutting continues from the saved level and tile
 * index.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using CoreSYS;
using OSGeo.OGR;

namespace LanveRix.Raster
{
    /// <summary>
    /// 金字塔切片顺序调度模型
    /// 按原始遥感数据大小生成多层级的切片金字塔
    /// </summary>
    public class TilePyramid : TaskSchedule
    {
        /// <summary>
        /// Per-level tile arrays: index i is pyramid level i, either read from TileConfig.xml or
        /// computed fresh.
        /// </summary>
        private TilePyamidConfig tilePyConf;
        public RasterDat rasterDat;
        /// <summary>
        /// Tile edge length in degrees at level 0; each further level halves it (36, 18, 9, ...).
        /// </summary>
        private double curCoorSize;
        /// <summary>
        /// Pixels per image tile edge, the same at every level.
        /// </summary>
        private int curTileSize;
        /// <summary>
        /// Grid points per edge for terrain (3DS) tiles; cuttDem writes it into the tile before
        /// reading the DEM.
        /// </summary>
        private int curDemTileSize;

        /// <summary>
        /// Holds the open error of whichever dataset failed in InitPyramid.
        /// </summary>
        public string error;
        //数据管理员
        public DatasetOperate Dop;
        public DatasetOperate Dop_dem;
        private TerrainOperate TOp;
        private Template3ds Tp;
        /// <summary>
        /// 切片状态，0：未切片；1：正在切片
        /// </summary>
        public int TileCuttingState = 0;

        public Thread WorkerThread;

        private Stopwatch rrw_sw;
        /// <summary>
        /// Running average of milliseconds per tile, used for the remaining-time estimate; 0 means
        /// no tile has been timed yet.
        /// </summary>
        private long timeUse;
        /// <summary>
        /// 终止工作线程
        /// </summary>
        private bool abortThread;
        /// <summary>
        /// 金字塔：0级瓦片36度，影像瓦片512像素（存为四张256的小图），地形瓦片41点
        /// </summary>
        public TilePyramid(RasterDat rasterDat)
        {
            this.rasterDat = rasterDat;
            curCoorSize = 36.0;
            curTileSize = 512;
            curDemTileSize = 41;
            rrw_sw = new Stopwatch();
            taskName = rasterDat.Name;
        }
        /// <summary>
        /// 初始化金字塔类参数
        /// </summary>
        public void InitPyramid()
        {
            // A finished pyramid is not cut again, so no datasets are opened and no thread starts.
            if (rasterDat.isPyramid)
            {
                return;
            }

            Tp = new Template3ds();

            Dop = new DatasetOperate(rasterDat.DomFilePath, 0, 0);
            // A non-empty Error means the DOM could not be opened; the method stops before the DEM
            // and the thread are set up.
            if (Dop.Error != "")
            {
                error = Dop.Error;
                return;
            }
            Dop_dem = new DatasetOperate(rasterDat.DemFilePath, 0, 0);
            if (Dop_dem.Error != "")
            {
                error = Dop_dem.Error;
                return;
            }
            
            // The terrain operator wraps the DEM dataset; cuttDem and the DEM thumbnail read
            // through it.
            TOp = new TerrainOperate(Dop_dem);

            // Only state 0 creates a thread, so a call made while cutting (state 1) starts no
            // second worker.
            if (TileCuttingState == 0)
            {
                //线程初始化
                WorkerThread = new Thread(DoTileCutting);
            }
            else
                return;

            WorkerThread.Name = "RasterTileCutting--" + rasterDat.Name;
            // As a background thread it does not keep the process alive, and lowest priority
            // yields CPU to other work.
            WorkerThread.IsBackground = true;
            WorkerThread.Priority = ThreadPriority.Lowest;

            TileCuttingState = 1;
            WorkerThread.Start();
        }


        /// <summary>
        /// 切片任务线程
        /// </summary>
        private void DoTileCutting()
        {
            // Planning must come first because the cutting loop reads tilePyConf and schedule,
            // which this call loads or sets.
            ComputeTilePyConfigure();

            //开始金字塔切片并保存相应数据
            Cutting_CserDEM();

            // Reached only when the loop returns; if the thread is aborted the flag stays false,
            // so a later InitPyramid starts again and resumes from the saved schedule.
            rasterDat.isPyramid = true;
        }
        /// <summary>
        /// 保存切片任务统计信息
        /// </summary>
        public void saveSchedule()
        {
            XmlIO<Schedule>.ObjToXml(schedule, rasterDat.Pyramid + "\\schedule.pyr");        
        }
        /// <summary>
        /// 读取切片计划表
        /// 存在返回真，反之答复假
        /// </summary>
        /// <returns></returns>
        public bool readSchedule()
        {
            schedule = XmlIO<Schedule>.XmlToObj(rasterDat.Pyramid + "\\schedule.pyr");
            // A zero task count counts as no usable schedule and makes ComputeTilePyConfigure
            // rebuild the plan.
            if (schedule.task_cout ==0)
                return false;
            return true;        
        }
        
        public bool readTileConfig()
        {
            tilePyConf = XmlIO<TilePyamidConfig>.XmlToObj(rasterDat.Pyramid + "\\TileConfig.xml");
            if (tilePyConf.list == null)
                return false;
            return true;
        }
        /// <summary>
        /// 计算切片配置
        /// </summary>
        private void ComputeTilePyConfigure()
        {
            bool b = readTileConfig();
            bool bb = readSchedule();
            // The saved plan is reused only when both files read back; otherwise the plan is
            // rebuilt and the schedule reset to level 0, tile 0.
            if (b && bb)
                return;

            //临时创建一个保存所有切片信息的List
            var lstOfTileStrList = new System.Collections.Generic.List<System.Collections.Generic.List<TileStruct>>();
            double coorSize = curCoorSize;
            double coorPixel = 0;
            task_cout = 0;
            // At most 17 levels (0 to 16); each pass lists the tiles covering the data at the
            // current size, then halves the size for the next level.
            for (int i = 0; i <= 16; i++)
            {
                var tileList = Dop.GetTileList(coorSize, curTileSize);
                lstOfTileStrList.Add(tileList);
                task_cout += tileList.Count;
                coorSize = coorSize * 0.5;
                // Degrees per pixel of this level's tiles, e.g. 36 degrees over 512 pixels gives
                // about 0.0703. Once the data's own pixels are coarser in both latitude and
                // longitude, a finer level adds no detail, so the loop stops after keeping this
                // level.
                coorPixel = tileList[0].CoorSize / tileList[0].PixeSize;
                if (Math.Abs(Dop.dataConf.latPixel) > coorPixel
                    && Math.Abs(Dop.dataConf.LonPixel) > coorPixel)
                    break;
            }

            tilePyConf = new TilePyamidConfig();
            tilePyConf.list = new TilePyList[lstOfTileStrList.Count];

            // The nested lists are copied into arrays, the form written to TileConfig.xml.
            for (int i = 0; i < lstOfTileStrList.Count; i++)
            {
                tilePyConf.list[i] = new TilePyList();
                tilePyConf.list[i].tileList = new TileStruct[lstOfTileStrList[i].Count];
                for (int j = 0; j < lstOfTileStrList[i].Count; j++)
                {
                    tilePyConf.list[i].tileList[j] = lstOfTileStrList[i][j];
                }
            }

            // A fresh schedule starts at level 0, tile 0, with nothing done and task_cout equal to
            // the tile total of all levels.
            schedule = new Schedule();
            schedule.task_cout_p = 0;
            schedule.level = 0;
            schedule.p = 0;
            schedule.task_cout = task_cout;
            XmlIO<TilePyamidConfig>.ObjToXml(tilePyConf, rasterDat.Pyramid + "\\TileConfig.xml");
            saveSchedule();

            // Dataset settings, DEM settings and the RasterDat itself are saved beside the tiles,
            // then the two preview images.
            XmlIO<DataConfig>.ObjToXml(Dop.dataConf, rasterDat.Pyramid + "\\DataConfig.xml");
            XmlIO<DataConfig>.ObjToXml(TOp.Dop.dataConf,
                                                                          rasterDat.Pyramid + "\\DataConfig_DEM.xml");
            XmlIO<RasterDat>.ObjToXml(rasterDat, rasterDat.Pyramid + "\\props.xml");
            saveTumbnail();
        }

        private void saveTumbnail()
        {
            // The preview is fitted within 1024 x 1024 and the whole extent from (lat1, lon1) to
            // (lat2, lon2) is drawn into it.
            SizeF siz = Dop.GetDrawSizeF(1024, 1024);
            object o = Dop.ReadRasterBitmap(Dop.dataConf.lat1, Dop.dataConf.lon1,
                         Dop.dataConf.lat2, Dop.dataConf.lon2,
                         (int)siz.Width,
                         (int)siz.Height);
            ((TileDat) o).bitMap.Save(rasterDat.Pyramid + "/imgthumb.png",
                                      ImageFormat.Png);
            ((TileDat) o).Dispose();
            // The DEM preview is sized and drawn the same way from the terrain operator's dataset.
            siz = (SizeF)TOp.Dop.GetDrawSize(1024, 1024);
            //从DEM文件中创建
            var tileDat = TOp.ReadRasterDEM(
                TOp.Dop.dataConf.lat1,
                TOp.Dop.dataConf.lon1,
                TOp.Dop.dataConf.lat2,
                TOp.Dop.dataConf.lon2,
                (int)siz.Width, (int)siz.Height);
            tileDat.bitMap.Save(rasterDat.Pyramid + "/demthumb.png",
                ImageFormat.Png);
            tileDat.Dispose();
        }
        /// <summary>
        /// 多线程
        /// </summary>
        private void Cutting_CserDEM()
        {
            int jd = 0;      //任务进度
            bool is_breakpoint = false;
            int tilecount_p = 0;
            long timeS;
            long timeE;
            int level;
            TileStruct[] tslist;

            rrw_sw.Start();
            task_cout_p = 1;
            // The first pass only restores jd, the done count and the total from the schedule, so
            // a resumed run continues at the saved tile; this happens once, on the starting level,
            // and later levels begin at tile 0.
            is_breakpoint = true;
            tilecount_p = 0;

            for (level = schedule.level; level < tilePyConf.list.Length; level++)
            {
                schedule.level = level;
                tslist = tilePyConf.list[level].tileList;
                jd = 0;

                while (jd < tslist.Length)
                {
                    if (is_breakpoint)
                    {
                        jd = schedule.p;
                        task_cout_p = schedule.task_cout_p;
                        task_cout = schedule.task_cout;
                        is_breakpoint = false;
                        continue;
                    }

                    timeS = rrw_sw.ElapsedMilliseconds;
                    TileStruct ts = tslist[jd];
                    cuttDom(ts, level);
                    cuttDem(ts, level);
                    timeE = rrw_sw.ElapsedMilliseconds;
                    // Each new duration is averaged with the previous value: 400 ms then 200 ms
                    // gives 300, and a further 100 ms gives 200.
                    if (timeUse == 0)
                        timeUse = timeE - timeS;
                    else
                        timeUse = (timeUse + timeE - timeS) / 2;

                    // Remaining time is the tiles still to do times the average; task_jdt is the
                    // done fraction, e.g. 250 of 1000 gives 0.25.
                    task_time = (task_cout - task_cout_p) * timeUse;
                    task_jdt = (float)task_cout_p / task_cout;
                    jd++;
                    // p is stored after incrementing, so it names the next tile and a resume does
                    // not repeat the finished one.
                    schedule.p = jd;

                    task_cout_p += 1;
                    schedule.task_cout_p = task_cout_p;

                    // The counter is checked before it is raised, so the schedule is first written
                    // after the 11th tile and then after every further 10 (21st, 31st, ...).
                    if (tilecount_p == 10)
                    {
                        saveSchedule();
                        tilecount_p = 0;
                    }
                    tilecount_p++;

                    // The stop flag is checked only between tiles, so the tile being written is
                    // finished first.
                    if (abortThread == true)
                        WorkerThread.Abort();
                }
            }
            // Records the final position once all levels are done.
            saveSchedule();
        }
        /// <summary>
        /// 一般金字塔模式切片--整数倍切片
        /// </summary>
        /// <param name="ts">用于保存切片左上角和右下角点（切片）</param>
        /// <param name="level">切片级数</param>
        public void cuttDom(TileStruct ts, int level)
        {
            string path;
            TileNameOper tileOp = null;

            // The format string has only {0} and {1}, so the folder is level/lonRow and latColumn
            // is not part of the path.
            path = string.Format("{0}/{1}", level, ts.lonRow.ToString(), ts.latColumn.ToString());
            // The name helper turns row and column into the four quadrant file names (top/bottom,
            // left/right) the tile is stored as.
            tileOp = new TileNameOper(ts.lonRow, ts.latColumn);

            // The tile is skipped when savebefore reports that its quadrant files are already
            // present.
            if (savebefore(rasterDat.Pyramid + @"\" + path, tileOp, "{0}.png") == false)
                return;
            TileDat tileDat = Dop.ReadRasterBitmap(ts);
            tileDat.SaveImage4m(rasterDat.Pyramid + "/" + path, ImageFormat.Png, "{0}.png", tileOp);
            tileDat.Dispose();
        }

        /// <summary>
        /// 保存前进行判断
        /// </summary>
        /// <param name="path"></param>
        /// <param name="tilename"></param>
        /// <param name="format"></param>
        private bool savebefore(string path, TileNameOper tilename, string format)
        {
            string f1, f2, f3, f4;
            // Each path is folder, quadrant name, a dot, then the format text appended exactly as
            // given.
            f1 = path + @"\" + tilename.topRightName + "." + @format;
            f2 = path + @"\" + tilename.topLeftName + "." + @format;
            f3 = path + @"\" + tilename.botLeftName + "." + @format;
            f4 = path + @"\" + tilename.botRightName + "." + @format;
            // False only when all four exist; a single missing quadrant makes the whole tile be
            // written again.
            if (File.Exists(f2) && File.Exists(f1) && File.Exists(f3) && File.Exists(f4))
                return false;
            return true;
        }

        /// <summary>
        /// 一般金字塔模式切片--整数倍切片
        /// </summary>
        /// <param name="ts">用于保存切片左上角和右下角点（切片）</param>
        /// <param name="level">切片级数</param>
        public void cuttDem(TileStruct ts, int level)
        {
            string path = null;
            TileNameOper tileOp = null;

            path = string.Format("{0}/{1}", level, ts.lonRow.ToString(), ts.latColumn.ToString());
            tileOp = new TileNameOper(ts.lonRow, ts.latColumn);

            // The DEM image is written only for tiles whose IsInclude is false; the terrain model
            // below is checked for every tile.
            if (ts.IsInclude == false)
            {
                if (savebefore(rasterDat.Pyramid + @"\" + path, tileOp, ".png"))
                {
                    TileDat tileDat = TOp.ReadRasterDEM4m(ts);
                    tileDat.SaveImage4m(rasterDat.Pyramid + "/" + path, ImageFormat.Png, ".png", tileOp);
                    tileDat.Dispose();
                }
            }

            if (savebefore(rasterDat.Pyramid + @"\" + path, tileOp, "3DS"))
            {
                // Set after the image read above, so the image uses the tile's own pixel size and
                // only the 3DS mesh uses 41 points.
                ts.PixeSize = curDemTileSize;
                TileDat tileDat4m = TOp.ReadRasterDEM4m(ts);
                // Tp, created once in InitPyramid, is the template used to write the 3DS files.
                tileDat4m.Save3DS4m(rasterDat.Pyramid + @"\" + path, Tp, "{0}.png", tileOp);
                tileDat4m.Dispose();
            }

        }



        public void StopPyramid()
        {
        }

        public void PlayPyramid()
        {
        }
        /// <summary>
        /// 释放非托管资源
        /// </summary>
        public void Dispose()
        {
            // Raises the flag first; the worker thread stops after the tile it is currently
            // writing, and the datasets are released only once it has ended.
            abortThread = true;
            // Joining from the worker itself would wait forever, so that case is skipped.
            if (WorkerThread != null && WorkerThread != Thread.CurrentThread)
                WorkerThread.Join();
            if (Dop != null)
            {
                Dop.Dispose();
            }
            if (TOp != null)
            {
                TOp.Dispose();
            }
        }
    }
}
