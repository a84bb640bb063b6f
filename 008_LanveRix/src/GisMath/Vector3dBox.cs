/*
 * Axis-aligned X/Y bounding box built from a list of V3d, with centre and corner helpers; Z is
 * ignored. The corner names treat minY as the top, so Y grows downward.
 */
using System.Collections.Generic;
using ValneBex.GisBase;

namespace GisMath
{
    public class Vector3dBox
    {
        public double minX = 0;        
        public double minY = 0;
        public double maxX = 0;
        public double maxY = 0;

        public double CenY { get { return minY + (maxY - minY) * 0.5; } }
        public double CenX { get { return minX + (maxX - minX) * 0.5; } }
        public V3d TopLeft { get { return new V3d(minX, minY); } }
        public V3d TopRight { get { return new V3d(maxX, minY); } }
        public V3d BotLeft { get { return new V3d(minX, maxY); } }
        public V3d BotRight { get { return new V3d(maxX, maxY); } }

        /// <summary>
        /// Example: (1,5) and (3,2) give X from 1 to 3 and Y from 2 to 5, so CenX is 2 and CenY is
        /// 3.5. An empty list leaves each min at MaxValue and each max at MinValue.
        /// </summary>
        public Vector3dBox(List<V3d> vs)
        {
            minX = double.MaxValue;
            minY = double.MaxValue;
            maxX = double.MinValue;
            maxY = double.MinValue;
            foreach (var v in vs)
            {
                if (minX > v.X) minX = v.X;
                if (minY > v.Y) minY = v.Y;
                if (maxX < v.X) maxX = v.X;
                if (maxY < v.Y) maxY = v.Y;
            }
        }
    }
}
