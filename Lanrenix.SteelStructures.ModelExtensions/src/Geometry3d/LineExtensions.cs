/*
 * Measures the gap between two lines by projecting this line's origin onto the other line and
 * taking that projected point's distance back to this line.
 */
using System;
using Tekla.Structures.Geometry3d;

namespace Lanrenix.SteelStructures.ModelExtensions.Geometry3d
{
    public static class LineExtensions
    {
        /// <summary>
        /// For parallel lines this gives their separation, rounded to 3 decimals by default.
        /// </summary>
        public static double GetDistance(this Line this_line, Line other_line, int rounding_digits = 3)
        {
            return Math.Round(Distance.PointToLine(Projection.PointToLine(this_line.Origin, other_line), this_line), rounding_digits);
        }
    }
}
