/*
 * Plane geometry helpers over V3d points: they order a pair of points by x or y, find a point
 * inside or at the middle of a polygon, and round the corners of a polyline or polygon. Smooth
 * drives the rounding. It hands each corner to SmoothLine, which builds a circle from short
 * offsets along the corner's two arms (the NormalLine overloads) and then lets Addpoint repeatedly
 * fill the gaps of the resulting arc. Computed points come from x and y alone, and no method keeps
 * state between calls.
 */
namespace GisMath
{
	using ValneBex.GisBase;
	using System;
	using System.Collections.Generic;

	public class LineDispose
	{
		/// <summary>
		/// After the call DowY holds the point with the smaller y; with equal y values the
		/// arguments stay as passed.
		/// </summary>
		public static void DSawpY(ref V3d DowY, ref V3d UpY)
		{
			if (UpY.y < DowY.y)
			{
				V3d oldDown = DowY;
				DowY = UpY;
				UpY = oldDown;
			}
		}

		/// <summary>
		/// After the call LeftX holds the point with the smaller x; with equal x values nothing
		/// moves.
		/// </summary>
		public static void DSawpX(ref V3d LeftX, ref V3d RightX)
		{
			if (LeftX.x > RightX.x)
			{
				V3d oldLeft = LeftX;
				LeftX = RightX;
				RightX = oldLeft;
			}
		}

		/// <summary>
		/// Casts one vertical and one horizontal probe through the bounding-box centre, each
		/// reaching one unit past the box so it fully crosses the polygon. Whichever probe has the
		/// longer chord between its first two hits is kept, and the point is then centred along a
		/// perpendicular recast through it.
		/// </summary>
		public static V3d PolygonBZPoint(List<V3d> list, V3d zx = null)
		{
			Vector3dBox vector3dBox = new Vector3dBox(list);
			List<V3d> verticalHits = new List<V3d>();
			List<V3d> horizontalHits = new List<V3d>();
			LanveRix.GisMath.LineMath1.PointToPolygonIntersect(list.ToArray(), new V3d(vector3dBox.CenX, vector3dBox.minY - 1.0), new V3d(vector3dBox.CenX, vector3dBox.maxY + 1.0), ref verticalHits);
			LanveRix.GisMath.LineMath1.PointToPolygonIntersect(list.ToArray(), new V3d(vector3dBox.minX - 1.0, vector3dBox.CenY), new V3d(vector3dBox.maxX + 1.0, vector3dBox.CenY), ref horizontalHits);
			double verticalChord = 0.0;
			double horizontalChord = 0.0;
			if (verticalHits.Count >= 2)
			{
				verticalChord = Cal.Distance(verticalHits[0], verticalHits[1]);
			}
			if (horizontalHits.Count >= 2)
			{
				horizontalChord = Cal.Distance(horizontalHits[0], horizontalHits[1]);
			}
			V3d v3d = new V3d();
			// The horizontal probe wins only when it is strictly longer; on a tie the vertical
			// branch runs.
			if (horizontalChord > verticalChord && horizontalHits.Count >= 2)
			{
				int index = 0;
				int index2 = 1;
				if (horizontalHits[0].y > horizontalHits[1].y)
				{
					index = 1;
					index2 = 0;
				}
				v3d.x = vector3dBox.CenX;
				v3d.y = horizontalHits[index].y + ((horizontalHits[index2].y - horizontalHits[index].y) * 0.5);
				List<V3d> rowHits = new List<V3d>();
				// Recast a horizontal line through the chosen point, spanning the whole box plus one
				// unit each way, and take the midpoint of its first two hits as x.
				LanveRix.GisMath.LineMath1.PointToPolygonIntersect(list.ToArray(), new V3d(vector3dBox.minX - 1.0, v3d.y), new V3d(vector3dBox.maxX + 1.0, v3d.y), ref rowHits);
				index = 0;
				index2 = 1;
				// Assumes the recast found at least two hits; with fewer, indexing rowHits throws
				// ArgumentOutOfRangeException.
				if (rowHits[0].x > rowHits[1].x)
				{
					index = 1;
					index2 = 0;
				}
				v3d.x = rowHits[index].x + ((rowHits[index2].x - rowHits[index].x) * 0.5);
			}
			else if (verticalHits.Count >= 2)
			{
				int index3 = 0;
				int index4 = 1;
				if (verticalHits[0].x > verticalHits[1].x)
				{
					index3 = 1;
					index4 = 0;
				}
				v3d.y = vector3dBox.CenY;
				v3d.x = verticalHits[index3].x + ((verticalHits[index4].x - verticalHits[index3].x) * 0.5);
				List<V3d> columnHits = new List<V3d>();
				// The vertical recast spans the whole box plus one unit each way, so it fully
				// crosses the polygon.
				LanveRix.GisMath.LineMath1.PointToPolygonIntersect(list.ToArray(), new V3d(v3d.x, vector3dBox.minY - 1.0), new V3d(v3d.x, vector3dBox.maxY + 1.0), ref columnHits);
				index3 = 0;
				index4 = 1;
				// Ordering the two hits by y keeps the midpoint formula as low + half the span,
				// e.g. hits at y 2 and 8 give 2 + 3 = 5.
				if (columnHits[0].y > columnHits[1].y)
				{
					index3 = 1;
					index4 = 0;
				}
				v3d.y = columnHits[index3].y + ((columnHits[index4].y - columnHits[index3].y) * 0.5);
			}
			// If neither probe crossed the polygon twice, the freshly constructed V3d is returned
			// untouched.
			return v3d;
		}

