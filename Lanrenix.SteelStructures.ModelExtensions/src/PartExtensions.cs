/*
 * Geometry and model helpers for parts and beams. Most beam helpers call GetCenterLine(false) and
 * use only its first and last points, sometimes mapped through a Matrix, to build a line, segment,
 * midpoint or direction. GetInDegreesAngle builds on the overload that returns a line and a
 * midpoint. Identify only changes properties in memory, while SetAsMainPart writes to the model
 * through the assembly's Modify.
 */
using System.Linq;

using Lanrenix.SteelStructures.ModelExtensions.Geometry3d;

using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace Lanrenix.SteelStructures.ModelExtensions
{
    public static partial class PartExtensions
    {
        /// <summary>
        /// Builds the box from the solid's minimum and maximum points, using the nominal solid
        /// unless the caller passes another creation type.
        /// </summary>
        public static AABB GetAABB(this Part part, Solid.SolidCreationTypeEnum solid_type = Solid.SolidCreationTypeEnum.NOMINAL)
        {
            var solid = part.GetSolid(solid_type);
            return new AABB(solid.MinimumPoint, solid.MaximumPoint);
        }

        /// <summary>
        /// The first and last center-line points define the line, and any points between them are
        /// ignored.
        /// </summary>
        public static void GetCenterLine(this Beam beam, out Line line)
        {
            var points = beam.GetCenterLine(false).OfType<Point>();
            line = new Line(points.First(), points.Last());
        }

        public static void GetCenterLinePoints(this Beam beam, out Point first_point, out Point second_point)
        {
            var points = beam.GetCenterLine(false).OfType<Point>();
            first_point = points.First();
            second_point = points.Last();
        }

        /// <summary>
        /// When a matrix is given, every center-line point is transformed, not only the end points.
        /// </summary>
        public static void GetCenterLinePoints(this Beam beam, out Point[] points, Matrix matrix = null)
        {

            points = matrix == null ?
                                    beam.GetCenterLine(false).OfType<Point>().ToArray() :
                                    beam.GetCenterLine(false).OfType<Point>().Select(point => matrix.Transform(point)).ToArray();

        }

        public static void GetCenterLine(this Beam beam, out Line line, out Point first_point, out Point second_point)
        {
            var points = beam.GetCenterLine(false).OfType<Point>();
            first_point = points.First();
            second_point = points.Last();
            line = new Line(first_point, second_point);
        }

        /// <summary>
        /// The points are transformed before the line is built, so the line and the midpoint are
        /// both in the matrix's coordinate system.
        /// </summary>
        public static void GetCenterLine(this Beam beam, out Line line, out Point center_point, Matrix matrix = null)
        {

            var points = beam.GetCenterLine(false).OfType<Point>();

            if (matrix != null)
                points = points.Select(point => matrix.Transform(point));

            line = new Line(points.First(), points.Last());
            center_point = points.First().GetCenterPoint(points.Last());

        }

        /// <summary>
        /// The direction runs from the first to the last center-line point. When a length is given,
        /// Normalize rescales it to that length; for example, a center line from (0,0,0) to
        /// (6000,0,0) with length 1 gives (1,0,0).
        /// </summary>
        public static void GetDirection(this Beam beam, out Vector direction, double? length = null)
        {

            var points = beam.GetCenterLine(false).OfType<Point>();

            direction = new Vector(points.Last() - points.First());

            if (length.HasValue)
                direction.Normalize(length.Value);
        }

        public static Vector GetDirection(this Beam beam, double? length = null)
        {
            var points = beam.GetCenterLine(false).OfType<Point>();
            var direction = new Vector(points.Last() - points.First());
            if (length.HasValue)
                direction.Normalize(length.Value);

            return direction;
        }

        public static void GetCenterSegment(this Beam beam, out LineSegment segment)
        {
            var points = beam.GetCenterLine(false).OfType<Point>();

            segment = new LineSegment(points.First(), points.Last());
        }

        public static void GetCenterPoint(this Beam beam, out Point point)
        {
            var points = beam.GetCenterLine(false).OfType<Point>();
            point = points.First().GetCenterPoint(points.Last());
        }

        public static Point GetCenterPoint(this Beam beam)
        {
            var points = beam.GetCenterLine(false).OfType<Point>();

            return points.First().GetCenterPoint(points.Last());

        }

        /// <summary>
        /// Unlike the other helpers, this one also returns every center-line point alongside the
        /// end-to-end line and its midpoint.
        /// </summary>
        public static void GetCenterLineWithPoints(this Beam beam, out Line line, out Point[] points, out Point center_point)
        {

            points = beam.GetCenterLine(false).OfType<Point>().ToArray();

            line = new Line(points.First(), points.Last());
            center_point = points.First().GetCenterPoint(points.Last());

        }

        /// <summary>
        /// Sets prefix CE, start number 1, class 0 and name CE_PART on the object in memory only.
        /// Nothing reaches the model until the caller modifies the part.
        /// </summary>
        public static void Identify(this Part part) => (part.PartNumber.Prefix, part.PartNumber.StartNumber, part.Class, part.Name) = ("CE", 1, "0", "CE_PART");

        /// <summary>
        /// Measures the distance between the reference StartPoint and EndPoint, not the center line
        /// that the other helpers read.
        /// </summary>
        public static double GetLength(this Beam beam) =>
            Distance.PointToPoint(beam.StartPoint, beam.EndPoint);

        /// <summary>
        /// Filters a part's booleans by kind using the three flags, and a boolean of any other type
        /// is never yielded. The call part.GetBooleans() inside binds to Part's own instance
        /// method, because instance methods win over extension methods, so it does not recurse.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Tekla.Structures.Model.Boolean> GetBooleans(this Part part, bool return_fittings = true, bool return_cut_planes = true, bool return_boolean_parts = true)
        {
            var booleans = part.GetBooleans();
            while (booleans.MoveNext())
            {
                if (booleans.Current is Fitting fitting && return_fittings)
                    yield return fitting;
                else if (booleans.Current is CutPlane cut_plane && return_cut_planes)
                    yield return cut_plane;
                else if (booleans.Current is BooleanPart boolean_part && return_boolean_parts)
                    yield return boolean_part;
            }
        }

        /// <summary>
        /// Makes this part the main part of its assembly and applies the change with the assembly's
        /// Modify.
        /// </summary>
        public static void SetAsMainPart(this Part part)
        {
            var assembly = part.GetAssembly();
            assembly.SetMainPart(part);
            assembly.Modify();
        }

        /// <summary>
        /// Returns 0 for parallel center lines. Otherwise it returns the angle between the two arms
        /// that run from the lines' closest-approach point toward each beam's midpoint.
        /// </summary>
        public static double GetInDegreesAngle(this Beam beam, Beam other)
        {

            beam.GetCenterLine(out var this_line, out var this_center_point, null);
            other.GetCenterLine(out var line, out var other_center_point, null);


            double angle = this_line.Direction.GetInDegreesAngleBetween(line.Direction, 2);

            // Parallel or opposite center lines have no crossing point, so 0 is returned before
            // LineToLine is called.
            if (angle == 0.0 || angle == 180.0)
                return 0.0;

            var intersect_point = Intersection.LineToLine(this_line, line).GetCenterPoint();

            // The arms point from the projected crossing point toward each midpoint, so reversing
            // a beam's start and end does not change the result. For example, beams from (0,0,0)
            // to (1000,0,0) and from (0,0,0) to (500,866,0) give about 60 whichever way either
            // beam is drawn.
            var vector_1 = new Vector(this_center_point - Projection.PointToLine(intersect_point, this_line));
            var vector_2 = new Vector(other_center_point - Projection.PointToLine(intersect_point, line));

            angle = vector_1.GetInDegreesAngleBetween(vector_2, 2);

            return angle;

        }

        public static double GetWithXYPlaneAngleInDegress(this Beam beam)
        {

            // The plane is the XY plane of the current work plane's coordinate system, and
            // GetInDegressAngle measures the beam against it.
            var plane = new GeometricPlane(TSWorkPlaneHandler.TSWorkPlaneHandler.Current.GetCurrentCoordinateSystem());

            return beam.GetInDegressAngle(plane, 2);
        }

    }
}
