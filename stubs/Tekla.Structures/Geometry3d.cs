// Stand-in for the Tekla Structures host's Open API (Tekla.Structures.Geometry3d), which no
// registry serves: plain vector math with only the members this project calls.
using System;

namespace Tekla.Structures.Geometry3d
{
    public class Point
    {
        public double X, Y, Z;

        public Point() { }
        public Point(double x, double y, double z = 0) { X = x; Y = y; Z = z; }
        public Point(Point point) : this(point.X, point.Y, point.Z) { }

        public static Point operator +(Point a, Point b) => new Point(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Point operator -(Point a, Point b) => new Point(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        public override bool Equals(object obj) => obj is Point p && p.X == X && p.Y == Y && p.Z == Z;
        public override int GetHashCode() => (X, Y, Z).GetHashCode();
        public override string ToString() => $"({X:0.##}, {Y:0.##}, {Z:0.##})";
    }

    public class Vector : Point
    {
        public Vector() { }
        public Vector(double x, double y, double z) : base(x, y, z) { }
        public Vector(Point point) : base(point) { }

        internal static Vector Scale(Point p, double factor) => new Vector(p.X * factor, p.Y * factor, p.Z * factor);
        internal static double Dot(Point a, Point b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        public Vector Cross(Vector other) => new Vector(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);
        public double GetLength() => Math.Sqrt(Dot(this, this));
        public double Normalize() => Normalize(1.0);

        public double Normalize(double length)
        {
            double current = GetLength();
            if (current == 0)
                return 0;
            X *= length / current; Y *= length / current; Z *= length / current;
            return length;
        }

        public double GetAngleBetween(Vector other) =>
            Math.Acos(Math.Max(-1, Math.Min(1, Dot(this, other) / (GetLength() * other.GetLength()))));
    }

    public class Line
    {
        public Point Origin;
        public Vector Direction;

        public Line(Point point1, Point point2) { Origin = new Point(point1); Direction = new Vector(point2 - point1); }
        public Line(LineSegment segment) : this(segment.Point1, segment.Point2) { }
    }

    public class LineSegment
    {
        public Point Point1 = new Point(), Point2 = new Point();

        public LineSegment() { }
        public LineSegment(Point point1, Point point2) { Point1 = point1; Point2 = point2; }

        public double Length() => Distance.PointToPoint(Point1, Point2);
        public Vector GetDirectionVector() { var v = new Vector(Point2 - Point1); v.Normalize(); return v; }
    }

    public class AABB
    {
        public Point MinPoint = new Point(double.MaxValue, double.MaxValue, double.MaxValue), MaxPoint = new Point(double.MinValue, double.MinValue, double.MinValue);

        public AABB() { }
        public AABB(Point min, Point max) { MinPoint = new Point(min); MaxPoint = new Point(max); }
    }

    public class CoordinateSystem
    {
        public Point Origin = new Point();
        public Vector AxisX = new Vector(1, 0, 0), AxisY = new Vector(0, 1, 0);

        public CoordinateSystem() { }
        public CoordinateSystem(Point origin, Vector axis_x, Vector axis_y) { Origin = origin; AxisX = axis_x; AxisY = axis_y; }
    }

    public class GeometricPlane
    {
        public Point Origin = new Point();
        public Vector Normal = new Vector(0, 0, 1);

        public GeometricPlane() { }
        public GeometricPlane(Point origin, Vector normal) { Origin = origin; Normal = normal; }
        public GeometricPlane(CoordinateSystem cs) : this(cs.Origin, cs.AxisX.Cross(cs.AxisY)) { }
    }

    /// <summary>Rotation rows plus translation: p' = R p + T.</summary>
    public class Matrix
    {
        internal readonly double[,] R = new double[3, 3];
        internal Point T = new Point();

        public Point Transform(Point p) => new Point(
            R[0, 0] * p.X + R[0, 1] * p.Y + R[0, 2] * p.Z + T.X,
            R[1, 0] * p.X + R[1, 1] * p.Y + R[1, 2] * p.Z + T.Y,
            R[2, 0] * p.X + R[2, 1] * p.Y + R[2, 2] * p.Z + T.Z);
    }

    public static class MatrixFactory
    {
        /// <summary>Maps coordinates local to the first system into coordinates local to the second.</summary>
        public static Matrix ByCoordinateSystems(CoordinateSystem from, CoordinateSystem to)
        {
            Vector[] f = unit_axes(from), t = unit_axes(to);
            var matrix = new Matrix();
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    matrix.R[i, j] = Vector.Dot(t[i], f[j]);
            var d = from.Origin - to.Origin;
            matrix.T = new Point(Vector.Dot(t[0], d), Vector.Dot(t[1], d), Vector.Dot(t[2], d));
            return matrix;
        }

        private static Vector[] unit_axes(CoordinateSystem cs)
        {
            var x = new Vector(cs.AxisX); x.Normalize();
            var y = new Vector(cs.AxisY); y.Normalize();
            return new[] { x, y, x.Cross(y) };
        }
    }

    public static class Distance
    {
        public static double PointToPoint(Point a, Point b) => new Vector(b - a).GetLength();
        public static double PointToLine(Point point, Line line) => PointToPoint(point, Projection.PointToLine(point, line));
        public static double PointToPlane(Point point, GeometricPlane plane) => PointToPoint(point, Projection.PointToPlane(point, plane));
    }

    public static class Projection
    {
        public static Point PointToLine(Point point, Line line) =>
            line.Origin + Vector.Scale(line.Direction, Vector.Dot(point - line.Origin, line.Direction) / Vector.Dot(line.Direction, line.Direction));

        public static Point PointToPlane(Point point, GeometricPlane plane) =>
            point - Vector.Scale(plane.Normal, Vector.Dot(point - plane.Origin, plane.Normal) / Vector.Dot(plane.Normal, plane.Normal));

        public static Line LineToPlane(Line line, GeometricPlane plane) =>
            new Line(PointToPlane(line.Origin, plane), PointToPlane(line.Origin + line.Direction, plane));
    }

    public static class Intersection
    {
        /// <summary>Shortest segment between two lines, null when they are parallel.</summary>
        public static LineSegment LineToLine(Line a, Line b)
        {
            var w = a.Origin - b.Origin;
            double aa = Vector.Dot(a.Direction, a.Direction), ab = Vector.Dot(a.Direction, b.Direction), bb = Vector.Dot(b.Direction, b.Direction);
            double denominator = aa * bb - ab * ab;
            if (Math.Abs(denominator) < 1e-9 * aa * bb)
                return null;
            double aw = Vector.Dot(a.Direction, w), bw = Vector.Dot(b.Direction, w);
            double s = (ab * bw - bb * aw) / denominator, t = (aa * bw - ab * aw) / denominator;
            return new LineSegment(a.Origin + Vector.Scale(a.Direction, s), b.Origin + Vector.Scale(b.Direction, t));
        }

        public static Point LineToPlane(Line line, GeometricPlane plane) => crossing(line.Origin, line.Direction, plane, false);

        public static Point LineSegmentToPlane(LineSegment segment, GeometricPlane plane) =>
            crossing(segment.Point1, segment.Point2 - segment.Point1, plane, true);

        private static Point crossing(Point origin, Point direction, GeometricPlane plane, bool bounded)
        {
            double along = Vector.Dot(direction, plane.Normal);
            if (Math.Abs(along) < 1e-12)
                return null;
            double t = Vector.Dot(plane.Origin - origin, plane.Normal) / along;
            if (bounded && (t < -1e-9 || t > 1 + 1e-9))
                return null;
            return origin + Vector.Scale(direction, t);
        }
    }
}
