/*
 * Transforms a direction vector by transforming its tip and the origin and subtracting the two, so
 * the matrix's translation cancels and only its rotation and scaling remain.
 */
using Tekla.Structures.Geometry3d;

namespace Lanrenix.SteelStructures.ModelExtensions.Geometry3d
{
    public static class MatrixExtensions
    {
        public static Vector Transform(this Matrix matrix, Vector vector)
        {
            return new Vector(matrix.Transform((Point)vector) - matrix.Transform(new Point()));
        }
    }
}
