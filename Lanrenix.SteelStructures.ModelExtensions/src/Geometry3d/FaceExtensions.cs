/*
 * Helpers over a solid Face: walking its loops and vertices, building its edges, deriving its
 * plane, intersecting it with planes, segments and lines, testing whether a point is inside, and
 * summing its outline length. Edges come from LoopExtensions.GetEdges, which closes each loop. The
 * plane-based methods build a GeometricPlane from the first vertex and the face normal. The line
 * intersection then accepts a hit only if IsPointInside confirms it. The enumerating methods are
 * lazy, so loops are read only when the result is consumed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Solid;

namespace Lanrenix.SteelStructures.ModelExtensions.Geometry3d
{
    public static class FaceExtensions
    {
        /// <summary>
        /// Each enumeration of the result calls GetLoopEnumerator again.
        /// </summary>
        public static IEnumerable<Loop> GetLoops(this Face face)
        {
            LoopEnumerator loops = face.GetLoopEnumerator();
            while (loops.MoveNext())
            {
                yield return loops.Current;
            }
        }
        /// <summary>
        /// Flattens the edges of every loop into one list, each loop including its closing edge.
        /// </summary>
        public static List<LineSegment> GetEdges(this Face face)
        {
            return face.GetLoops().SelectMany(loop => loop.GetEdges()).ToList();
        }
        public static IEnumerable<Point> GetPoints(this Face face)
        {
            LoopEnumerator loops = face.GetLoopEnumerator();
            while (loops.MoveNext())
            {
                VertexEnumerator vertexes = loops.Current.GetVertexEnumerator();
                while (vertexes.MoveNext())
                {
                    yield return vertexes.Current;
                }
            }
        }
        /// <summary>
        /// Returns the first vertex of the first loop that has one. A face with no vertices gives a
        /// default-constructed Point.
        /// </summary>
        public static Point GetAnyPoint(this Face face)
        {
            LoopEnumerator loops = face.GetLoopEnumerator();
            while (loops.MoveNext())
            {
                VertexEnumerator vertexes = loops.Current.GetVertexEnumerator();
                while (vertexes.MoveNext())
                {
                    return vertexes.Current;
                }
            }
            return new Point();
        }
        /// <summary>
        /// Collects each edge's crossing with the plane. A segment is returned only when exactly
        /// two crossings exist; any other count, including none, gives null.
        /// </summary>
        public static LineSegment GetIntersection(this Face face, GeometricPlane plane)
        {
            List<Point> intersecting_points = face.GetEdges()
                                                  .Select(edge => Intersection.LineSegmentToPlane(edge, plane))
                                                  .Where(point => (point != null))
                                                  .ToList();
            if (intersecting_points.Count == 2)
            {
                return new LineSegment(intersecting_points.First(), intersecting_points.Last());
            }
            return null;
        }
        /// <summary>
        /// Builds the plane the same way the intersection methods do, but returns null when the
        /// face has no vertex.
        /// </summary>
        public static GeometricPlane GetPlane(this Face face)
        {
            LoopEnumerator loops = face.GetLoopEnumerator();
            while (loops.MoveNext())
            {
                VertexEnumerator vertexes = loops.Current.GetVertexEnumerator();
                while (vertexes.MoveNext())
                {
                    return new GeometricPlane(vertexes.Current, face.Normal);
                }
            }
            return null;
        }

        /// <summary>
        /// The segment is intersected with the face's unbounded plane, and the hit is not checked
        /// against the outline. First() throws on a face with no vertices.
        /// </summary>
        public static Point GetIntersection(this Face face, LineSegment segment)
        {
            Point any_point_in_face = face.GetPoints().First();
            GeometricPlane face_plane = new GeometricPlane(any_point_in_face, face.Normal);
            return Intersection.LineSegmentToPlane(segment, face_plane);
        }

        /// <summary>
        /// Unlike the segment overload, a hit on the plane is returned only when IsPointInside
        /// accepts it with the given tolerance.
        /// </summary>
        public static Point GetIntersection(this Face face, Line line, double tolerance = 0.01)
        {
            Point any_point_in_face = face.GetPoints().First();
            GeometricPlane face_plane = new GeometricPlane(any_point_in_face, face.Normal);
            Point intersecting_point = Intersection.LineToPlane(line, face_plane);
            if (intersecting_point != null && face.IsPointInside(intersecting_point, tolerance))
            {
                return intersecting_point;
            }
            return null;
        }
        public static bool IsPointInside(this Face face, Point point, double tolerance = 0.01)
        {
            List<LineSegment> edges = face.GetEdges();
            // Casts a ray 100000 long one way along the first edge's direction and counts edge
            // crossings; the range assumes model extents stay within that length.
            Vector direction = edges.First().GetDirectionVector();
            direction.Normalize(100000.00);

            LineSegment segment = new LineSegment(point, point + (Point)direction);

            // For example, a point at the centre of a square sends its ray across one edge, so the
            // count is 1 and the point is inside. A point to the left of the square crosses two
            // edges and is outside.
            int intersections = edges.Count(edge => edge.IsIntersect(segment, tolerance));

            // An odd count of crossings means the point is inside.
            return intersections % 2 == 1;
        }

        /// <summary>
        /// Sums every loop's perimeter, including its closing edge, so hole outlines are added to
        /// the outer outline. For example, a 100 by 50.4 rectangle totals 300.8 and returns 301.
        /// </summary>
        public static int GetFacePerimeter(this Face face)
        {
            double perimeter = 0;
            LoopEnumerator loops = face.GetLoopEnumerator();
            while (loops.MoveNext())
            {
                VertexEnumerator vertexes = loops.Current.GetVertexEnumerator();
                // These are reset for each loop, so the last vertex of one loop is never joined to
                // the next loop.
                Point previous_point = null;
                Point first_point = null;
                while (vertexes.MoveNext())
                {
                    Point current_point = vertexes.Current;
                    if (previous_point != null)
                    {
                        perimeter += Distance.PointToPoint(previous_point, current_point);
                    }
                    else
                        first_point = current_point;
                    previous_point = current_point;
                }
                // The closing edge from the last vertex back to the first.
                if (first_point != null)
                    perimeter += Distance.PointToPoint(previous_point, first_point);
            }
            // Only the sum is rounded to a whole number.
            return (int)Math.Round(perimeter);
        }
    }
}
