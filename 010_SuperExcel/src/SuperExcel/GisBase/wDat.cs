/*
 * Holds one polyline vertex (curr) together with its previous (back) and next neighbours. toV3d
 * recovers the plain vertex list from such triples in order.
 */
using System.Collections.Generic;
using SuperExcel.GisBase;

namespace SuperExcel.GisBase
{
    public class wDat
    {
        public V3d back;
        public V3d curr;
        public V3d next;


        public static List<V3d> toV3d(List<wDat> ws)
        {
            List<V3d> vs = new List<V3d>();
            foreach (wDat w in ws)
            {
                vs.Add(w.curr);
            }
            return vs;
        }



        public List<V3d> ps { get { return new List<V3d>() { back, curr, next }; } }

        /// <summary>
        /// 交换数据
        /// </summary>
        public void swap()
        {
            V3d tem;
            tem = back;
            back = next;
            next = tem;
        }

        public wDat(V3d back, V3d curr, V3d next)
        {
            this.back = back;
            this.curr = curr;
            this.next = next;
        }

    }
}
