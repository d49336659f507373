// Stand-in for the Tekla Structures host's Open API (Tekla.Structures.Solid and the solid of a
// part), which no registry serves: a part's solid is the convex box swept along its reference
// line, with faces, loops, vertices and edges as the host hands them out.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures
{
    /// <summary>Walks a list the way the host's enumerators do: MoveNext, then Current.</summary>
    public class ListEnumerator<T> : IEnumerator
    {
        private readonly IList<T> items;
        private int index = -1;

        public ListEnumerator(IList<T> items) { this.items = items; }

        public T Current => items[index];
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++index < items.Count;
        public void Reset() { index = -1; }
    }
}

namespace Tekla.Structures.Solid
{
    public class Edge
    {
        public Point StartPoint { get; internal set; }
        public Point EndPoint { get; internal set; }
    }

    public class Loop
    {
        internal List<Point> Vertices = new List<Point>();
        public VertexEnumerator GetVertexEnumerator() => new VertexEnumerator(Vertices);
    }

    public class Face
    {
        internal List<Loop> Loops = new List<Loop>();
        public Vector Normal { get; internal set; }
        public LoopEnumerator GetLoopEnumerator() => new LoopEnumerator(Loops);
    }

    public class EdgeEnumerator : ListEnumerator<Edge> { public EdgeEnumerator(IList<Edge> items) : base(items) { } }
    public class FaceEnumerator : ListEnumerator<Face> { public FaceEnumerator(IList<Face> items) : base(items) { } }
    public class LoopEnumerator : ListEnumerator<Loop> { public LoopEnumerator(IList<Loop> items) : base(items) { } }
    public class VertexEnumerator : ListEnumerator<Point> { public VertexEnumerator(IList<Point> items) : base(items) { } }
}

namespace Tekla.Structures.Model
{
    using Tekla.Structures.Solid;

    public class Solid
    {
        public enum SolidCreationTypeEnum { NORMAL, NOMINAL }

        private readonly Point[] corners;
        private readonly List<Face> faces = new List<Face>();
        private readonly List<Edge> edges = new List<Edge>();

        /// <summary>Box from its eight corners, corner index bits (1, 2, 4) = (axis 1, axis 2, axis 3).</summary>
        internal Solid(Point[] corners)
        {
            this.corners = corners;
            for (int bit = 1; bit < 8; bit <<= 1)
            {
                int p = bit == 1 ? 2 : 1, q = bit == 4 ? 2 : 4;
                for (int side = 0; side < 2; side++)
                {
                    int b = side * bit;
                    var loop = new Loop { Vertices = { corners[b], corners[b | p], corners[b | p | q], corners[b | q] } };
                    var normal = new Vector(corners[b ^ bit] - corners[b]);
                    normal.Normalize(-1);
                    faces.Add(new Face { Normal = normal, Loops = { loop } });
                }
                for (int i = 0; i < 8; i++)
                    if ((i & bit) == 0)
                        edges.Add(new Edge { StartPoint = corners[i], EndPoint = corners[i | bit] });
            }
        }

        /// <summary>
        /// These bounds, like every corner of this solid, are in global coordinates whatever the
        /// current work plane is, while Tekla gives solid points in the current work plane.
        /// </summary>
        public Point MinimumPoint => new Point(corners.Min(c => c.X), corners.Min(c => c.Y), corners.Min(c => c.Z));
        public Point MaximumPoint => new Point(corners.Max(c => c.X), corners.Max(c => c.Y), corners.Max(c => c.Z));

        public FaceEnumerator GetFaceEnumerator() => new FaceEnumerator(faces);
        public EdgeEnumerator GetEdgeEnumerator() => new EdgeEnumerator(edges);

        public ArrayList Intersect(LineSegment segment) => Intersect(segment.Point1, segment.Point2);

        /// <summary>Points where the segment crosses the solid's faces.</summary>
        public ArrayList Intersect(Point point1, Point point2)
        {
            var points = new ArrayList();
            foreach (var face in faces)
            {
                var point = Intersection.LineSegmentToPlane(new LineSegment(point1, point2), new GeometricPlane(face.Loops[0].Vertices[0], face.Normal));
                if (point != null && faces.All(f => Vector.Dot(point - f.Loops[0].Vertices[0], f.Normal) < 1e-6)
                    && !points.OfType<Point>().Any(p => Distance.PointToPoint(p, point) < 1e-6))
                    points.Add(point);
            }
            return points;
        }
    }
}
