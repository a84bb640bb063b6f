/*
 * Keeps a per-layer cache of field labels, where each entry pairs a layer name with its own labels
 * and fixed sets of JZX (界址线) and JZD (界址点) fields. ReadToCAD walks the CAD objects opened for
 * read and seeds the cache from the first object found on each layer that is not skipped. Add
 * merges more names into an existing layer entry or creates a new one. The lookup methods pick
 * entries by exact layer name and return their names_中括号 lists, as strings or boxed as objects.
 * The dats list is never created here, so it must be assigned before any method runs.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using CoreSYS2;
using SourceGrid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RalvoDor._3输出.导航.MapForm
{
    public class zdCachOp
    {
        public List<zdCachDat> dats;

        /// <summary>
        /// Only the list is new: the copy holds the same zdCachDat entries, so adding or removing
        /// entries leaves the original alone, while edits to an entry's labels show in both.
        /// </summary>
        public zdCachOp Copy()
        {
            var n = new zdCachOp();
            n.dats = dats.ToList();
            return n;
        }

        /// <summary>
        /// Gives one name per entry in list order; Add never creates a second entry for a layer.
        /// </summary>
        public List<string> GetLayers()
        {
            var ls = new List<string>();
            foreach (var r in dats)
            {
                ls.Add(r.layer);
            }
            return ls;
        }

        /// <summary>
        /// Every entry whose layer matches contributes its names; an unknown layer gives an empty
        /// list.
        /// </summary>
        public List<string> GetLayerLabs( string lays )
        {
            var ls = new List<string>();
            foreach (var r in dats)
            {
                if (lays == r.layer)
                {
                    ls.AddRange(r.zdNames.names_中括号);
                }

            }
            return ls;
        }


        public List<string> GetLayerLabs( List<string> lays )
        {
            var ls = new List<string>();
            foreach (var lay in lays)
            {
                ls.AddRange(GetLayerLabs(lay));

            }
            // Several layers can share a field name, so the merged list goes through sc删除重复, keyed
            // on the string itself.
            ls = SkyExtensions.sc删除重复(ls, z => z);
            return ls;
        }

        public List<string> GetLayerLabsJZX( string lays )
        {
            var ls = new List<string>();
            foreach (var r in dats)
            {
                if (lays == r.layer)
                {
                    ls.AddRange(r.zdNames_JZX.names_中括号);
                }

            }
            return ls;
        }

        public List<string> GetLayerLabsJZD( string lays )
        {
            var ls = new List<string>();
            foreach (var r in dats)
            {
                if (lays == r.layer)
                {
                    ls.AddRange(r.zdNames_JZD.names_中括号);
                }

            }
            return ls;
        }

        /// <summary>
        /// Holds the same names as GetLayerLabs(string), each boxed as object.
        /// </summary>
        public List<object> GetLayerLabsForObjList( string lays )
        {
            var ls = new List<object>();
            foreach (var r in GetLayerLabs(lays))
            {
                ls.Add(r);

            }
            return ls;
        }

        /// <summary>
        /// Returns the first matching entry, or null when the layer is absent, so callers must
        /// check the result.
        /// </summary>
        public zdCachDat GetLayerDatLabOpObject( string lays )
        {
            foreach (var r in dats)
            {
                if (r.layer == lays)
                {
                    return r;
                }
            }
            return null;
        }

        public List<object> GetLayerLabsForObjListForJZX( string lays )
        {
            var ls = new List<object>();
            foreach (var r in GetLayerLabsJZX(lays))
            {
                ls.Add(r);

            }
            return ls;
        }

        public List<object> GetLayerLabsForObjListForJZD( string lays )
        {
            var ls = new List<object>();
            foreach (var r in GetLayerLabsJZD(lays))
            {
                ls.Add(r);

            }
            return ls;
        }

        /// <summary>
        /// Layers named in 忽略图层 are skipped. A layer already in dats is not read again, so only the
        /// first object met on each layer supplies labels. t.Lab is read only after the three Read
        /// calls on that object.
        /// </summary>
        public void ReadToCAD( params string[] 忽略图层 )
        {
            LanveRix.CadUtil.ForEachObj(t =>
            {
                if (忽略图层.Where(z => z == t.en.Layer).Count() != 0)
                {

                }
                else
                {
                    if (dats.Where(x => x.layer == t.en.Layer).Count() == 0)
                    {
                        t.ReadVer_();
                        t.ReadZD_();
                        t.ReadDatLab();
                        this.Add(t.en.Layer, t.Lab);
                    }
                }
            }, OpenMode.ForRead);
        }
        /// <summary>
        /// On an existing layer, a name that is already present is left as it is, and its value is
        /// not updated. Otherwise isTop puts the name first, so Add("A","X",true) on [Y] gives
        /// [X,Y]. On a new layer, isTop instead puts the whole entry first.
        /// </summary>
        public void Add( string layer, string name, bool isTop = false, string value = "实时生成" )
        {
            foreach (var r in dats)
            {

                if (r.layer == layer)
                {
                    if (r.zdNames.dats.Where(t => t.name == name).Count() != 0)
                    {
                    }
                    else
                    {
                        if (isTop)
                        {
                            r.zdNames.dats.Insert(0, new DatLabel(name, value, false));
                        }
                        else
                        {
                            r.zdNames.dats.Add(new DatLabel(name, value, false));
                        }
                    }
                    return;
                }
            }
            var dn = new zdCachDat();
            dn.layer = layer;
            dn.zdNames = new DatLabelOperations();
            dn.zdNames_JZX = 字段(界址线字段);
            dn.zdNames_JZD = 字段(界址点字段);
            dn.zdNames.dats.Add(new DatLabel(name, value, false));
            if (isTop)
            {
                dats.Insert(0, dn);
                return;
            }
            dats.Add(dn);
        }


        /// <summary>
        /// Names already in the entry are skipped, and the added DatLabel instances are shared with
        /// lab. A new layer stores lab.Copy() rather than lab itself. Here isTop only positions a
        /// new entry.
        /// </summary>
        public void Add( string layer, CoreSYS2.LabNode lab, bool isTop = false )
        {
            foreach (var r in dats)
            {
                if (r.layer == layer)
                {
                    foreach (var cur in lab.dats)
                    {
                        if (r.zdNames.dats.Where(t => t.name == cur.name).Count() != 0)
                        {
                        }
                        else
                        {
                            r.zdNames.dats.Add(cur);
                        }
                    }
                    return;

                }
            }
            var d = new zdCachDat();
            d.layer = layer;
            d.zdNames = lab.Copy();
            d.zdNames_JZX = 字段(界址线字段);
            d.zdNames_JZD = 字段(界址点字段);
            if (isTop)
            {
                dats.Insert(0, d);
                return;
            }
            dats.Add(d);
        }

        // 界址线、界址点带的字段：MoveJZDConfig.aotu界址线、aotu界址点 给它们写的标签
        static readonly string[] 界址线字段 = { "SoucePID", "Epoint1X", "Epoint1Y", "Epoint2X", "Epoint2Y", "S1", "S2", "Qy", "Tagg",
            "Length", "Korientation", "KorientationD", "T_orientation", "T_orientationD", "界址线数量", "六至" };
        static readonly string[] 界址点字段 = { "SoucePID", "JZDX", "JZDY", "JZDNUM", "界址线数量" };

        /// <summary>
        /// Builds a fresh DatLabelOperations on every call, so no two entries share a JZX or JZD
        /// list. Each field gets the value "实时生成" and false.
        /// </summary>
        static DatLabelOperations 字段(string[] names)
        {
            return new DatLabelOperations(names.Select(t => new DatLabel(t, "实时生成", false)).ToList());
        }
    }




    /// <summary>
    /// One cache entry: a layer name plus its general, JZX and JZD label sets.
    /// </summary>
    public class zdCachDat
    {
        public string layer;
        public CoreSYS2.LabNode zdNames;
        public CoreSYS2.LabNode zdNames_JZX;
        public CoreSYS2.LabNode zdNames_JZD;
    }
}
