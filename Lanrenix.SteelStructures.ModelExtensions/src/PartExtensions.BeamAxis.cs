/*
 * Axis queries on beams: the center line as a segment, a point's distance to the beam line, the
 * tilt against a plane, and vertical, horizontal and parallel checks. The checks compare angles,
 * requested with a set number of rounding digits, against exact values.
 */
using Lanrenix.SteelStructures.ModelExtensions;
using Lanrenix.SteelStructures.ModelExtensions.Geometry3d;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace Lanrenix.SteelStructures.ModelExtensions
{
    public static partial class PartExtensions
    {
        /// <summary>
        /// Takes the first and last points of the center-line list, with with_fittings passed
        /// through, and ignores any points between them.
        /// </summary>
        public static LineSegment GetCenterLine(this Beam beam, bool with_fittings = false)
        {
            IEnumerable<Point> points = beam.GetCenterLine(with_fittings).OfType<Point>();
            return new LineSegment(points.First(), points.Last());
        }

        public static double GetDistance(this Beam beam, Point point)
        {
            beam.GetCenterLine(out Line line);
            return Distance.PointToLine(point, line);
        }

        public static double GetInDegressAngle(this Beam beam, GeometricPlane plane, int rounding_digits = 2)
        {
            beam.GetCenterLine(out Line line);
            // Angle between the center line and its own projection on the plane, i.e. its tilt out
            // of the plane; the vector's angle to the plane gives 90 for a perpendicular line.
            return line.Direction.GetInDegreesAngleBetween(plane, rounding_digits);
        }

        /// <summary>
        /// The start-to-end angle to axis_z is requested with one rounding digit and then compared
        /// against exactly 0 and 180. Either direction along axis_z therefore counts as vertical.
        /// </summary>
        public static bool IsBeamVertical(this Beam beam, Vector axis_z)
        {
            double angle = new Vector(beam.EndPoint - beam.StartPoint).GetInDegreesAngleBetween(axis_z, rounding_digits: 1);
            return angle == 0.0 || angle == 180.0;
        }
        public static bool IsBeamHorizontal(this Beam beam, Vector axis_z)
        {
            return new Vector(beam.EndPoint - beam.StartPoint).GetInDegreesAngleBetween(axis_z, rounding_digits: 1) == 90.0;
        }

        /// <summary>
        /// Compares the beams' local X axes with two rounding digits. Beams pointing in opposite
        /// directions also count as parallel.
        /// </summary>
        public static bool IsParallel(this Beam beam, Beam other_beam)
        {
            double angle = beam.GetCoordinateSystem().AxisX.GetInDegreesAngleBetween(other_beam.GetCoordinateSystem().AxisX, 2);
            return angle == 0.0 || angle == 180.0;
        }
    }
}
