/*
 * Geometry helpers over Tekla points and WPF Point3D values. They round coordinates in place or
 * into a copy, take midpoints, and box a list of points after a matrix transform. They also carry
 * Point3D through a Tekla matrix, measure distance to a plane or line by projection, and move or
 * overwrite coordinates. Methods returning void change the point passed in, so any caller sharing
 * that point sees the change.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using System.Windows.Media.Media3D;
using Tekla.Structures.Model;

namespace Lanrenix.SteelStructures.ModelExtensions.Geometry3d
{
    public static class PointExtensions
    {
        /// <summary>
        /// Straight-line Euclidean distance; for example (0,0,0) to (3,4,0) gives 5.
        /// </summary>
        private static double get_distance_between(Point first_point, Point second_point)
        {
            return Math.Sqrt(Math.Pow(second_point.X - first_point.X, 2) + Math.Pow(second_point.Y - first_point.Y, 2) + Math.Pow(second_point.Z - first_point.Z, 2));
        }

        public static void Round(this Point point, int digits = 1)
        {
            // AwayFromZero makes a midpoint round outward, so 2.25 with one digit becomes 2.3,
            // where the default to-even rounding would give 2.2.
            point.X = Math.Round(point.X, digits, MidpointRounding.AwayFromZero);
            point.Y = Math.Round(point.Y, digits, MidpointRounding.AwayFromZero);
            point.Z = Math.Round(point.Z, digits, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Same rounding as Round, but it leaves the source point untouched.
        /// </summary>
        public static Point RoundCopy(this Point point, int digits = 1)
        {
            return new Point()
            {
                X = Math.Round(point.X, digits, MidpointRounding.AwayFromZero),
                Y = Math.Round(point.Y, digits, MidpointRounding.AwayFromZero),
                Z = Math.Round(point.Z, digits, MidpointRounding.AwayFromZero)
            };
        }

        /// <summary>
        /// Component-wise average; for example (0,0,0) and (10,4,-2) give (5,2,-1).
        /// </summary>
        public static Point GetCenterPoint(this Point point, Point other)
        {
            return new Point()
            {
                X = (point.X + other.X) / 2,
                Y = (point.Y + other.Y) / 2,
                Z = (point.Z + other.Z) / 2
            };
        }

        public static Point3D GetCenterPoint(this Point3D point, Point3D other)
        {
            return new Point3D()
            {
                X = (point.X + other.X) / 2,
                Y = (point.Y + other.Y) / 2,
                Z = (point.Z + other.Z) / 2
            };
        }

        /// <summary>
        /// Box of the points after the matrix transform. It starts from a default AABB, which the
        /// first point sets on both ends.
        /// </summary>
        public static AABB GetAABB(this List<Point> points, Matrix matrix)
        {
            AABB aabb = new AABB();
            points.ForEach(point =>
            {
                // Points are transformed before the comparisons, so the box lies in the matrix's
                // target coordinates. Each axis updates min and max independently. An empty list
                // returns the starting box unchanged.
                Point transformedPoint = matrix.Transform(point);

                if (transformedPoint.X < aabb.MinPoint.X)
                    aabb.MinPoint.X = transformedPoint.X;
                if (transformedPoint.X > aabb.MaxPoint.X)
                    aabb.MaxPoint.X = transformedPoint.X;

                if (transformedPoint.Y < aabb.MinPoint.Y)
                    aabb.MinPoint.Y = transformedPoint.Y;
                if (transformedPoint.Y > aabb.MaxPoint.Y)
                    aabb.MaxPoint.Y = transformedPoint.Y;

                if (transformedPoint.Z < aabb.MinPoint.Z)
                    aabb.MinPoint.Z = transformedPoint.Z;
                if (transformedPoint.Z > aabb.MaxPoint.Z)
                    aabb.MaxPoint.Z = transformedPoint.Z;
            });

            return aabb;
        }

        public static Point3D Transform(this Matrix matrix, Point3D point)
        {
            // Matrix.Transform works on Tekla points, so the Point3D goes through a temporary
            // Point and back into a new Point3D.
            Point point_for_transformation = new Point()
            {
                X = point.X,
                Y = point.Y,
                Z = point.Z
            };

            point_for_transformation = matrix.Transform(point_for_transformation);

            return new Point3D()
            {
                X = point_for_transformation.X,
                Y = point_for_transformation.Y,
                Z = point_for_transformation.Z
            };
        }

        public static double GetDistance(this Point point, GeometricPlane plane, int rounding_digits = 3)
        {
            // The distance is measured to the point's perpendicular foot on the plane. Math.Round
            // here uses default to-even rounding, unlike Round above; with 3 digits, 12.34567
            // becomes 12.346.
            Point projection_point = Projection.PointToPlane(point, plane);
            double distance = get_distance_between(point, projection_point);

            return Math.Round(distance, rounding_digits);
        }

        public static double GetDistance(this Point point, Line line, int rounding_digits = 3)
        {
            // Same measure against the line's projection point, with the same rounding.
            Point projection_point = Projection.PointToLine(point, line);
            double distance = get_distance_between(point, projection_point);

            return Math.Round(distance, rounding_digits);
        }

        public static void Move(this Point point, Vector movement_vector)
        {
            // Adds the vector in place; for example (1,2,3) moved by (10,0,-1) becomes (11,2,2).
            point.X += movement_vector.X;
            point.Y += movement_vector.Y;
            point.Z += movement_vector.Z;
        }

        public static void Move(this ContourPoint point, Vector movement_vector)
        {
            point.X += movement_vector.X;
            point.Y += movement_vector.Y;
            point.Z += movement_vector.Z;
        }

        public static void CopyCoordinates(this ContourPoint point, Point source)
        {
            // Overwrites only X, Y and Z, so any other data on the contour point stays as it was.
            point.X = source.X;
            point.Y = source.Y;
            point.Z = source.Z;
        }
    }
}
