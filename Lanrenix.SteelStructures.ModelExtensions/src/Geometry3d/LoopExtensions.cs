/*
 * Turns a solid loop's vertices into a closed chain of line segments, and also lists the vertices
 * lazily.
 */
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Solid;

namespace Lanrenix.SteelStructures.ModelExtensions.Geometry3d
{
    public static class LoopExtensions
    {
        /// <summary>
        /// Vertices are buffered into an array so that consecutive pairs can be joined before Last
        /// to First closes the chain. For example, a triangle ABC yields AB, BC and CA.
        /// </summary>
        public static List<LineSegment> GetEdges(this Loop loop)
        {
            List<LineSegment> lineSegments = new List<LineSegment>();
            List<Point> points = new List<Point>();

            VertexEnumerator vertices = loop.GetVertexEnumerator();
            while (vertices.MoveNext())
            {
                points.Add(vertices.Current);
            }

            Point[] points_array = points.ToArray();

            for (int c = 1; c < points_array.Length; c++)
            {
                LineSegment segment = new LineSegment(points_array[c - 1], points_array[c]);
                lineSegments.Add(segment);
            }

            // On an empty loop, Last() throws. A single vertex yields one zero-length segment.
            lineSegments.Add(new LineSegment(points_array.Last(), points_array.First()));

            return lineSegments;
        }

        public static IEnumerable<Point> GetPoints(this Loop loop)
        {
            VertexEnumerator vertexes = loop.GetVertexEnumerator();
            while (vertexes.MoveNext())
            {
                yield return vertexes.Current;
            }
        }
    }
}
