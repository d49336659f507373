using System;
using Tekla.Structures.Geometry3d;
using System.Windows.Media.Media3D;

namespace Lanrenix.SteelStructures.ModelExtensions.Geometry3d
{
    public static class VectorExtensions
    {
        public static double GetInDegreesAngleBetween(this Vector vector, Vector other, int rounding_digits = 2)
        {
            return Math.Round(vector.GetAngleBetween(other) * 180 / Math.PI, rounding_digits);
        }

        /// <summary>
        /// Angle between the vector and its projection onto the plane. Both vector ends are
        /// projected so the plane's offset from the origin cancels out. A vector perpendicular to
        /// the plane projects to zero and gives 90.
        /// </summary>
        public static double GetInDegreesAngleBetween(this Vector vector, GeometricPlane plane, int rounding_digits = 2)
        {
            Vector projection_vector = new Vector(
                Projection.PointToPlane(vector, plane) - Projection.PointToPlane(new Point(), plane));
            if (projection_vector.GetLength() == 0)
                return 90;

            return Math.Round(vector.GetAngleBetween(projection_vector) * 180 / Math.PI, rounding_digits);
        }

        /// <summary>
        /// Parallel or antiparallel only when the angle rounds to exactly 0 or 180 at
        /// rounding_digits (2 by default), e.g. 179.996 counts and 179.99 does not.
        /// </summary>
        public static bool IsParallel(this Vector vector, Vector other, int rounding_digits = 2)
        {
            return vector.GetInDegreesAngleBetween(other, rounding_digits) == 0 || vector.GetInDegreesAngleBetween(other, rounding_digits) == 180;
        }

        public static Vector Cast(this Vector3D vector)
        {
            Vector new_vector = new Vector();

            new_vector.X = vector.X;
            new_vector.Y = vector.Y;
            new_vector.Z = vector.Z;

            return new_vector;
        }

        /// <summary>
        /// Transforming the origin too and subtracting removes the translation, so only rotation
        /// and scale are applied to the direction.
        /// </summary>
        public static Vector Transform(this Vector vector, Matrix matrix)
        {
            return new Vector(matrix.Transform(vector) - matrix.Transform(new Point()));
        }

        public static Vector GetNormal(this Vector vector, double length)
        {
            Vector normal = new Vector(vector);

            normal.Normalize(length);

            return normal;
        }
        /// <summary>
        /// Rescales a copy to length / value, e.g. length 10 divided by 4 gives length 2.5 in the
        /// same direction.
        /// </summary>
        public static Vector Divide(this Vector vector, double value)
        {
            Vector div_vector = new Vector(vector);

            div_vector.Normalize(vector.GetLength() / value);

            return div_vector;
        }
    }
}