		/// <summary>
		/// Fans triangles from list[0], takes their unweighted centroids and recurses on them. Each
		/// round shrinks the count by two until one or two points remain. For example, 5 points
		/// give 3 centroids, which give 1 point; 4 points give 2 centroids, whose midpoint is
		/// returned.
		/// </summary>
		public static V3d CalPolygonCenterPoint(List<V3d> list)
		{
			if (1 == list.Count)
			{
				return list[0];
			}
			if (2 == list.Count)
			{
				return new V3d((list[0].X + list[1].X) / 2.0, (list[0].Y + list[1].Y) / 2.0);
			}
			if (list.Count >= 3)
			{
				List<V3d> centroids = new List<V3d>();
				for (int i = 1; i < list.Count - 1; i++)
				{
					centroids.Add(CalTriCenterPoint(list[0], list[i], list[i + 1]));
				}
				return CalPolygonCenterPoint(centroids);
			}
			// Only an empty list reaches this throw.
			throw new Exception(PartStrings.LanveRixStrings.Get(2456));
		}

		public static V3d CalTriCenterPoint(V3d pt1, V3d pt2, V3d pt3)
		{
			double x = (GetX(pt1) + pt2.X + GetX(pt3)) / 3.0;
			double y = pt1.Y + GetY(pt2) + GetY(pt3);
			y /= 3.0;
			return new V3d(x, y);
		}

		public static V3d CenterPoint(V3d[] Polygon)
		{
			if (!GisBool.CanPolygon(Polygon))
			{
				throw new Exception(PartStrings.LanveRixStrings.Get(2474));
			}
			// Area-weighted centroid: the polygon is fanned from Polygon[0] into Length-2
			// triangles, and each triangle's centroid is weighted by its share of the total area.
			// For the unit square (0,0),(1,0),(1,1),(0,1), centroids (2/3,1/3) and (1/3,2/3) have
			// weight 1 each, giving (0.5,0.5).
			V3d[] centroids = new V3d[Polygon.Length - 2];
			double[] weights = new double[Polygon.Length - 2];
			int pointCount = Polygon.Length;
			int prev = 1;
			// Fan triangulation from Polygon[0]; prev follows j so each triangle
			// (0, j-1, j) is written to its own slot j-2.
			for (int j = prev + 1; j < pointCount; j++)
			{
				prev = j - 1;
				centroids[prev - 1] = new V3d((Polygon[0].x + Polygon[prev].x + Polygon[j].x) / 3.0, (Polygon[0].y + Polygon[prev].y + Polygon[j].y) / 3.0, 0.0);
				// Cross product of the two edges from Polygon[0], which is twice the signed
				// triangle area. The factor of two cancels in share, and a clockwise ring gives
				// all-negative weights whose ratios stay positive.
				weights[prev - 1] = ((Polygon[prev].x - Polygon[0].x) * (Polygon[j].y - Polygon[0].y)) - ((Polygon[j].x - Polygon[0].x) * (Polygon[prev].y - Polygon[0].y));
			}
			double totalWeight = 0.0;
			for (int i = 0; i < weights.Length; i++)
			{
				totalWeight += weights[i];
			}
			V3d vector = new V3d();
			for (int i = 0; i < centroids.Length; i++)
			{
				// A zero totalWeight (all vertices collinear) makes every share NaN or infinite.
				double share = weights[i] / totalWeight;
				if (centroids[i] != null)
				{
					vector = new V3d((centroids[i].x * share) + vector.x, (centroids[i].y * share) + vector.y, 0.0);
				}
			}
			return vector;
		}

