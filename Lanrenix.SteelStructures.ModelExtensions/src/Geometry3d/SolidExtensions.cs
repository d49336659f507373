/*
 * Queries on Tekla solids. They collect faces, edges and distinct edge end points, and find where
 * each of two solids' edges meets the other solid. They also box the solid by its extreme points,
 * cut its faces with a plane or a long segment along a line, and find a face plane through a
 * point. Each helper walks the solid's face or edge enumerator from the start. GetEdges and the
 * plane and line point queries are lazy, while the others build lists or sets. Duplicate removal
 * depends on the Tekla Point type's own equality and hashing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Solid;

namespace Lanrenix.SteelStructures.ModelExtensions.Geometry3d
{
    public static class SolidExtensions
    {
        /// <summary>
        /// Builds the full list eagerly so callers can enumerate it repeatedly; GetIntersections
        /// and the plane overload of GetIntersectionPoints build on it.
        /// </summary>
        public static List<Face> GetFaces(this Solid solid)
        {
            List<Face> faces_list = new List<Face>();

            FaceEnumerator faceEnumerator = solid.GetFaceEnumerator();

            while (faceEnumerator.MoveNext())
            {
                faces_list.Add(faceEnumerator.Current);
            }

            return faces_list;
        }
        /// <summary>
        /// Lazy iterator that skips any enumerator item that is not an Edge.
        /// </summary>
        public static IEnumerable<Edge> GetEdges(this Solid solid)
        {
            EdgeEnumerator edges = solid.GetEdgeEnumerator();

            while (edges.MoveNext())
            {
                if (!(edges.Current is Edge edge))
                    continue;

                yield return edge;
            }
        }

        public static List<Point> GetPoints(this Solid solid)
        {
            // A set is used because each vertex ends several edges. A box has 12 edges and 24 end
            // points but 8 corners, provided Point equality matches them.
            HashSet<Point> points_set = new HashSet<Point>();

            EdgeEnumerator edgeEnumerator = solid.GetEdgeEnumerator();

            while (edgeEnumerator.MoveNext())
            {
                var edge = edgeEnumerator.Current as Edge;

                if (!points_set.Contains(edge.StartPoint))
                    points_set.Add(edge.StartPoint);

                if (!points_set.Contains(edge.EndPoint))
                    points_set.Add(edge.EndPoint);
            }

            return points_set.ToList();
        }
        /// <summary>
        /// Both directions are checked because an edge of one solid can cross the other solid even
        /// where no edge of the other crosses the first.
        /// </summary>
        public static HashSet<Point> GetIntersectionPoints(this Solid first_solid, Solid second_solid)
        {
            HashSet<Point> points = new HashSet<Point>();

            List<Edge> first_solid_edges = first_solid.GetEdgeEnumerator().ToEnumerable<Edge>().ToList();
            List<Edge> second_solid_edges = second_solid.GetEdgeEnumerator().ToEnumerable<Edge>().ToList();

            first_solid_edges.ForEach(edge =>
            {
                // OfType keeps only the Point items of the Intersect result.
                var intersections = second_solid.Intersect(edge.StartPoint, edge.EndPoint).OfType<Point>();

                foreach (var point in intersections)
                {
                    if (!points.Contains(point))
                        points.Add(point);
                }
            });

            second_solid_edges.ForEach(edge =>
            {
                var intersections = first_solid.Intersect(edge.StartPoint, edge.EndPoint).OfType<Point>();

                foreach (var point in intersections)
                {
                    if (!points.Contains(point))
                        points.Add(point);
                }
            });

            return points;
        }
        public static AABB GetAABB(this Solid solid)
        {
            return new AABB(solid.MinimumPoint, solid.MaximumPoint);
        }

        /// <summary>
        /// One segment comes from each face the plane cuts. Faces whose GetIntersection returns
        /// null are dropped.
        /// </summary>
        public static List<LineSegment> GetIntersections(this Solid solid, GeometricPlane plane)
        {
            var faces = solid.GetFaces();

            var intersections = faces.Select(
                face => face.GetIntersection(plane)
                ).Where(
                intersection => intersection != null).ToList();

            return intersections;
        }

        /// <summary>
        /// Flattens each cut segment to its points and drops repeats, so a corner shared by two
        /// adjacent segments appears once. The query reruns on each enumeration.
        /// </summary>
        public static IEnumerable<Point> GetIntersectionPoints(this Solid solid, GeometricPlane plane)
        {
            return solid.GetFaces().Select(
                face => face.GetIntersection(plane)
                ).Where(
                intersection => intersection != null).SelectMany(
                edge => edge.GetPoints()
                ).Distinct();
        }

        public static IEnumerable<Point> GetIntersectionPoints(this Solid solid, Line line, double tolerance = 0.01)
        {
            Vector vector_normal = new Vector(line.Direction);
            // Normalize(10000) sets the length to 10000. With direction (0,0,1) the segment runs
            // from origin minus 10000 in Z to origin plus 10000, so anything beyond that reach
            // along the line is not found.
            vector_normal.Normalize(10000);

            var intersection_line = new LineSegment()
            {
                Point1 = line.Origin + vector_normal,
                Point2 = line.Origin - vector_normal,
            };

            return solid.Intersect(intersection_line).OfType<Point>();
        }

        public static GeometricPlane GetPointPlane(this Solid solid, Point point)
        {
            FaceEnumerator faceEnumerator = solid.GetFaceEnumerator();

            while (faceEnumerator.MoveNext())
            {
                // The plane is built from the face's first point and its normal. It extends past
                // the face, so a point outside the face but on its plane also matches.
                GeometricPlane plane = new GeometricPlane()
                {
                    Origin = faceEnumerator.Current.GetPoints().First(),
                    Normal = faceEnumerator.Current.Normal
                };

                // Rounding to 2 digits means a point up to 0.005 from the plane counts as on it.
                // The first matching face wins, and null comes back if none match.
                double distance = Math.Round(Distance.PointToPlane(point, plane), 2);

                if (distance == 0)
                {
                    return plane;
                }
            }

            return null;
        }
    }
}
