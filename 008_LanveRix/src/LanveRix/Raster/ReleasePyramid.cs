/*
 * Builds a released tile set from several source tile pyramids on a lowest-priority background
 * thread, with progress that can be resumed. initRelease starts the thread, which calls
 * updatePyramidingInfo. That method either reloads ReleaseList.xml and schedule.xml from the
 * output folder or calls makeReleaseList to rebuild them from each source's XML files. It then
 * walks every release tile. A tile that one source fully covers is copied, while the others are
 * merged pixel by pixel across sources with MergeImage. The shared schedule object holds the
 * current level and tile index and is written back every ten tiles, so an interrupted run can pick
 * up where it stopped.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using CoreSYS;
//***发布金字塔有关....................................

namespace LanveRix.Raster
{
    /// <summary>
    /// 发布金字塔
    /// </summary>
    public class ReleasePyramid : TaskSchedule
    {
        /// <summary>
        /// 发布配置信息
        /// </summary>
        public ReleaseConfig datConfig;

        //发布输出文件的实体
        ReleaseOutConfig outConfig;
        //栅格结构的瓦片列表形式
        ReleaseList pyramidList;

        //原始数据金字塔的文件列表
        List<TilePyamidConfig> datPyramidList;
        //发布的状态标记--0-未开始 1-进行中 2-已经发布
        public int ReleaseState;
        //后台发布子线程
        public Thread WorkerThread;

        //用来对发布文件计时
        Stopwatch releaseSw = new Stopwatch();
        //保留之前耗时
        long oldtime;
        /// <summary>
        /// Set to true only after the tile loop in updatePyramidingInfo finishes; the shown code
        /// never resets it.
        /// </summary>
        public bool isSave;
        /// <summary>
        /// 初始化发布
        /// </summary>
        public void initRelease()
        {
            // IsBackground means this thread does not keep the process alive, and Lowest priority
            // makes it yield to other work; initRelease returns right after Start, and callers
            // follow progress through the inherited task fields.
            WorkerThread = new Thread(releasePyramid);
            WorkerThread.Name = "发布" + datConfig.rt.name;
            WorkerThread.IsBackground = true;
            WorkerThread.Priority = ThreadPriority.Lowest;
            // The state is set to in progress before Start, so anyone polling sees it as soon as
            // the thread exists.
            ReleaseState = 1;
            WorkerThread.Start();
        }

        /// <summary>
        ///初始化发布线程
        /// </summary>
        private void releasePyramid()
        {
            // The stopwatch must be running before generation because updatePyramidingInfo times
            // each tile from its ElapsedMilliseconds.
            this.releaseSw.Start();
            updatePyramidingInfo();
            // This is set even when updatePyramidingInfo returned at once because the release was
            // already marked finished.
            datConfig.isRelease = true;
        }

        /// <summary>
        /// 生成瓦片
        /// </summary>
        private void updatePyramidingInfo()
        {
            bool bret;
            int savecount;
            long ticktime, tick2;
            ReleaseTile curTile;
            TileNameOper tileName;
            string tilePath;
            // A release already marked finished is not generated again.
            if (datConfig.rt.isRelease) return;
            this.task_Type = "读取瓦片列表";
            // bret means the lists must be rebuilt; it turns false only when ReleaseList.xml has
            // levels and schedule.xml has a nonzero task count, otherwise makeReleaseList rewrites
            // both files and resets the schedule to zero.
            bret = true;
            if (readReleaseList())
            {
                if (readSchedule()) bret = false;
            }
            if (bret)
            {
                makeReleaseList();
            }
            this.task_Type = "生成分布瓦片";
            savecount = 0;
            // Seeding the counters from the schedule lets a resumed run count on from the tiles
            // already done instead of from zero.
            this.task_cout = schedule.task_cout;
            this.task_cout_p = schedule.task_cout_p;
            // i indexes pyramidList, whose level 0 is the source level chosen as zerLevel in
            // makeReleaseList, so the output level folder numbers are relative to that level.
            for (int i = schedule.level; i < pyramidList.level.Length; i++)
            {
                int j = 0;
                // Only the resumed level starts at schedule.p; later levels start at 0. schedule.p
                // holds the index of the last processed tile, so a resumed run begins by writing
                // that tile again.
                if (i == schedule.level) j = schedule.p;
                schedule.level = i;
                for (; j < pyramidList.level[i].tileList.Length; j++)
                {
                    ticktime = this.releaseSw.ElapsedMilliseconds;
                    curTile = pyramidList.level[i].tileList[j];
                    tileName = new TileNameOper(curTile.tile.lonRow, curTile.tile.latColumn);
                    // For release level 2, row 5, column 7 this appends "2/R5/C7/" directly to
                    // OutPath, with no separator added in between.
                    tilePath = datConfig.rt.OutPath + string.Format(@"{0}/R{1}/C{2}/", i, curTile.tile.lonRow, curTile.tile.latColumn);
                    OSEnvironment.CreateDirectory(tilePath);
                    // Sources are scanned from the highest index down and the first one holding
                    // the tile decides what happens, so later entries in treePyramidList take
                    // priority. The break after it stops the scan, and makeReleaseList keeps only
                    // tiles with at least one existing source.
                    for (int k = curTile.isExistence.Count - 1; k >= 0; k--)
                    {
                        if (curTile.isExistence[k])
                        {
                            if (curTile.isInclude[k])
                            {
                                // imgType 0 keeps PNG output with extensionless names; any other
                                // value writes JPEG files with a .jpg extension.
                                if (datConfig.rt.imgType == 0)
                                {
                                    insertTile(curTile.tilePath[k], tilePath, tileName, false);
                                }
                                else
                                {
                                    insertTile(curTile.tilePath[k], tilePath, tileName, true);
                                }
                            }
                            else
                            {
                                if (datConfig.rt.imgType == 0)
                                {
                                    insertMergeTile(curTile, k, tilePath, tileName, false, 0);
                                }
                                else
                                {
                                    insertMergeTile(curTile, k, tilePath, tileName, true, 1);
                                }
                            }
                            break;
                        }

                    }
                    // The per-tile time is averaged with the latest duration using integer
                    // division, so older tiles weigh less each step: an average of 100 ms and a 60
                    // ms tile give 80 ms.
                    tick2 = this.releaseSw.ElapsedMilliseconds;
                    if (oldtime != 0)
                        oldtime = (oldtime + tick2 - ticktime) / 2;
                    else
                        oldtime = tick2 - ticktime;
                    // Both the remaining time and the progress ratio are computed before
                    // task_cout_p is incremented, so the current tile still counts as remaining:
                    // after the first of 100 tiles the ratio is 0/100.
                    this.task_time = (this.task_cout - this.task_cout_p) * oldtime;
                    this.task_jdt = (float)(this.task_cout_p) / this.task_cout;
                    schedule.p = j;
                    this.task_cout_p++;
                    schedule.task_cout_p = this.task_cout_p;
                    // savecount is tested before it is incremented, so the first save comes after
                    // the eleventh tile and then after every tenth; nothing is saved after the
                    // loop, so a resumed run can redo up to about ten tiles.
                    if (savecount == 10)
                    {
                        saveSchedule();
                        savecount = 0;
                    }
                    savecount++;
                }
            }
            // Completion is marked only after every level has been walked.
            datConfig.rt.isRelease = true;
            isSave = true;
        }
        /// <summary>
        /// 合并各数据源的影像后插入瓦片
        /// </summary>
        /// <param name="curTile">发布瓦片</param>
        /// <param name="index">数据源序号</param>
        /// <param name="tilePath">瓦片路径</param>
        /// <param name="tileName">瓦片名称数据结构，主要是四个瓦片名称</param>
        /// <param name="isJpg">是否输出jpg</param>
        /// <param name="isZip">压缩类型</param>
        private void insertMergeTile(ReleaseTile curTile, int index, string tilePath, TileNameOper tileName, bool isJpg, int isZip)
        {
            // With PNG output tg stays empty, so the files get no extension; the encoding is
            // chosen by isJpg in MergeImage, not by the name.
            string tg = "";
            if (isJpg) tg = ".jpg";
            List<string> listtopleft = new List<string>();
            List<string> listtopright = new List<string>();
            List<string> listbotleft = new List<string>();
            List<string> listbotright = new List<string>();
            // The candidates are gathered from source index downward, skipping sources without the
            // tile and stopping after the first covering one. For example, if index 3 exists but
            // does not cover, 2 is missing and 1 covers, each list is [3, 1] and source 0 is never
            // read. Order matters because MergeImage uses the first entry as the base and fills
            // from the rest in order.
            for (int n = index; n >= 0; n--)
            {
                if (!curTile.isExistence[n]) continue;
                // The doubled braces leave a literal "{0}" in the file name, giving
                // "<sourcePath><name>.tdf{0}.png".
                listtopleft.Add(string.Format("{0}{1}.tdf{{0}}.png", curTile.tilePath[n], tileName.topLeftName));
                listtopright.Add(string.Format("{0}{1}.tdf{{0}}.png", curTile.tilePath[n], tileName.topRightName));
                listbotleft.Add(string.Format("{0}{1}.tdf{{0}}.png", curTile.tilePath[n], tileName.botLeftName));
                listbotright.Add(string.Format("{0}{1}.tdf{{0}}.png", curTile.tilePath[n], tileName.botRightName));
                if (curTile.isInclude[n]) break;
            }
            // For dataType 0, the DEM shading (.tdf.png) at the same position in source index is
            // appended as the last fallback for filling.
            if (datConfig.rt.dataType == 0)
            {
                listtopleft.Add(string.Format("{0}{1}.tdf.png", curTile.tilePath[index], tileName.topLeftName));
                listtopright.Add(string.Format("{0}{1}.tdf.png", curTile.tilePath[index], tileName.topRightName));
                listbotleft.Add(string.Format("{0}{1}.tdf.png", curTile.tilePath[index], tileName.botLeftName));
                listbotright.Add(string.Format("{0}{1}.tdf.png", curTile.tilePath[index], tileName.botRightName));
            }
            // Each of the four quadrant images is merged and written separately from its own
            // candidate list.
            MergeImage(listtopleft, string.Format("{0}{1}{2}", tilePath, tileName.topLeftName, tg), isJpg);
            MergeImage(listtopright, string.Format("{0}{1}{2}", tilePath, tileName.topRightName, tg), isJpg);
            MergeImage(listbotleft, string.Format("{0}{1}{2}", tilePath, tileName.botLeftName, tg), isJpg);
            MergeImage(listbotright, string.Format("{0}{1}{2}", tilePath, tileName.botRightName, tg), isJpg);

            // The models (.3ds) always come from source index only, and keep their .3ds name.
            // They are not merged across sources.
            insertModel(string.Format("{0}{1}.3ds", curTile.tilePath[index], tileName.topLeftName), string.Format("{0}{1}.3ds", tilePath, tileName.topLeftName), isJpg);
            insertModel(string.Format("{0}{1}.3ds", curTile.tilePath[index], tileName.topRightName), string.Format("{0}{1}.3ds", tilePath, tileName.topRightName), isJpg);
            insertModel(string.Format("{0}{1}.3ds", curTile.tilePath[index], tileName.botLeftName), string.Format("{0}{1}.3ds", tilePath, tileName.botLeftName), isJpg);
            insertModel(string.Format("{0}{1}.3ds", curTile.tilePath[index], tileName.botRightName), string.Format("{0}{1}.3ds", tilePath, tileName.botRightName), isJpg);
        }

        /// <summary>
        /// 合并多个影像，用后续影像填充首个影像的黑色像素
        /// </summary>
        /// <param name="paths">影像文件列表</param>
        /// <param name="outpath">输出文件</param>
        /// <param name="isjpg">是否输出jpg</param>
        private void MergeImage(List<string> paths, string outpath, bool isjpg)
        {
            // The streams stay open until after Save because a GDI+ Bitmap built from a stream
            // needs that stream for its whole lifetime. From insertMergeTile the list always holds
            // at least the index source, so bms[0] exists.
            Bitmap[] bms = new Bitmap[paths.Count];
            Stream[] streams = new Stream[paths.Count];
            for (int i = 0; i < paths.Count; i++)
            {
                Stream stream = File.OpenRead(paths[i]);
                bms[i] = new Bitmap(stream);
                streams[i] = stream;
            }
            // The fixed 256 by 256 walk, with i as x and j as y, requires every input to be at
            // least 256 pixels on each side, or GetPixel throws.
            for (int i = 0; i < 256; i++)
            {
                for (int j = 0; j < 256; j++)
                {
                    Color c = bms[0].GetPixel(i, j);
                    // A base pixel counts as black when every channel is at most 3, so (2,3,0) is
                    // replaced. A filler pixel qualifies when any channel is nonzero, so (0,0,1)
                    // is accepted. The first qualifying later image wins; if none qualifies the
                    // base pixel is kept, and alpha is ignored throughout.
                    if (c.R > 3 || c.G > 3 || c.B > 3) continue;
                    for (int k = 1; k < bms.Length; k++)
                    {
                        Color c2 = bms[k].GetPixel(i, j);
                        if (c2.R != 0 || c2.G != 0 || c2.B != 0)
                        {
                            bms[0].SetPixel(i, j, c2);
                            break;
                        }
                    }
                }
            }
            // Only the modified first bitmap is written, to outpath; the source files on disk are
            // not changed.
            if (isjpg)
                bms[0].Save(outpath, System.Drawing.Imaging.ImageFormat.Jpeg);
            else
                bms[0].Save(outpath, System.Drawing.Imaging.ImageFormat.Png);
            for (int i = 0; i < bms.Length; i++)
            {
                bms[i].Dispose();
                streams[i].Dispose();
            }
        }

        /// <summary>
        /// In PNG mode the file is copied byte for byte and an existing target is overwritten; in
        /// JPEG mode the image is decoded and re-encoded, so the output really is JPEG and not a
        /// renamed PNG.
        /// </summary>
        private void copyImage(string sourseFile, string objFile, bool isJpg)
        {
            if (isJpg == false)
            {
                File.Copy(sourseFile, objFile, true);
                return;
            }
            Stream fs = File.OpenRead(sourseFile);
            Bitmap bm = new Bitmap(fs);
            bm.Save(objFile, System.Drawing.Imaging.ImageFormat.Jpeg);

            bm.Dispose();
            fs.Dispose();
        }



        /// <summary>
        /// 插入mode文件
        /// </summary>
        /// <param name="sourseFile"></param>
        /// <param name="objFile"></param>
        private void insertModel(string sourseFile, string objFile, bool isJpg)
        {
            // In PNG mode the model is copied unchanged. In JPEG mode it is loaded through
            // Template3ds and saved with its ImgName set to ObjName plus ".jpg", so its image
            // reference carries the .jpg name.
            if (isJpg == false)
            {
                File.Copy(sourseFile, objFile, true);
                return;
            }
            Template3ds m3ds1 = new Template3ds(sourseFile);
            m3ds1.ImgName = m3ds1.ObjName + ".jpg";
            m3ds1.Save3DS(objFile);
            return;
        }
        /// <summary>
        /// 插入影像数据到瓦片
        /// </summary>
        /// <param name="tileDom">瓦片对应的影像</param>
        /// <param name="tilePath">瓦片路径</param>
        /// <param name="tileName">瓦片名称数据结构，主要是四个瓦片名称</param>
        /// <param name="isJpg">是否输出jpg</param>
        private void insertTile(string tileDom, string tilePath, TileNameOper tileName, bool isJpg)
        {
            // This direct copy is used when one source fully covers the tile, so no merging is
            // needed.
            string tg = "";
            if (isJpg) tg = ".jpg";

            // Sources are always read as name.tdf{0}.png (models as name.3ds); the output name gets a
            // .jpg extension only when isJpg is set.
            copyImage(tileDom + String.Format("{0}.tdf{{0}}.png", tileName.topLeftName), tilePath + String.Format("{0}{1}", tileName.topLeftName, tg), isJpg);
            copyImage(tileDom + String.Format("{0}.tdf{{0}}.png", tileName.topRightName), tilePath + String.Format("{0}{1}", tileName.topRightName, tg), isJpg);
            copyImage(tileDom + String.Format("{0}.tdf{{0}}.png", tileName.botLeftName), tilePath + String.Format("{0}{1}", tileName.botLeftName, tg), isJpg);
            copyImage(tileDom + String.Format("{0}.tdf{{0}}.png", tileName.botRightName), tilePath + String.Format("{0}{1}", tileName.botRightName, tg), isJpg);

            insertModel(tileDom + String.Format("{0}.3ds", tileName.topLeftName), tilePath + String.Format("{0}.3ds", tileName.topLeftName), isJpg);
            insertModel(tileDom + String.Format("{0}.3ds", tileName.topRightName), tilePath + String.Format("{0}.3ds", tileName.topRightName), isJpg);
            insertModel(tileDom + String.Format("{0}.3ds", tileName.botLeftName), tilePath + String.Format("{0}.3ds", tileName.botLeftName), isJpg);
            insertModel(tileDom + String.Format("{0}.3ds", tileName.botRightName), tilePath + String.Format("{0}.3ds", tileName.botRightName), isJpg);
        }
        /// <summary>
        /// 制作过程文件List
        /// </summary>
        private void makeReleaseList()
        {
            //原始数据金字塔的最大层级数
            int maxlevel = 0, minlevel, tilecount;
            double length, zerSize;
            string dom;
            bool isExist;
            DataLevel dataInfo;
            DataConfig dom1c;
            RasterDat rasterdat;
            TilePyamidConfig datPyraConfig;
            ReleaseTile curOutTile;
            TileStruct curRowTile, datTile;
            zerXY zerxy;

            // A new GUID is generated each time the list is rebuilt, so a rebuilt release gets a
            // different guid in releaseConfig.xml.
            outConfig = new ReleaseOutConfig
            {
                name = datConfig.rt.name,
                guid = Guid.NewGuid().ToString(),
                imgZipType = datConfig.rt.imgType,
                imgDataType = datConfig.rt.dataType,
                maxLat1 = datConfig.rt.maxLat1,
                maxLat2 = datConfig.rt.maxLat2,
                maxLon1 = datConfig.rt.maxLon1,
                maxLon2 = datConfig.rt.maxLon2,
                DataList = new List<DataLevel>(),
            };
            datPyramidList = new List<TilePyamidConfig>();
            // Metadata is added in source order, so the DataList index matches the treePyramidList
            // index.
            for (int i0 = 0, ie = datConfig.rt.treePyramidList.Count; i0 < ie; i0++)
            {
                dom = datConfig.rt.treePyramidList[i0];
                dataInfo = new DataLevel();
                // Each source folder must contain the DataConfig.xml and props.xml that TilePyramid
                // writes; their metadata is copied into the output config in source order.
                dom1c = CoreSYS.XmlIO<DataConfig>.XmlToObj(dom + @"\DataConfig.xml");
                rasterdat = CoreSYS.XmlIO<RasterDat>.XmlToObj(dom + @"\props.xml");
                dataInfo.name = rasterdat.Name;
                dataInfo.lat1 = dom1c.lat1;
                dataInfo.lon1 = dom1c.lon1;
                dataInfo.lat2 = dom1c.lat2;
                dataInfo.lon2 = dom1c.lon2;
                dataInfo.domName = rasterdat.DomName;
                dataInfo.domProducers = rasterdat.DomDataProducers;
                dataInfo.domTime = rasterdat.Domtime;
                dataInfo.domRemarks = rasterdat.DomRemarks;
                dataInfo.demName = rasterdat.DemName;
                dataInfo.demProducers = rasterdat.DemDataProducers;
                dataInfo.demTime = rasterdat.Demtime;
                dataInfo.demRemarks = rasterdat.DemRemarks;
                this.outConfig.DataList.Add(dataInfo);
            }
            // maxlevel is the largest level count of any source; sources with fewer levels add
            // nothing to the deeper levels through the check in the matching loop.
            for (int i0 = 0; i0 < datConfig.rt.treePyramidList.Count; i0++)
            {
                datPyraConfig = XmlIO<TilePyamidConfig>.XmlToObj(datConfig.rt.treePyramidList[i0] + @"\TileConfig.xml");
                datPyramidList.Add(datPyraConfig);
                //*******************计算出级数******
                if (datPyraConfig.list.Length > maxlevel)
                    maxlevel = datPyraConfig.list.Length;
            }

            DatasetOperate datasetOperate = new DatasetOperate(datConfig.rt.maxLat1, datConfig.rt.maxLon1, datConfig.rt.maxLat2, datConfig.rt.maxLon2);
            //每一级的图幅列表
            var tileGdbList = new List<List<TileStruct>>();
            // The grid tile size starts at 36.0 and halves per level (36, 18, 9, 4.5, …), and each
            // level's grid is asked for 256-pixel tiles over the release bounds.
            length = 36.0;
            for (int i = 0; i < maxlevel; i++)
            {
                tileGdbList.Add(datasetOperate.GetTileList(length, 256));
                length *= 0.5;
            }

            var releaseTileList = new List<List<ReleaseTile>>();
            //遍历每一级
            for (int r = 0; r < tileGdbList.Count; r++)
            {
                var levelTileList = new List<ReleaseTile>();
                //遍历同级图幅
                for (int t = 0; t < tileGdbList[r].Count; t++)
                {
                    curOutTile = new ReleaseTile(datPyramidList.Count);
                    curRowTile = tileGdbList[r][t];
                    curOutTile.tile = curRowTile;
                    isExist = false;
                    // A grid tile is matched to a source tile by row and column. Each source's
                    // flags and folder land at that source's index, and a tile that no source
                    // holds is dropped.
                    for (int y = 0; y < datPyramidList.Count; y++)
                    {
                        if (r >= datPyramidList[y].list.Length) continue;
                        for (int z = 0; z < datPyramidList[y].list[r].tileList.Length; z++)
                        {
                            datTile = datPyramidList[y].list[r].tileList[z];
                            if (datTile.latColumn != curRowTile.latColumn || datTile.lonRow != curRowTile.lonRow)
                            {
                                continue;
                            }
                            curOutTile.isExistence[y] = true;
                            curOutTile.isInclude[y] = datTile.IsInclude;
                            // The source tile path is the folder TilePyramid writes the tile into:
                            // the source folder plus /level/row/, e.g. level 3, row 12 gives "/3/12/".
                            curOutTile.tilePath[y] = string.Format(datConfig.rt.treePyramidList[y] + @"/{0}/{1}/", r, datTile.lonRow, datTile.latColumn);
                            isExist = true;
                        }
                    }
                    if (isExist) levelTileList.Add(curOutTile);
                }
                releaseTileList.Add(levelTileList);
            }

            // The zero level is the first level whose next level has more than 20 tiles, or the
            // last level. With tile counts [1, 4, 12, 40] it is level 2, zerSize becomes 9.0 and
            // levelCount is 2.
            zerSize = 36.0;
            for (minlevel = 0; minlevel < releaseTileList.Count; minlevel++)
            {
                // The short-circuit on the last level keeps minlevel + 1 inside the list.
                if ((minlevel == releaseTileList.Count - 1) || (releaseTileList[minlevel + 1].Count > 20))
                {
                    outConfig.zerSize = zerSize;
                    outConfig.zerLevel = minlevel;
                    outConfig.levelCount = releaseTileList.Count - minlevel;
                    outConfig.zerTileList = new List<zerXY>();
                    for (int i = 0, ie = releaseTileList[minlevel].Count; i < ie; i++)
                    {
                        zerxy = new zerXY();
                        zerxy.x = releaseTileList[minlevel][i].tile.latColumn;
                        zerxy.y = releaseTileList[minlevel][i].tile.lonRow;
                        this.outConfig.zerTileList.Add(zerxy);
                    }
                    break;
                }
                zerSize *= 0.5;
            }

            // Levels are copied shifted down by zerLevel, so pyramidList.level[0] is the zero
            // level and the coarser levels are left out of the release.
            pyramidList = new ReleaseList();
            pyramidList.level = new ReleaseLevel[outConfig.levelCount];
            for (int j = outConfig.zerLevel; j < releaseTileList.Count; j++)
            {
                pyramidList.level[j - outConfig.zerLevel] = new ReleaseLevel();
                pyramidList.level[j - outConfig.zerLevel].tileList = new ReleaseTile[releaseTileList[j].Count];
                for (int k = 0; k < releaseTileList[j].Count; k++)
                {
                    pyramidList.level[j - outConfig.zerLevel].tileList[k] = releaseTileList[j][k];
                }
            }
            OSEnvironment.CreateDirectory(datConfig.rt.OutPath + @"/Out/");
            // These two files are what readReleaseList reads back on a later run;
            // releaseConfig.xml is written with the ANSI writer and ReleaseList.xml with the
            // default one.
            XmlIO<ReleaseOutConfig>.ObjToXmlToANSI(outConfig, datConfig.rt.OutPath + @"/releaseConfig.xml");
            XmlIO<ReleaseList>.ObjToXml(pyramidList, datConfig.rt.OutPath + @"/ReleaseList.xml");

            // The new schedule starts at level 0, tile 0, and its total is the sum of all release
            // tiles. It is saved at once so a restart can resume; if the total is 0, readSchedule
            // returns false and the next run rebuilds.
            schedule = new Schedule();
            schedule.level = 0;
            schedule.p = 0;
            schedule.task_cout_p = 0;
            tilecount = 0;
            for (int i = 0; i < pyramidList.level.Length; i++)
            {
                tilecount += pyramidList.level[i].tileList.Length;
            }
            schedule.task_cout = tilecount;
            saveSchedule();
        }




        /// <summary>
        /// 保存发布的过程文件
        /// </summary>
        public void saveSchedule()
        {
            XmlIO<Schedule>.ObjToXml(schedule, datConfig.rt.OutPath + @"/schedule.xml");
        }

        /// <summary>
        /// 读入发布的瓦片列表
        /// </summary>
        /// <returns></returns>
        public bool readReleaseList()
        {
            // A list without levels counts as absent and forces a rebuild in updatePyramidingInfo.
            pyramidList = XmlIO<ReleaseList>.XmlToObj(datConfig.rt.OutPath + @"/ReleaseList.xml");
            if (pyramidList.level == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 读取发布过程中文件
        /// </summary>
        /// <returns></returns>
        public bool readSchedule()
        {
            schedule = XmlIO<Schedule>.XmlToObj(datConfig.rt.OutPath + @"/schedule.xml");
            // A zero task count counts as no usable progress and also leads to a rebuild.
            if (schedule.task_cout == 0)
            {
                return false;
            }
            return true;
        }
    }
}