		/// <summary>
		/// Vertex 0 is never rounded. For an open line the corners are the interior vertices. When
		/// CanPolygon accepts the points, the last vertex is also a corner and closes back to
		/// lines[0].
		/// </summary>
		public static V3d[] Smooth(V3d[] lines, int density)
		{
			int num = lines.Length - 1;
			if (GisBool.CanPolygon(lines))
			{
				num++;
			}
			List<V3d> list = new List<V3d>();
			for (int vertex = 1; vertex < num; vertex++)
			{
				Trigon corner;
				if (vertex != lines.Length - 1)
				{
					corner = new Trigon(lines[vertex], lines[vertex - 1], lines[vertex + 1]);
				}
				else
				{
					corner = new Trigon(lines[vertex], lines[vertex - 1], lines[0]);
				}
				List<V3d> arc = SmoothLine(corner, density);
				for (int i = 0; i < arc.Count; i++)
				{
					list.Add(arc[i]);
				}
			}
			// A polygon is made of the arc points alone. An open line keeps its original first and
			// last points around the arcs, e.g. 4 points at density 1 give 2 arcs of 3 points plus
			// 2 ends, which is 8 points.
			if (IsPolygon(lines))
			{
				num = CountOf(list);
			}
			else
			{
				num = list.Count + 2;
			}
			V3d[] @object = new V3d[num];
			if (IsPolygon(lines))
			{
				for (int index = 0; index < num; index++)
				{
					@object[index] = list[index];
				}
			}
			else
			{
				@object[0] = lines[0];
				for (int i = 0; i < list.Count; i++)
				{
					@object[i + 1] = list[i];
				}
				@object[num - 1] = lines[lines.Length - 1];
			}
			return @object;
		}

		/// <summary>
		/// The two arm points are combined, then pulled toward the corner, and the circle through
		/// that point and its circumcenter sets the curve. NormalLine then clips the arm directions
		/// to that circle to get the arc's ends.
		/// </summary>
		public static List<V3d> SmoothLine(Trigon Trigon, int density)
		{
			V3d[] array = NormalLine(Trigon);
			V3d point = GisCalc.Center(array[0], array[1]);
			point = GisCalc.Center(Trigon.pointA, point);
			Trigon trigon = new Trigon(point, array[0], array[1]);
			V3d point2 = trigon.Circumcenter();
			Circle_ circle = new Circle_(point2, GisCalc.Distance(point2, point));
			array = NormalLine(Trigon, circle);
			List<V3d> list = new List<V3d>();
			list.Add(array[0]);
			list.Add(array[1]);
			// Each pass turns n points into 2n-1, so the arc has 2^density + 1 points, e.g. 9 for
			// density 3, and just its two ends for density 0.
			for (int i = 0; i < density; i++)
			{
				list = Addpoint(circle, list);
			}
			return list;
		}

		/// <summary>
		/// Keeps every input point and inserts GisCalc.Center(Circle, ...) between each
		/// neighbouring pair. An empty list throws at the final index.
		/// </summary>
		public static List<V3d> Addpoint(Circle_ Circle, List<V3d> lines)
		{
			List<V3d> list = new List<V3d>();
			for (int i = 0; i < lines.Count - 1; i++)
			{
				list.Add(lines[i]);
				list.Add(GisCalc.Center(Circle, lines[i], lines[i + 1]));
			}
			list.Add(lines[lines.Count - 1]);
			return list;
		}

