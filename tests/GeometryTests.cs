/*
 * Checks geometry extension methods on segments, lines, faces, loops, solids, points, vectors,
 * matrices and boxes, mostly against the solid of one 1000-long beam along global X. It then
 * checks drawing view placement and small enumerator and rounding helpers. The solid and the
 * 100-long segment are fields built afresh for each test, so no test sees another's changes. Where
 * the order of returned points is not fixed, the rounded helper rounds and sorts them before
 * comparison.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lanrenix.SteelStructures.ModelExtensions;
using Lanrenix.SteelStructures.ModelExtensions.Drawing;
using Lanrenix.SteelStructures.ModelExtensions.Geometry3d;
using Lanrenix.SteelStructures.ModelExtensions.Other;
using Tekla.Structures.Drawing;
using Tekla.Structures.Geometry3d;
using Xunit;
using Solid = Tekla.Structures.Model.Solid;

public class GeometryTests
{
    // Box x in [0, 1000], y in [-50, 50], z in [-100, 100]; its first face is the end at x = 0.
    private readonly Solid solid = Build.Beam(new Point(0, 0, 0), new Point(1000, 0, 0)).GetSolid();
    private readonly LineSegment segment = new LineSegment(new Point(0, 0, 0), new Point(100, 0, 0));

    /// <summary>
    /// Sorting by X, then Y, then Z makes the comparison independent of the order the solid yields
    /// its points.
    /// </summary>
    private static IEnumerable<Point> rounded(IEnumerable<Point> points) => points.Select(point => point.RoundCopy()).OrderBy(point => point.X).ThenBy(point => point.Y).ThenBy(point => point.Z);

    [Fact]
    public void Line_segments_and_edges()
    {
        // The expected figures place this edge along y = 50, z = -100, running from x 0 to 1000.
        var edge = solid.GetEdges().First();

        Assert.Equal(new Point(50, 0, 0), segment.GetCenterPoint());
        Assert.True(segment.IsBelong(new Point(30, 0, 0), 0.01));
        Assert.False(segment.IsBelong(new Point(30, 5, 0), 0.01));
        Assert.True(segment.IsIntersect(new LineSegment(new Point(50, -10, 0), new Point(50, 10, 0))));
        Assert.False(segment.IsIntersect(new LineSegment(new Point(150, -10, 0), new Point(150, 10, 0))));
        Assert.False(segment.IsIntersect(new LineSegment(new Point(0, 10, 0), new Point(100, 10, 0))));
        // The Line overloads treat the argument as endless but still limit the hit to the segment:
        // a crossing at x = 150 lies past its end at 100.
        Assert.True(segment.IsIntersect(new Line(new Point(50, -10, 0), new Point(50, 10, 0))));
        Assert.False(segment.IsIntersect(new Line(new Point(150, -10, 0), new Point(150, 10, 0))));
        Assert.Equal((1000.0, new Point(500, 50, -100), new Vector(1000, 0, 0)), (edge.GetLength(), edge.GetCenterPoint(), edge.GetDirection()));
        Assert.True(EdgeExtensions.IsBelong(segment, new LineSegment(new Point(20, 0, 0), new Point(60, 0, 0))));
        Assert.False(EdgeExtensions.IsBelong(segment, new LineSegment(new Point(20, 0, 0), new Point(60, 1, 0))));
        // Both segments lie on the line of slope 1/3 through (0.1, 0.2) and overlap only between x
        // 0.4 and 0.7, yet count as belonging, so collinear overlap suffices; the 20-60 segment
        // ending at y = 1 fails because it leaves the line.
        Assert.True(EdgeExtensions.IsBelong(new LineSegment(new Point(0.1, 0.2, 0), new Point(0.7, 0.4, 0)), new LineSegment(new Point(0.4, 0.3, 0), new Point(1.3, 0.6, 0))));
        Assert.Equal(new[] { segment.Point1, segment.Point2 }, segment.GetPoints());
    }

    [Fact]
    public void Substract_keeps_what_is_left_of_the_segment()
    {
        // text lists each segment as start-end of X, so an empty list gives an empty string on its
        // side of the slash.
        string text(List<LineSegment> segments) => string.Join(" ", segments.Select(s => $"{s.Point1.X}-{s.Point2.X}"));
        string substract(double from, double to)
        {
            var (left, removed) = segment.Substract(new LineSegment(new Point(from, 0, 0), new Point(to, 0, 0)));
            return text(left) + " / " + text(removed);
        }

        // A cut inside the segment leaves two pieces; one past either end trims that end whatever
        // the cut's direction; one covering everything leaves nothing; one missing the segment
        // removes nothing.
        Assert.Equal("0-20 50-100 / 20-50", substract(20, 50));
        Assert.Equal("0-50 / 50-100", substract(50, 150));
        Assert.Equal("0-50 / 50-100", substract(150, 50));
        Assert.Equal("50-100 / 0-50", substract(-50, 50));
        Assert.Equal("50-100 / 0-50", substract(50, -50));
        Assert.Equal(" / 0-100", substract(-50, 150));
        Assert.Equal("0-100 / ", substract(200, 300));
    }

    [Fact]
    public void Faces_and_loops_of_a_solid()
    {
        var face = solid.GetFaces().First();
        var loop = face.GetLoops().Single();

        Assert.Equal(4, face.GetEdges().Count);
        Assert.Equal(4, loop.GetEdges().Count);
        Assert.Equal(face.GetPoints(), loop.GetPoints());
        // The end face at x = 0 spans y -50 to 50 and z -100 to 100, with an outward normal
        // pointing to -X.
        Assert.Equal(new Point(0, 50, -100), face.GetAnyPoint());
        Assert.Equal(new Vector(-1, 0, 0), face.GetPlane().Normal);
        var cut = face.GetIntersection(new GeometricPlane(new Point(), new Vector(0, 1, 0)));
        Assert.Equal((new Point(0, 0, 100), new Point(0, 0, -100)), (cut.Point1, cut.Point2));
        // The plane y = 80 lies outside the face's y range, so no segment comes back.
        Assert.Null(face.GetIntersection(new GeometricPlane(new Point(0, 80, 0), new Vector(0, 1, 0))));
        Assert.Equal(new Point(0, 0, 0), face.GetIntersection(new LineSegment(new Point(-10, 0, 0), new Point(10, 0, 0))));
        Assert.Equal(new Point(0, 20, 30), face.GetIntersection(new Line(new Point(-5, 20, 30), new Point(5, 20, 30))));
        // Line hits are limited to the face itself: at y = 80 the line meets the face's plane
        // outside its boundary and gives null.
        Assert.Null(face.GetIntersection(new Line(new Point(-5, 80, 0), new Point(5, 80, 0))));
        var top = solid.GetFaces().First(each => each.Normal.Z > 0);
        // (1500, 0, 100) lies on the top face's plane beyond the beam's end, so it counts as
        // outside and the vertical line through it finds no hit.
        Assert.False(top.IsPointInside(new Point(1500, 0, 100)));
        Assert.Null(top.GetIntersection(new Line(new Point(1500, 0, 0), new Point(1500, 0, 1))));
        Assert.Equal(new Point(500, 0, 100), top.GetIntersection(new Line(new Point(500, 0, 0), new Point(500, 0, 1))));
    }

    [Fact]
    public void Face_perimeter_closes_each_loop()
    {
        // End face: 2·(100 + 200) = 600. Top face of the 1000.6-long beam: 2·(1000.6 + 100) =
        // 2201.2, expected as 2201, so the perimeter comes out as a whole number.
        Assert.Equal(600, solid.GetFaces().First().GetFacePerimeter());
        Assert.Equal(2201, Build.Beam(new Point(0, 0, 0), new Point(1000.6, 0, 0)).GetSolid().GetFaces().First(face => face.Normal.Z > 0).GetFacePerimeter());
    }

    [Fact]
    public void Solid_faces_edges_points_and_crossings()
    {
        // A vertical plate centred on x = 500 crosses the beam; the expected crossing X values of
        // 490 and 510 put its faces 10 either side.
        var plate = Build.Beam(new Point(500, 0, -500), new Point(500, 0, 500), "PL20*400").GetSolid();
        var cut = new GeometricPlane(new Point(500, 0, 0), new Vector(1, 0, 0));

        Assert.Equal((6, 12, 8), (solid.GetFaces().Count, solid.GetEdges().Count(), solid.GetPoints().Count));
        var aabb = solid.GetAABB();
        Assert.Equal((new Point(0, -50, -100), new Point(1000, 50, 100)), (aabb.MinPoint, aabb.MaxPoint));
        var crossings = solid.GetIntersectionPoints(plate);
        Assert.Equal(8, crossings.Count);
        Assert.All(crossings, point => Assert.Contains(point.RoundCopy().X, new[] { 490.0, 510.0 }));
        // The cut x = 500 meets the four long faces, and its points are the four corners of the
        // 100 by 200 section there.
        Assert.Equal(4, solid.GetIntersections(cut).Count);
        Assert.Equal(new[] { new Point(500, -50, -100), new Point(500, -50, 100), new Point(500, 50, -100), new Point(500, 50, 100) }, rounded(solid.GetIntersectionPoints(cut)));
        Assert.Equal(new[] { new Point(500, 0, -100), new Point(500, 0, 100) }, rounded(solid.GetIntersectionPoints(new Line(new Point(500, 0, 0), new Point(500, 0, 1)))));
        Assert.Equal(new Vector(0, 0, 1), solid.GetPointPlane(new Point(500, 0, 100)).Normal);
        // A point 200 above the top face lies on no face, giving null.
        Assert.Null(solid.GetPointPlane(new Point(500, 0, 300)));
    }

    [Fact]
    public void Points_vectors_matrices_and_boxes()
    {
        var point = new Point(2.45, -2.45, 1.04);
        var copy = point.RoundCopy();
        // RoundCopy, taken first, leaves point alone; Round then changes point itself. Both round
        // to one decimal, 2.45 to 2.5 and 1.04 to 1.
        point.Round();
        var contour_point = new Tekla.Structures.Model.ContourPoint(new Point(1, 1, 1));
        contour_point.Move(new Vector(1, 2, 3));
        var moved = new Point(1, 1, 1);
        moved.Move(new Vector(1, 2, 3));
        // The target system has X along global Y and Y along global -X, so global (1, 0, 0)
        // becomes (0, -1, 0); the origin at (7, 7, 7) does not move a vector.
        var turned = MatrixFactory.ByCoordinateSystems(new CoordinateSystem(), new CoordinateSystem(new Point(7, 7, 7), new Vector(0, 1, 0), new Vector(-1, 0, 0)));
        var aabb = new AABB(new Point(0, 0, 0), new Point(1, 1, 1));
        // Only the first flag is true, so only X widens to -1..2 while Y and Z keep 0..1.
        aabb.Combine(new AABB(new Point(-1, -1, -1), new Point(2, 2, 2)), true, false, false);

        Assert.Equal((new Point(2.5, -2.5, 1), new Point(2.5, -2.5, 1)), (point, copy));
        Assert.Equal(new Point(5, 2, -1), new Point(0, 0, 0).GetCenterPoint(new Point(10, 4, -2)));
        var identity = MatrixFactory.ByCoordinateSystems(new CoordinateSystem(), new CoordinateSystem());
        var points_box = new List<Point> { new Point(40, 60, 50), new Point(10, 20, 30) }.GetAABB(identity);
        var point_box = new List<Point> { new Point(7, 8, 9) }.GetAABB(identity);
        Assert.Equal((new Point(10, 20, 30), new Point(40, 60, 50)), (points_box.MinPoint, points_box.MaxPoint));
        Assert.Equal((new Point(7, 8, 9), new Point(7, 8, 9)), (point_box.MinPoint, point_box.MaxPoint));
        Assert.Equal(5, new Point(0, 0, 5).GetDistance(new GeometricPlane()));
        Assert.Equal(5, new Point(0, 3, 4).GetDistance(new Line(new Point(), new Point(1, 0, 0))));
        Assert.Equal((new Point(2, 3, 4), new Point(2, 3, 4)), ((Point)contour_point, moved));
        contour_point.CopyCoordinates(new Point(9, 8, 7));
        Assert.Equal(new Point(9, 8, 7), contour_point);
        Assert.Equal(90, new Vector(1, 0, 0).GetInDegreesAngleBetween(new Vector(0, 1, 0)));
        Assert.Equal(45, new Vector(1, 0, 1).GetInDegreesAngleBetween(new GeometricPlane(new Point(0, 0, 9), new Vector(0, 0, 1))));
        Assert.Equal(90, new Vector(0, 0, 2).GetInDegreesAngleBetween(new GeometricPlane(new Point(0, 0, 9), new Vector(0, 0, 1))));
        Assert.True(new Vector(1, 0, 0).IsParallel(new Vector(-2, 0, 0)));
        Assert.False(new Vector(1, 0, 0).IsParallel(new Vector(1, 1, 0)));
        // GetNormal scales the vector to the given length, here 5.
        Assert.Equal(new Vector(0, 0, 5), new Vector(0, 0, 2).GetNormal(5));
        Assert.Equal(new Vector(0, 0, 2.5), new Vector(0, 0, 10).Divide(4));
        Assert.Equal(new Vector(0, -1, 0), new Vector(1, 0, 0).Transform(turned).RoundCopy());
        Assert.Equal(new Vector(0, -1, 0), MatrixExtensions.Transform(turned, new Vector(1, 0, 0)).RoundCopy());
        Assert.Equal(new Vector(0, 0, 1), new CoordinateSystem().GetAxisZ());
        Assert.Equal((new Point(-1, 0, 0), new Point(2, 1, 1)), (aabb.MinPoint, aabb.MaxPoint));
        Assert.Equal(3, new Line(new Point(), new Point(1, 0, 0)).GetDistance(new Line(new Point(5, 3, 0), new Point(6, 3, 0))));
    }

    [Fact]
    public void IsParallel_rounds_the_angle_to_the_digits_given()
    {
        // 179.6° is 0.4° short of opposite: rounded to 0 digits the angle reads 180 and counts as
        // parallel, while the default number of digits keeps the gap.
        double angle = 179.6 * System.Math.PI / 180;
        var other = new Vector(System.Math.Cos(angle), System.Math.Sin(angle), 0);

        Assert.True(new Vector(1, 0, 0).IsParallel(other, 0));
        Assert.False(new Vector(1, 0, 0).IsParallel(other));
    }

    [Fact]
    public void Drawing_views_give_their_objects_of_a_type_and_are_placed_on_the_sheet()
    {
        var view = new View();
        var second_view = new View();
        new Text(view, new Point(), "A1").Insert();
        new Text(view, new Point(), "A2").Insert();
        var drawing = new AssemblyDrawing { Layout = { SheetSize = { Height = 297 } } };

        // Each view origin is expected at x 0 and y equal to the sheet height of 297.
        drawing.PlaceViews(view, second_view);

        Assert.Equal(new[] { "A1", "A2" }, view.GetDrawingObjects<Text>().Select(text => text.TextString));
        Assert.Empty(second_view.GetDrawingObjects<Text>());
        Assert.Equal((new Point(0, 297), new Point(0, 297)), (view.Origin, second_view.Origin));
    }

    [Fact]
    public void Enumerators_become_typed_sequences_and_numbers_round_up_to_a_step()
    {
        // The typed conversion keeps only items of the requested type, dropping the integer 1.
        Assert.Equal(new[] { "a", "b" }, new ArrayList { "a", 1, "b" }.GetEnumerator().ToEnumerable<string>());
        Assert.Equal(new[] { 1, 2 }, ((IEnumerable<int>)new List<int> { 1, 2 }).GetEnumerator().ToEnumerable());
        // Round moves to the next multiple at or above the value: 23 to 30, 30 stays and -23 to
        // -20.
        Assert.Equal((30, 30, -20), (23.Round(10), 30.Round(10), (-23).Round(10)));
        // RoundWithThreshold likewise goes up to the step: 20.5 to 30 and 2.3 with step 0.5 to
        // 2.5, while exact multiples stay.
        Assert.Equal((30.0, 30.0, 30.0, 2.5, -20.0), (23.0.RoundWithThreshold(10), 20.5.RoundWithThreshold(10), 30.0.RoundWithThreshold(10), 2.3.RoundWithThreshold(0.5), (-20.0).RoundWithThreshold(10)));
    }
}
