using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using CSScriptLibrary;


using AcSp = Autodesk.AutoCAD.ApplicationServices.Application;
using AcEd = Autodesk.AutoCAD.EditorInput;
using ValneBex.GisBase;
using Autodesk.AutoCAD.Colors;
using LanveRix.Engine;
using RalvoDor._3输出.导航.MapForm.Conf;
using LanveRix.Engine.CadDatOp;
using LanriNex.Engine;
using LanriNex;
using CoreSYS2;

namespace BellaLor
{
    public partial class CurDat
    {
        private sealed partial class CallSiteHelpers
        {
            internal static int GetPageConfigCount(List<PageConfig> list)
            {
                return list.Count;
            }

            internal static int GetObjDatGroupCount(List<List<List<ObjDat>>> list)
            {
                return list.Count;
            }

            internal static int GetEntityCount(List<Entity> list)
            {
                return list.Count;
            }

            internal static double GetSortBoxCenX(SortBox box)
            {
                return box.CenX;
            }

            internal static double GetSortBoxCenY(SortBox box)
            {
                return box.CenY;
            }

            internal static int GetObjDatListCount(List<List<ObjDat>> list)
            {
                return list.Count;
            }

            internal static double GetSortBoxHeight(SortBox box)
            {
                return box.Height;
            }

            internal static double GetSortBoxWidth(SortBox box)
            {
                return box.Width;
            }

            internal static object GetTopLeftV3D(SortBox box)
            {
                return box.TopLeftV3D;
            }

            internal static object GetBotRightV3D(SortBox box)
            {
                return box.BotRightV3D;
            }

            internal static void ZoomSortBoxHeight(SortBox box, double expH)
            {
                box.ZoomHeight(expH);
            }

            internal static object GetPageColBox(PageCol pageCol)
            {
                return pageCol.box;
            }

            internal static int GetObjDatCount(List<ObjDat> list)
            {
                return list.Count;
            }

            internal static object GetObjEntity(ObjDat obj)
            {
                return obj.SourceEntity;
            }

            internal static ObjectId GetObjectId(DBObject dbObject)
            {
                return dbObject.ObjectId;
            }

            internal static object ZoomToMatchAspect(SortBox box, SortBox target)
            {
                return box.z配准纵横比_放大(target);
            }

            /// <summary>
            /// string.Format throws FormatException if format references any index above {0}, since
            /// only one argument is passed.
            /// </summary>
            internal static string FormatString(string format, object arg)
            {
                return string.Format(format, arg);
            }

            internal static int DeleteDatLab(DatLabelOperations op, string name)
            {
                return op.DelDatLab(name);
            }

            internal static bool AddLabToObj(ObjDat obj, string name, string value)
            {
                return obj.AddLab(name, value);
            }

            internal static object GetLab(ObjDat obj)
            {
                return obj.Lab;
            }

            internal static Point2d GetTopLeft(SortBox box)
            {
                return box.TopLeft;
            }

            internal static Point2d GetBotRight(SortBox box)
            {
                return box.BotRight;
            }

            internal static void ProcessEvents(int count)
            {
                CoreSYS.OsHelper.DoEvents(count);
            }

            internal static int GetDatLabCount(List<DatLabel> list)
            {
                return list.Count;
            }

            internal static bool SaveObjZd(ObjZD objZd)
            {
                return objZd.SaveObjZD_();
            }

            internal static bool IsNotDisposableWrapper(DisposableWrapper a, DisposableWrapper b)
            {
                return a != b;
            }

            internal static bool DeleteEntity(Entity entity)
            {
                return LanveRix.CadUtil.DelEn_(entity);
            }

            internal static void DeleteEntityFromDat(LanriNex.curDat dat, Entity entity)
            {
                dat.Del_(entity);
            }

            internal static int GetV3dCount(List<Point3d2> list)
            {
                return list.Count;
            }

            internal static string GetEntityLayer(Entity entity)
            {
                return entity.Layer;
            }

            internal static object GetCenV3d(SortBox box)
            {
                return box.CenV3d;
            }

            internal static bool IsPointInPolygon(ObjVer obj, Point3d2 point)
            {
                return obj.点是否在多边形内(point);
            }

            internal static ObjectId GetId(DBObject dbObject)
            {
                return dbObject.Id;
            }

            /// <summary>
            /// string.Concat treats null parts as empty: ("a", null, "c") gives "ac".
            /// </summary>
            internal static string ConcatThree(string a, string b, string c)
            {
                return string.Concat(a, b, c);
            }

            internal static bool IsNotEqualString(string a, string b)
            {
                return a != b;
            }

            /// <summary>
            /// Ordinal comparison; two null strings count as equal.
            /// </summary>
            internal static bool IsEqualString(string a, string b)
            {
                return a == b;
            }

            internal static bool CheckDeleted(ZoomDat zoom, bool is内部)
            {
                return zoom.isDel(is内部);
            }

