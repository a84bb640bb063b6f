/*
 * Wraps data objects in a tree of polygons, where each node holds one ObjDat and a list of nested
 * child polygons. CreatePolObjs makes flat, childless nodes, and nesting comes from adding to the
 * public bodyPols list. GetObj and GetObjLvele find a node and its depth in that tree.
 * GetGeometryOne turns a node's ring into a NetTopologySuite polygon shell and every descendant's
 * ring into a hole, then caches the result. GetNode mirrors the same tree into WinForms TreeNodes
 * for display.
 */
using NetTopologySuite.Geometries;
using LanveRix.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using System.Linq;


namespace LanriNex.Engine.CadDatOp
{
    /// <summary>
    /// Объект-полигон, с поддержкой вложенности другими объектами-полигонами
    /// </summary>
    public class PolObj
    {
        public bool tabBool = false;
        /// <summary>
        /// Объект
        /// <remarks>На верхнем уровне, это объект базы данных куда суммируються геометрические объекты</remarks>
        /// </summary>
        public ObjDat obj;
        /// <summary>
        /// Полигоны содержаться внутри текущего полигона
        /// </summary>
        public List<PolObj> bodyPols;

        /// <summary>
        /// Получить все объекты геометрии содержимые в полигоне
        /// </summary>
        /// <param name="obj">полигон</param>
        /// <returns></returns>
        public List<ObjDat> GetObjs(PolObj obj = null)
        {
            // With no argument the walk starts at this node. Recursion passes each child
            // explicitly, so a node's own obj comes before the objects of its subtrees
            // (pre-order).
            if (obj == null) obj = this;

            List<ObjDat> objs = new List<ObjDat>();
            objs.Add(obj.obj);

            foreach (var item in obj.bodyPols)
            {
                objs.AddRange(GetObjs(item));
            }

            return objs;
        }

        /// <summary>
        /// Создать полигоны из списка объектов
        /// </summary>
        /// <param name="objs">объекты</param>
        /// <returns></returns>
        public static List<PolObj> CreatePolObjs(List<ObjDat> objs)
        {
            List<PolObj> pols = new List<PolObj>();
            foreach (var item in objs)
            {
                // Each object gets its own node with an empty bodyPols list, and no nesting is
                // worked out here.
                pols.Add(new PolObj(item));
            }
            return pols;
        }

        /// <summary>
        /// Получить все вложеные полигоны
        /// </summary>
        /// <returns></returns>
        public List<PolObj> GetAllBodys()
        {
            List<PolObj> objs = new List<PolObj>();
            // The walk is depth-first and pre-order, and the node itself is not included. For A
            // containing B containing C, A.GetAllBodys() returns [B, C].
            foreach (var item in this.bodyPols)
            {
                objs.Add(item);
                objs.AddRange(item.GetAllBodys());
            }
            return objs;
        }

        public LinearRing GetLineRing()
        {
            GeometryFactory gf;

            gf = new GeometryFactory();

            LinearRing v = null;

            // NetTopologySuite rejects coordinate sequences that do not form a valid ring, such as
            // an unclosed one. Any such exception becomes a null result, which GetGeometryOne
            // filters out of the holes.
            try
            {
                v = gf.CreateLinearRing(obj.Version.ps_coor.ToArray());
            }
            catch (Exception)
            {
                return null;
            }

            return v;
        }



        private Geometry _GeometryOne;
        public Geometry GeometryOne
        {
            get
            {
                // The geometry is built lazily on first read. Later changes to bodyPols are not
                // seen until GetGeometryOne is called again, because that call overwrites the
                // cache.
                if (_GeometryOne == null)
                    GetGeometryOne();

                return _GeometryOne;
            }
        }

