/*
 * Serializable containers for a tile pyramid: a config holds lists, each list an array of
 * TileStruct, and Schedule keeps a level with its progress counts.
 */
using System;
using System.Windows.Forms;

namespace LanveRix.Raster
{
    [Serializable]
    public class TilePyamidConfig
    {
        public TilePyList[] list;
    }
    [Serializable]
    public class Schedule
    {
        public int level;
        public int p;
        public int task_cout_p;
        public int task_cout;
    }
    [Serializable]
    public class TilePyList
    {
        public TileStruct[] tileList;
        public TilePyList()
        {
        }
    }
}