            internal static object RunScript2(DatLabelOperations op, string a, string b, bool c, string d)
            {
                return op.RunScript(a, b, c, d);
            }

            internal static string ConcatTwo(string a, string b)
            {
                return string.Concat(a, b);
            }

            internal static bool CreateLayerWithColor(LanriNex.Engine.Exp.LayerOp layerOp, string name, string description, System.Drawing.Color color)
            {
                return layerOp.CreateLayer1_(name, description, color);
            }

            internal static object RunLab2(ObjDat obj, string name)
            {
                return obj.RunLab(name);
            }

            internal static int GetCurDrawDatCount(List<TDQQ.CadConfig.ZDTConfig.CurDrawDat> list)
            {
                return list.Count;
            }

            internal static double AbsValue(double value)
            {
                // NaN stays NaN and -0.0 becomes 0.0.
                return Math.Abs(value);
            }

            internal static bool IsCollinear(V3dLine line, V3dLine other, double tolerance)
            {
                return line.是否共线(other, tolerance);
            }

            internal static string GetTextString(DBText text)
            {
                return text.TextString;
            }

            /// <summary>
            /// Adjacent separators yield empty entries: "a,,b" split on ',' gives "a", "", "b". A
            /// null or empty separator array splits on whitespace.
            /// </summary>
            internal static string[] SplitString(string text, char[] separators)
            {
                return text.Split(separators);
            }

            internal static object GetDBText(ObjDat obj)
            {
                return obj.DBText;
            }

            internal static void SetTextString(DBText text, string value)
            {
                text.TextString = value;
            }

            internal static object ResolveText(string text)
            {
                return CurDat.CleanText(text);
            }

            /// <summary>
            /// An empty oldValue throws ArgumentException; a null newValue removes every match.
            /// </summary>
            internal static string ReplaceString(string text, string oldValue, string newValue)
            {
                return text.Replace(oldValue, newValue);
            }

            internal static int GetStringCount(List<string> list)
            {
                return list.Count;
            }

            internal static void SetMTextContents(MText text, string value)
            {
                text.Contents = value;
            }
        }

        private sealed class LayerClipItem
        {
            public ObjRef<ObjDat> obj;

            /// <summary>
            /// String == is ordinal and case-sensitive, so layer "Road" does not match a name of
            /// "road".
            /// </summary>
            internal bool MatchesLayer(ZoomDat t)
            {
                return t.layer == obj.name;
            }
        }

        private sealed class EntityBundle
        {
            public Entity Entity;

            /// <summary>
            /// Predicate that keeps every entity except this bundle's one, compared by OldId rather
            /// than by ObjectId equality.
            /// </summary>
            internal bool IsDifferentId(Entity t)
            {
                return t.ObjectId.OldId != Entity.ObjectId.OldId;
            }
        }

        /// <summary>
        /// Shared output of a collection pass; CurHolder writes into both members, so they must be
        /// created before ProcessObject runs.
        /// </summary>
        private sealed class EntityCollector
        {
            public List<Entity> Entities;
            public Dictionary<int, ObjDat> dic优先原始对象;
        }

        private sealed class ObjFilter
        {
            public ObjRef<ObjDat> obj;

            /// <summary>
            /// Same ordinal, case-sensitive match as LayerClipItem; two null names compare equal.
            /// </summary>
            internal bool MatchesLayerName(ZoomDat t)
            {
                return t.layer == obj.name;
            }
        }

        private sealed class CurHolder
        {
            public ObjDat cur;
            public EntityCollector Store;

            /// <summary>
            /// Every body object is added to Entities first; if the dictionary Add below throws on
            /// a repeated OldId, that entity stays in the list with no matching dictionary entry.
            /// </summary>
            internal void ProcessObject(ObjDat Bodyobj, ObjDat parObj)
            {
                Store.Entities.Add(Bodyobj.SourceEntity);
                // A level-1 body maps straight to cur, so later lookups by its OldId return the
                // current object itself rather than a copy.
                if (Bodyobj.PolDat_Level == 1)
                {
                    // Dictionary.Add throws ArgumentException when the same OldId is processed
                    // twice, so each source entity may pass through here only once per collector.
                    Store.dic优先原始对象.Add(Bodyobj.SourceEntity.ObjectId.OldId, cur);
                    return;
                }
                // Other levels get a clone carrying cur's layerName_虚拟, leaving Bodyobj's own
                // layer value untouched.
                ObjDat copy = Bodyobj.CloneObjDat();
                copy.layerName_虚拟 = cur.layerName_虚拟;
                Store.dic优先原始对象.Add(Bodyobj.SourceEntity.ObjectId.OldId, copy);
            }
        }

        private sealed class IdMatcher
        {
            /// <summary>
            /// Compared against SourceEntity.ObjectId.OldId; an ObjDat with a null SourceEntity
            /// makes MatchesId throw.
            /// </summary>
            public int OldId;

            internal bool MatchesId(ObjDat t)
            {
                return t.SourceEntity.ObjectId.OldId == OldId;
            }
        }
    }
}