        public Geometry GetGeometryOne()
        {
            PolObj pol = this;

            LinearRing shell = pol.GetLineRing();
            List<LinearRing> s = new List<LinearRing>();

            // All descendants, not only direct children, become holes of one flat polygon.
            List<PolObj> pols = pol.GetAllBodys();

            GeometryFactory gf = new GeometryFactory();
            foreach (var item in pols)
            {
                s.Add(item.GetLineRing());
            }

            // Rings that failed to build are dropped so that no null hole is passed to
            // CreatePolygon.
            s = s.Where(t => t != null).ToList();

            _GeometryOne = (Geometry)gf.CreatePolygon(shell, s.ToArray());

            return _GeometryOne;
        }




        public PolObj(ObjDat obj)
        {
            this.obj = obj;
            bodyPols = new List<PolObj>();
        }

        /// <summary>
        /// Получить объект
        /// </summary>
        /// <remarks>Объект ищеться рекурсивно всех вложеных полигонов</remarks>
        /// <param name="obj">объект</param>
        public PolObj GetObj(ObjDat obj)
        {
            // Compares with ==, checking this node before searching its children depth-first. The
            // first match wins.
            if (this.obj == obj)
            {
                return this;
            }
            else
            {
                foreach (var item in bodyPols)
                {
                    PolObj pol = item.GetObj(obj);
                    if (!(pol == null))
                    {

                        return pol;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Получить уровень объекта
        /// </summary>
        /// <param name="pol">полигон который ищим во всех вложеных</param>
        /// <param name="level">уровень по умолчанию 0</param>
        public int GetObjLvele(PolObj pol, int level = 0)
        {
            // Depth counts from the node the search starts at. Called with level 0, the start node
            // gives 0, a child gives 1 and a grandchild gives 2. A result of -1 means pol is not
            // in this subtree. PolObj does not override ==, so nodes are matched by reference.
            if (this == pol)
            {
                return level;
            }
            else
            {
                foreach (var item in bodyPols)
                {
                    if (item == pol)
                    {
                        return level + 1;
                    }
                    else
                    {
                        // The deeper level is passed down, so a returned value is already
                        // absolute. A -1 from one child means the search moves on to the next
                        // child.
                        int lvl = item.GetObjLvele(pol, level + 1);
                        if (lvl != -1)
                        {
                            return lvl;
                        }
                    }
                }
            }
            return -1;
        }



        /// <summary>
        /// Сгенерировать узел дерева для объекта и вложенных полигонов
        /// </summary>
        public void GetNode(System.Windows.Forms.TreeNode parNode, System.Windows.Forms.ContextMenuStrip men, string lab, int p)
        {
            System.Windows.Forms.TreeNode node;

            // Callers pass the parent's depth, so a root call with p = 0 becomes 1 here. That
            // incremented value is handed to the children, giving them 2 and up.
            p = p + 1;

            if (p == 1)
            {
                node = new System.Windows.Forms.TreeNode("", 9, 9);
            }
            else
            {
                node = new System.Windows.Forms.TreeNode("", 10, 10);
            }

            // The code label is preferred, and Lab is used only when codeLab is null.
            DatLabelOperations l = obj.codeLab;
            if (l == null) l = obj.Lab;

            string s = string.Format(Resources2.StringTable.GetString2(18744), l.RunScript(lab, "", true, Resources2.StringTable.GetString2(4544)));

            // An empty formatted result falls back to a second script run with a different
            // resource string.
            if (s == "")
            {
                s = l.RunScript(Resources2.StringTable.GetString2(51776), "", true, Resources2.StringTable.GetString2(4544));
            }

            node.Text = s;

            node.ContextMenuStrip = men;

            node.Tag = obj;
            // Children are attached to this node before it is prefixed and added to parNode, so
            // the whole subtree is complete when it appears in the tree.
            foreach (PolObj i in bodyPols)
            {
                i.GetNode(node, men, lab, p);
            }

            // The prefix depends only on whether this is the top call (p == 1) or a nested one.
            if (p == 1)
            {

                node.Text = "ШИФР ОБЩЕГО ЭЛЕМЕНТА | " + node.Text;
            }
            else
            {
                node.Text = "ОБЬЕКТ В ШАГРЕ: " + node.Text;
            }

            parNode.Nodes.Add(node);
        }


    }
}
