/*
 * Widens one axis-aligned box so that it also covers another box, on the chosen axes only. For
 * each axis whose flag is set, the box keeps the smaller of the two minima and the larger of the
 * two maxima; the other axes keep their values.
 */
using Tekla.Structures.Geometry3d;

namespace Lanrenix.SteelStructures.ModelExtensions.Geometry3d
{
    public static class AABBExtensiond
    {
        /// <summary>
        /// The new bounds are written into the coordinates of aabb's MinPoint and MaxPoint, and
        /// nothing is returned. For example, an X range of 0..10 combined with -5..4 becomes
        /// -5..10.
        /// </summary>
        public static void Combine(this AABB aabb, AABB other, bool combine_x, bool combine_y, bool combine_z)
        {
            if (combine_x)
            {
                if (other.MinPoint.X < aabb.MinPoint.X)
                {
                    aabb.MinPoint.X = other.MinPoint.X;
                }
                if (other.MaxPoint.X > aabb.MaxPoint.X)
                {
                    aabb.MaxPoint.X = other.MaxPoint.X;
                }
            }
            if (combine_y)
            {
                if (other.MinPoint.Y < aabb.MinPoint.Y)
                {
                    aabb.MinPoint.Y = other.MinPoint.Y;
                }
                if (other.MaxPoint.Y > aabb.MaxPoint.Y)
                {
                    aabb.MaxPoint.Y = other.MaxPoint.Y;
                }
            }
            if (combine_z)
            {
                if (other.MinPoint.Z < aabb.MinPoint.Z)
                {
                    aabb.MinPoint.Z = other.MinPoint.Z;
                }
                if (other.MaxPoint.Z > aabb.MaxPoint.Z)
                {
                    aabb.MaxPoint.Z = other.MaxPoint.Z;
                }
            }
        }
    }
}
