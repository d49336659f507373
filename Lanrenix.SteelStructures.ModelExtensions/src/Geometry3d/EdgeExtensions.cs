/*
 * Helpers for solid edges and line segments: length, midpoint and direction of an edge, tests of
 * whether a point or segment lies on a segment within a tolerance, and the split of one segment by
 * another. Substract uses IsBelong(point) to find out how the other segment's ends fall on this
 * one. It then compares end-to-end distances to decide which parts of this segment are kept and
 * which are covered.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Solid;

namespace Lanrenix.SteelStructures.ModelExtensions.Geometry3d
{
    public static class EdgeExtensions
    {
        /// <summary>
        /// The length is rounded to rounding_digits decimals, 2 by default, so edges that differ
        /// only by floating-point noise compare equal.
        /// </summary>
        public static double GetLength(this Edge edge, int rounding_digits = 2)
        {
            return Math.Round(Distance.PointToPoint(edge.StartPoint, edge.EndPoint), rounding_digits);
        }
        public static Point GetCenterPoint(this Edge edge)
        {
            return edge.StartPoint.GetCenterPoint(edge.EndPoint);
        }
        public static Vector GetDirection(this Edge edge)
        {
            return new Vector(edge.EndPoint - edge.StartPoint);
        }
        /// <summary>
        /// A point is on the segment when its distances to the two ends add up to the segment
        /// length within 0.01. For example, on a segment of length 10, a point 4 and 6 from the
        /// ends passes, and a point 4 and 6.02 away fails.
        /// </summary>
        public static bool IsBelong(this LineSegment segment, Point point)
        {
            double distance_a = Distance.PointToPoint(point, segment.Point1);
            double distance_b = Distance.PointToPoint(point, segment.Point2);

            if (Math.Abs(segment.Length() - (distance_a + distance_b)) < 0.01)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// This tests collinearity only: both ends of the other segment must be near the infinite
        /// line through this one. A collinear segment lying past this segment's ends therefore
        /// still belongs.
        /// </summary>
        public static bool IsBelong(this LineSegment segment, LineSegment other_segment)
        {
            Line line = new Line(segment);
            // Allows the same 0.01 as the point test, so floating-point noise keeps collinear
            // segments belonging.
            return Distance.PointToLine(other_segment.Point1, line) +
                   Distance.PointToLine(other_segment.Point2, line) < 0.01;
        }
        /// <summary>
        /// Returns the pieces of this segment that other_segment does not cover first, and the
        /// covered pieces second. Either list may be empty.
        /// </summary>
        public static (List<LineSegment>, List<LineSegment>) Substract(this LineSegment segment, LineSegment other_segment)
        {
            List<LineSegment> positive_new_segments = new List<LineSegment>();
            List<LineSegment> negative_new_segments = new List<LineSegment>();

            bool is_first_point_in = segment.IsBelong(other_segment.Point1);
            bool is_second_point_in = segment.IsBelong(other_segment.Point2);

            double distance_s1_o1 = Distance.PointToPoint(segment.Point1, other_segment.Point1);
            double distance_s1_o2 = Distance.PointToPoint(segment.Point1, other_segment.Point2);

            double distance_s2_o1 = Distance.PointToPoint(segment.Point2, other_segment.Point1);
            double distance_s2_o2 = Distance.PointToPoint(segment.Point2, other_segment.Point2);

            // Both ends lie on this segment, so the other segment sits inside it. Up to two kept
            // pieces flank it, and the other segment itself is the covered part.
            if (is_first_point_in && is_second_point_in)
            {
                Point p_start = null;
                Point p_end = null;

                // Orders the other segment's ends so that p_start is the one nearer Point1. For
                // example, segment 0..10 and other 7..3 give p_start 3 and p_end 7, so the kept
                // pieces are 0..3 and 7..10.
                if (distance_s1_o1 < distance_s1_o2)
                {
                    p_start = other_segment.Point1;
                    p_end = other_segment.Point2;
                }
                else
                {
                    p_start = other_segment.Point2;
                    p_end = other_segment.Point1;
                }

                // The leading piece is skipped only when p_start coincides exactly with Point1; no
                // tolerance is applied here.
                if (Distance.PointToPoint(segment.Point1, p_start) > 0)
                {
                    positive_new_segments.Add(new LineSegment(segment.Point1, p_start));
                }

                // p_end lies on the segment, so its distance from Point1 is at most the length.
                // Equal means p_end sits on Point2, and then no trailing piece is added.
                if (Distance.PointToPoint(segment.Point1, p_end) < segment.Length())
                {
                    positive_new_segments.Add(new LineSegment(p_end, segment.Point2));
                }

                negative_new_segments.Add(new LineSegment(other_segment.Point1, other_segment.Point2));
            }

            // Only one end of the other segment lies on this one: its end outside covers the end of
            // this segment nearer to it.
            else if (is_first_point_in || is_second_point_in)
            {
                Point inside = is_first_point_in ? other_segment.Point1 : other_segment.Point2;
                // covers_first is true when the end outside this segment is nearer Point1 than
                // Point2. For example, segment 0..10 and other 6..15: the outside end 15 is 15
                // from Point1 and 5 from Point2, so 0..6 is kept and 6..10 is covered.
                bool covers_first = is_first_point_in ? distance_s1_o2 < distance_s2_o2 : distance_s1_o1 < distance_s2_o1;

                positive_new_segments.Add(covers_first ? new LineSegment(inside, segment.Point2) : new LineSegment(segment.Point1, inside));
                negative_new_segments.Add(covers_first ? new LineSegment(segment.Point1, inside) : new LineSegment(inside, segment.Point2));
            }

            else if (distance_s1_o1 < distance_s1_o2 && distance_s2_o2 < distance_s2_o1)
            {
                // Neither end is on the segment, Point1 is nearer o1 and Point2 is nearer o2. This
                // is read as the other segment spanning this one, so the whole segment is covered.
                negative_new_segments.Add(segment);
            }

            else if (distance_s1_o1 < distance_s2_o1 && distance_s1_o2 < distance_s2_o2)
            {
                // Both of the other segment's ends are nearer Point1 than Point2, so it lies
                // beyond the Point1 side and the whole segment is kept.
                positive_new_segments.Add(segment);
            }

            else if (distance_s1_o1 > distance_s2_o1 && distance_s1_o2 > distance_s2_o2)
            {
                // Both ends are nearer Point2, so the other segment lies beyond that side and the
                // whole segment is kept.
                positive_new_segments.Add(segment);
            }

            else
            {
                // Every remaining case treats the whole segment as covered. For example, segment
                // 0..10 with other 12..-2, a spanning segment pointing the opposite way, ends
                // here.
                negative_new_segments.Add(segment);
            }

            return (positive_new_segments, negative_new_segments);
        }

        /// <summary>
        /// Yields the two ends in order, Point1 then Point2.
        /// </summary>
        public static IEnumerable<Point> GetPoints(this LineSegment segment)
        {
            yield return segment.Point1;
            yield return segment.Point2;
        }
    }
}
