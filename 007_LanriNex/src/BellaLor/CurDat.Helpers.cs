/*
 * Nested helpers for the partial CurDat class. CallSiteHelpers is mostly one-line static
 * forwarders: list counts, SortBox geometry getters, string operations, and calls into label,
 * layer, text and entity-deletion APIs. Most other classes are closure-style holders: their fields
 * must be assigned before their predicate or callback runs. CurHolder and EntityCollector work as
 * a pair: ProcessObject adds each body entity to the collector's list and maps its OldId either to
 * the holder's cur object or to a clone carrying cur's layerName_虚拟. LayerHideState carries layout
 * state, including the main layers passed to SetLayer可视. FuncCache is one shared, field-free set
 * of predicates and comparisons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;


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
            /// <summary>
            /// Count forwarders like this one read List.Count directly, so a null list throws
            /// NullReferenceException rather than returning zero.
            /// </summary>
            internal static int GetPageConfigCount(List<PageConfig> list)
            {
                return list.Count;
            }

            /// <summary>
            /// Only the outer level is counted: a list holding two groups of any size gives 2, not
            /// the number of ObjDat inside them.
            /// </summary>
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

            /// <summary>
            /// The result is typed object, so callers must cast it back to the property's own type
            /// before using its members.
            /// </summary>
            internal static object GetTopLeftV3D(SortBox box)
            {
                return box.TopLeftV3D;
            }

            internal static object GetBotRightV3D(SortBox box)
            {
                return box.BotRightV3D;
            }

            /// <summary>
            /// Acts on the box passed in and returns nothing; the resulting size has to be read
            /// afterwards through GetSortBoxHeight or GetSortBoxWidth.
            /// </summary>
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
                return obj.en;
            }

            /// <summary>
            /// In the AutoCAD API DBObject.ObjectId and DBObject.Id, the latter used by GetId
            /// below, give the same identifier.
            /// </summary>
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
                // Example: FormatString("Page {0}", 3) gives "Page 3"; a null format throws
                // ArgumentNullException.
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

            /// <summary>
            /// Uses the != operator declared for DisposableWrapper; unless that type overloads it,
            /// this compares references, so two distinct wrappers count as different even if they
            /// wrap equal contents.
            /// </summary>
            internal static bool IsNotDisposableWrapper(DisposableWrapper a, DisposableWrapper b)
            {
                return a != b;
            }

            /// <summary>
            /// Two deletion paths sit side by side: this one goes through CadUtil and reports a
            /// bool, while DeleteEntityFromDat goes through a curDat instance and returns nothing.
            /// </summary>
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

            /// <summary>
            /// Ordinal, case-sensitive negation of IsEqualString: "A" and "a" differ, and null
            /// differs from an empty string.
            /// </summary>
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

            /// <summary>
            /// As with ConcatThree, null parts count as empty, so ConcatTwo(null, null) gives an
            /// empty string, not null.
            /// </summary>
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

            internal static int GetCurDrawDatCount(List<TDQQ.s9.ZDTConfig.CurDrawDat> list)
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

            /// <summary>
            /// AutoCAD lets TextString be set only on text opened for write; an object opened for
            /// read makes this setter throw.
            /// </summary>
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
                // Replace is called on text itself, so a null text throws NullReferenceException
                // before the argument rules apply.
                return text.Replace(oldValue, newValue);
            }

            internal static int GetStringCount(List<string> list)
            {
                return list.Count;
            }

            /// <summary>
            /// MText.Contents holds the raw string with any inline format codes, unlike
            /// DBText.TextString used by SetTextString.
            /// </summary>
            internal static void SetMTextContents(MText text, string value)
            {
                text.Contents = value;
            }
        }

        private sealed class LayerClipItem
        {
            /// <summary>
            /// Must be assigned before MatchesLayer is used as a predicate; its name is the only
            /// part read.
            /// </summary>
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
            /// <summary>
            /// Must be set before IsDifferentId is used, since every call reads this entity's
            /// ObjectId.
            /// </summary>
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
            /// <summary>
            /// Receives every body entity in the order ProcessObject is called, including ones
            /// whose dictionary entry fails.
            /// </summary>
            public List<Entity> Entities;
            /// <summary>
            /// Keyed by entity OldId; each value is either the holder's cur object or a relabelled
            /// clone, depending on the body's PolDat_Level.
            /// </summary>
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
            /// <summary>
            /// Supplies both the value stored for level-1 bodies and the layerName_虚拟 copied onto
            /// clones of other levels.
            /// </summary>
            public ObjDat cur;
            public EntityCollector Store;

            /// <summary>
            /// Every body object is added to Entities first; if the dictionary Add below throws on
            /// a repeated OldId, that entity stays in the list with no matching dictionary entry.
            /// </summary>
            internal void ProcessObject(ObjDat Bodyobj, ObjDat parObj)
            {
                // Bodyobj.en is read with no null check, so a body object without an entity throws
                // here before anything is recorded.
                Store.Entities.Add(Bodyobj.en);
                // A level-1 body maps straight to cur, so later lookups by its OldId return the
                // current object itself rather than a copy.
                if (Bodyobj.PolDat_Level == 1)
                {
                    // Dictionary.Add throws ArgumentException when the same OldId is processed
                    // twice, so each source entity may pass through here only once per collector.
                    Store.dic优先原始对象.Add(Bodyobj.en.ObjectId.OldId, cur);
                    return;
                }
                // Other levels get a clone carrying cur's layerName_虚拟, leaving Bodyobj's own
                // layer value untouched.
                ObjDat copy = Bodyobj.CloneObjDat();
                copy.layerName_虚拟 = cur.layerName_虚拟;
                // Example: a level-2 body whose entity has OldId 57 leaves dictionary[57] holding
                // a clone whose layerName_虚拟 equals cur's, while the original Bodyobj keeps its
                // own value.
                Store.dic优先原始对象.Add(Bodyobj.en.ObjectId.OldId, copy);
            }
        }

        private sealed class IdMatcher
        {
            /// <summary>
            /// Compared against SourceEntity.ObjectId.OldId; an ObjDat with a null SourceEntity
            /// makes MatchesId throw.
            /// </summary>
            public int OldId;

            /// <summary>
            /// Set OldId first, then pass this method as a predicate to pick out the ObjDat whose
            /// entity carries that id.
            /// </summary>
            internal bool MatchesId(ObjDat t)
            {
                return t.en.ObjectId.OldId == OldId;
            }
        }

        /// <summary>
        /// 排版状态：DrawTK 的逐图幅排版（RunLayout）读写当前插入点、最低 Y 与主裁剪图层名
        /// </summary>
        private sealed class LayerHideState
        {
            /// <summary>
            /// Back reference to the CurDat instance that owns this layout state.
            /// </summary>
            public CurDat Owner;
            public bool 合页输出;
            public bool 合页跳行;
            public bool isDebug;
            public SortBox SortBox;
            public double BaseY;
            public Point3d2 point;
            /// <summary>
            /// Passed whole to SetLayer可视 with false, so every name gathered here is handled in one
            /// call.
            /// </summary>
            public List<string> 主图层s;
            public double 最大Y值;

            /// <summary>隐藏排版时记下的主裁剪图层</summary>
            internal void HideMainLayers(object state)
            {
                // The state parameter is never read; the object-typed signature lets this method
                // be passed where a callback taking one object is expected.
                LanveRix.CadUtil.TabOps.layer.SetLayer可视(false, 主图层s);
            }
        }

        /// <summary>
        /// 沿线注记共线去重时的排序：按焦点对象面积，与 SuperZJ.RunZJ 的排序相同
        /// </summary>
        private sealed class CutDrawComparer
        {
            public TDQQ.s9.ZDTConfig.MoveDisConfig MoveSettings;

            /// <summary>
            /// Returns a bool, so this is a strict less-than test on Arem: areas 2.5 and 4.0 give
            /// true, and equal areas give false in either order.
            /// </summary>
            internal bool CompareCutDraws(TDQQ.s9.ZDTConfig.CurDrawDat x, TDQQ.s9.ZDTConfig.CurDrawDat y)
            {
                return x.焦点对象.Version.Arem < y.焦点对象.Version.Arem;
            }
        }

        private sealed partial class CallSiteHelpers
        {
            /// <summary>当前排版状态</summary>
            public LayerHideState Context;
            /// <summary>activeObjs 中当前排版的序号</summary>
            public int Index;
        }

        /// <summary>
        /// 排版与裁剪中不带状态的判断与比较
        /// 模板子图框的扩展数据文字为 "组名,列号[,换行]"，多个以 ";" 隔开：同组名的子图框为一种版式，
        /// 同列号的为一列，列号从小到大排，带换行的列之后另起一行
        /// </summary>
        private sealed class FuncCache
        {
            /// <summary>
            /// The class has no instance fields, so one shared instance carries no state between
            /// callers.
            /// </summary>
            public static readonly FuncCache Instance = new FuncCache();

            internal bool HasZdData(ObjDat t)
            {
                // ExtendedData is checked for null first so Text is never read on a null object;
                // an empty Text counts the same as no data.
                return t.ExtendedData != null && !string.IsNullOrEmpty(t.ExtendedData.Text);
            }
            internal bool SameFunEs(SearchNode a, SearchNode b)
            {
                return a.Label == b.Label;
            }
            internal bool SameK2d(SearchNode a, SearchNode b)
            {
                return a.Index == b.Index;
            }
            /// <summary>
            /// Only the first node of each list is compared, so an empty list throws
            /// ArgumentOutOfRangeException; first Index values 3 and 1 give true.
            /// </summary>
            internal bool CompareFirstK2dGreater(List<SearchNode> a, List<SearchNode> b)
            {
                return a[0].Index > b[0].Index;
            }
            /// <summary>
            /// Widens a string to object for places where a converter returning object is needed;
            /// the same reference comes back unchanged.
            /// </summary>
            internal object AsObject(string t)
            {
                return t;
            }
            internal bool AreCollinearGroups(TDQQ.s9.ZDTConfig.CurDrawDat a, TDQQ.s9.ZDTConfig.CurDrawDat b)
            {
                return SuperZJ.AreCollinear(a, b);
            }
            internal bool HasAtLeastTwo(List<TDQQ.s9.ZDTConfig.CurDrawDat> g)
            {
                // A group holding a single item gives false, and an empty group does too.
                return g.Count >= 2;
            }
            internal bool IsNotSharedEdge(TDQQ.s9.ZDTConfig.MoveDisConfig.DistanceSegment t)
            {
                // Keeps only segments whose is是否共边 flag is false.
                return !t.is是否共边;
            }
            /// <summary>图幅内（子图框）裁剪生效的图层</summary>
            internal bool IsPrimaryLayer(RalvoDor._3输出.导航.MapForm.Conf.ZoomDat t)
            {
                return t.is内部是否生效();
            }
            /// <summary>图幅外（主图）裁剪生效的图层</summary>
            internal bool IsPrimaryLayerAlt(RalvoDor._3输出.导航.MapForm.Conf.ZoomDat t)
            {
                return t.is外部是否生效();
            }
            /// <summary>距离从小到大</summary>
            internal bool DisGreater(LanveRix.GisMath.LineDisDat a, LanveRix.GisMath.LineDisDat b)
            {
                // Strict greater-than on dis: 5.0 against 3.0 gives true, and equal distances give
                // false.
                return a.dis > b.dis;
            }
        }
    }
}
