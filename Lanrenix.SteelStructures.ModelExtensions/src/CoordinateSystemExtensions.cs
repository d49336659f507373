/*
 * Computes a coordinate system's Z axis as the cross product AxisX × AxisY, without normalizing
 * it.
 */
using Tekla.Structures.Geometry3d;

namespace Lanrenix.SteelStructures.ModelExtensions
{
    public static class CoordinateSystemExtensions
    {
        public static Vector GetAxisZ(this CoordinateSystem coordinate_system)
        {
            return coordinate_system.AxisX.Cross(coordinate_system.AxisY);
        }
    }
}
