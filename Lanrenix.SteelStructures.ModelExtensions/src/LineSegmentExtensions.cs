/*
 * Geometry tests on Tekla line segments: a midpoint, a point-on-segment check, and segment/segment
 * and segment/line intersection. The intersection tests take the midpoint of the segment that
 * Intersection.LineToLine returns as the crossing point. They accept it only when IsBelong holds
 * for each segment involved.
 */
using System;

using Tekla.Structures.Geometry3d;

using LS = Tekla.Structures.Geometry3d.LineSegment;
namespace Lanrenix.SteelStructures.ModelExtensions
{
    public static class LineSegmentExtensions
    {
        public static Point GetCenterPoint(this LS segment)
        {

            return new Point()
            {
                X = (segment.Point1.X + segment.Point2.X) / 2,
                Y = (segment.Point1.Y + segment.Point2.Y) / 2,
                Z = (segment.Point1.Z + segment.Point2.Z) / 2,
            };

        }
        /// <summary>
        /// A point counts as on the segment when its distances to the two ends, each rounded to one
        /// decimal, add up to the segment length within the tolerance. For example, with ends
        /// (0,0,0) and (10,0,0) and the point (3,0.1,0), the distances round to 3.0 and 7.0, their
        /// sum is 10.0, and the result is true.
        /// </summary>
        public static bool IsBelong(this LS segment, Point point, double tolerance = 0.01)
        {

            return Math.Round(Math.Abs(segment.Length() -
                   (Math.Round(Distance.PointToPoint(segment.Point1, point), 1, MidpointRounding.AwayFromZero) + Math.Round(Distance.PointToPoint(segment.Point2, point), 1, MidpointRounding.AwayFromZero)))
                 , 2) <= tolerance;
        }
        public static bool IsIntersect(this LS this_segment, LS segment, double tolerance = 0.01)
        {

            var this_line = new Line(this_segment);
            var line = new Line(segment);

            // The midpoint of the returned segment stands in as the crossing point. When
            // LineToLine returns null, the method returns false.
            var intersect_segment = Intersection.LineToLine(this_line, line);

            var intersect_point = intersect_segment?.GetCenterPoint();

            if (intersect_point == null)
                return false;

            return this_segment.IsBelong(intersect_point, tolerance) && segment.IsBelong(intersect_point, tolerance);

        }
        /// <summary>
        /// Works the same way against an unbounded line, so only this segment's extent is checked.
        /// </summary>
        public static bool IsIntersect(this LS this_segment, Line line, double tolerance = 0.01)
        {

            var this_line = new Line(this_segment);

            var intersect_segment = Intersection.LineToLine(this_line, line);

            var intersect_point = intersect_segment?.GetCenterPoint();

            if (intersect_point == null)
                return false;

            return this_segment.IsBelong(intersect_point, tolerance);

        }

    }
}