		/// <summary>
		/// For each arm, when CircleNodes returns hits, the hit lying on the segment from pointA to
		/// that arm's Node (zero tolerance) is chosen, otherwise the second hit. result serves
		/// first as that test segment and is then overwritten with the two chosen points.
		/// </summary>
		public static V3d[] NormalLine(Trigon Trigon, Circle_ Circle)
		{
			V3d item = GisCalc.Node(Circle.center, Trigon.pointA, Trigon.pointB);
			V3d item2 = (V3d)NodeOf(Circle.center, Trigon.pointA, Trigon.pointC);
			V3d[] hitsB = (V3d[])CircleNodesOf(Circle, Trigon.pointA, item);
			V3d[] hitsC = (V3d[])CircleNodesOf(Circle, Trigon.pointA, item2);
			V3d[] result = new V3d[2];
			result[0] = Trigon.pointA;
			if (hitsB != null)
			{
				result[1] = item;
				if (GisBool.PointInLines(hitsB[0], result, 0.0))
				{
					item = hitsB[0];
				}
				else
				{
					item = hitsB[1];
				}
			}
			if (hitsC != null)
			{
				result[1] = item2;
				if (GisBool.PointInLines(hitsC[0], result, 0.0))
				{
					item2 = hitsC[0];
				}
				else
				{
					item2 = hitsC[1];
				}
			}
			result[0] = item;
			result[1] = item2;
			return result;
		}

		/// <summary>
		/// Passes the shorter arm first so the offset distance is taken along it; equal arms treat
		/// pointB as the shorter.
		/// </summary>
		public static V3d[] NormalLine(Trigon Trigon)
		{
			V3d[] result = new V3d[2];
			double armB = DistanceOf(Trigon.pointA, Trigon.pointB);
			double armC = GisCalc.Distance(Trigon.pointA, Trigon.pointC);
			if (armB > armC)
			{
				result = NormalLine(Trigon.pointA, Trigon.pointC, Trigon.pointB);
			}
			else
			{
				result = NormalLine(Trigon.pointA, Trigon.pointB, Trigon.pointC);
			}
			return result;
		}

		/// <summary>
		/// point3 lies 2% of the way from point0 to point1. Its distance from point0 becomes the
		/// radius handed, with point2, to GisCalc.CircleNode.
		/// </summary>
		public static V3d[] NormalLine(V3d point0, V3d point1, V3d point2)
		{
			V3d point3 = PartPoint(point0, point1);
			double radius = GisCalc.Distance(point0, point3);
			V3d point4 = GisCalc.CircleNode(new Circle_(point0, radius), point2);
			return new V3d[2]
			{
				point3,
				point4
			};
		}

		/// <summary>
		/// Linear interpolation with z set to 0: x of 0 returns point0's position and 1 returns
		/// point1's. For example, (0,0) to (10,20) at 0.02 gives (0.2,0.4).
		/// </summary>
		public static V3d PartPoint(V3d point0, V3d point1, double x)
		{
			double dx = point1.x - point0.x;
			double dy = point1.y - point0.y;
			dx *= x;
			dy *= x;
			return new V3d(point0.x + dx, point0.y + dy, 0.0);
		}

		public static V3d PartPoint(V3d point0, V3d point1)
		{
			return PartPoint(point0, point1, 0.02);
		}

		/// <summary>
		/// Equal x values give an infinite slope, or NaN when the points coincide, rather than an
		/// exception.
		/// </summary>
		public static double GetSlope(V3d v1, V3d v2)
		{
			return (v1.y - v2.y) / (v1.x - v2.x);
		}

		/// <summary>
		/// These object-typed helpers cast their arguments, so a value of another type throws
		/// InvalidCastException.
		/// </summary>
		internal static double GetX(object a)
		{
			return ((V3d)a).X;
		}

		internal static double GetY(object a)
		{
			return ((V3d)a).Y;
		}

		internal static bool IsPolygon(object a)
		{
			return GisBool.CanPolygon((V3d[])a);
		}

		internal static int CountOf(object a)
		{
			return ((List<V3d>)a).Count;
		}

		internal static object NodeOf(object a, object b, object c)
		{
			return GisCalc.Node((V3d)a, (V3d)b, (V3d)c);
		}

		internal static object CircleNodesOf(object a, object b, object c)
		{
			return GisCalc.CircleNodes((Circle_)a, (V3d)b, (V3d)c);
		}

		internal static double DistanceOf(object a, object b)
		{
			return GisCalc.Distance((V3d)a, (V3d)b);
		}
	}
}
