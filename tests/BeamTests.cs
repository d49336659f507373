/*
 * Checks beam and bolt-array extension methods on parts made with Build, covering centre-line
 * figures, angles and the layout of bolt points. Each test gets a fresh instance whose field
 * records the current work plane before the test body runs, and Dispose puts that plane back
 * afterwards. Tests that switch planes therefore leave the next test in the plane it started with.
 * Point results are rounded with RoundCopy before comparison to absorb floating-point noise.
 */
using System;
using System.Linq;
using Lanrenix.SteelStructures.ModelExtensions;
using Lanrenix.SteelStructures.ModelExtensions.Geometry3d;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Xunit;
using WorkPlane = Lanrenix.SteelStructures.TSWorkPlaneHandler.TSWorkPlaneHandler;

public class BeamTests : IDisposable
{
    private readonly TransformationPlane global_plane = WorkPlane.Current.GetCurrentTransformationPlane();

    public void Dispose() => WorkPlane.Current.SetCurrentTransformationPlane(global_plane);

    /// <summary>
    /// Inserts a bolt array from the origin to (1000, 0, 0), then appends the X and Y distances in
    /// the given order. In the first test X {100} gives columns at 0 and 100. Y {50, 50} gives
    /// three rows 100 apart in total, centred on the line at -50, 0 and 50.
    /// </summary>
    private static BoltArray bolt_array(double[] distances_x, double[] distances_y)
    {
        var bolt = Build.Insert(new BoltArray { FirstPosition = new Point(0, 0, 0), SecondPosition = new Point(1000, 0, 0) });
        Array.ForEach(distances_x, distance => bolt.AddBoltDistX(distance));
        Array.ForEach(distances_y, distance => bolt.AddBoltDistY(distance));
        return bolt;
    }

    // The bolt group's X runs along global X and its Y along global Z, so local (x, y) is global (x, 0, y).
    [Fact]
    public void Bolt_points_fill_every_column_with_centred_rows_and_restore_the_work_plane()
    {
        var plane = new TransformationPlane(new CoordinateSystem(new Point(0, 0, 500), new Vector(0, 1, 0), new Vector(0, 0, 1)));
        WorkPlane.Current.SetCurrentTransformationPlane(plane);

        var points = bolt_array(new[] { 100.0 }, new[] { 50.0, 50.0 }).GetPoints();

        Assert.Equal(new[] { new Point(0, 0, -50), new Point(0, 0, 0), new Point(0, 0, 50), new Point(100, 0, -50), new Point(100, 0, 0), new Point(100, 0, 50) },
                     points.Select(point => point.RoundCopy()));
        // Assert.Same checks that GetPoints leaves the very plane object the test set as current.
        Assert.Same(plane, WorkPlane.Current.GetCurrentTransformationPlane());
    }

    [Fact]
    public void Bolt_points_with_zero_row_gaps_give_one_bolt_per_column()
    {
        // Columns fall at 0, 100 and 200; a single zero Y gap puts the rows on the line, so each
        // column yields one bolt.
        var points = bolt_array(new[] { 100.0, 100.0 }, new[] { 0.0 }).GetPoints();

        Assert.Equal(new[] { new Point(0, 0, 0), new Point(100, 0, 0), new Point(200, 0, 0) }, points.Select(point => point.RoundCopy()));
    }

    [Fact]
    public void Centre_line_figures_of_a_beam()
    {
        var beam = Build.Beam(new Point(0, 0, 0), new Point(300, 400, 0));
        // Maps global coordinates into a system whose origin sits at z = -10, so every point gains
        // 10 in Z: (0, 0, 0) becomes (0, 0, 10).
        var move_up = MatrixFactory.ByCoordinateSystems(new CoordinateSystem(), new CoordinateSystem(new Point(0, 0, -10), new Vector(1, 0, 0), new Vector(0, 1, 0)));

        beam.GetCenterLine(out Line line);
        beam.GetCenterLinePoints(out Point first, out Point last);
        beam.GetCenterLinePoints(out Point[] moved, move_up);
        beam.GetCenterLine(out Line _, out Point moved_centre, move_up);
        // The 300-400-500 direction scaled to length 10 is (6, 8, 0).
        beam.GetDirection(out Vector direction, 10);
        beam.GetCenterSegment(out LineSegment segment);

        Assert.Equal((new Point(0, 0, 0), new Vector(300, 400, 0)), (line.Origin, line.Direction));
        Assert.Equal((new Point(0, 0, 0), new Point(300, 400, 0)), (first, last));
        Assert.Equal(new[] { new Point(0, 0, 10), new Point(300, 400, 10) }, moved);
        Assert.Equal(new Point(150, 200, 10), moved_centre);
        Assert.Equal(new Vector(6, 8, 0), direction.RoundCopy());
        Assert.Equal(new Vector(300, 400, 0), beam.GetDirection());
        Assert.Equal(500, segment.Length());
        Assert.Equal(new Point(150, 200, 0), beam.GetCenterPoint());
        Assert.Equal(500, PartExtensions.GetCenterLine(beam).Length());
        Assert.Equal(500, beam.GetLength());
        // Distance from (500, 0, 0) to the line through the origin along (3, 4) is |3·0 - 4·500| /
        // 5 = 400, compared to 6 decimal places.
        Assert.Equal(400, beam.GetDistance(new Point(500, 0, 0)), 6);
        var aabb = beam.GetAABB();
        Assert.Equal((-100.0, 100.0), (aabb.MinPoint.Z, aabb.MaxPoint.Z));
    }

    [Fact]
    public void Beam_angles_measure_against_each_other_and_the_current_work_plane()
    {
        var along_x = Build.Beam(new Point(0, 0, 0), new Point(1000, 0, 0));
        var at_60 = Build.Beam(new Point(0, 0, 0), new Point(500, 500 * Math.Sqrt(3), 0));
        var twin = Build.Beam(new Point(0, 0, 500), new Point(-1000, 0, 500));
        // From here beams are given in a plane whose X is global X, whose Y is global Z and whose
        // Z is global -Y. So rising runs along global (866, 0, 500) and in_plane along global
        // (1000, -1000, 0). The expected 30 and 0 from GetWithXYPlaneAngleInDegress fit the global
        // XY plane, while 45 and 90 against a default GeometricPlane fit the local XY plane.
        WorkPlane.Current.SetCurrentTransformationPlane(new TransformationPlane(new CoordinateSystem(new Point(0, 0, 1000), new Vector(1, 0, 0), new Vector(0, 0, 1))));
        var in_plane = Build.Beam(new Point(0, 0, 0), new Point(1000, 0, 1000));
        var rising = Build.Beam(new Point(0, 0, 0), new Point(1000 * Math.Cos(Math.PI / 6), 1000 * Math.Sin(Math.PI / 6), 0));
        var vertical = Build.Beam(new Point(0, 0, 0), new Point(0, 0, 3000));

        Assert.Equal(60, along_x.GetInDegreesAngle(at_60));
        // twin runs the opposite way yet gives 0, so the angle between beams ignores their
        // direction.
        Assert.Equal(0, along_x.GetInDegreesAngle(twin));
        Assert.Equal(0, in_plane.GetWithXYPlaneAngleInDegress());
        Assert.Equal(30, rising.GetWithXYPlaneAngleInDegress());
        Assert.Equal(90, vertical.GetInDegressAngle(new GeometricPlane()));
        Assert.Equal(45, in_plane.GetInDegressAngle(new GeometricPlane()));
        Assert.True(vertical.IsBeamVertical(new Vector(0, 0, 1)) && !vertical.IsBeamHorizontal(new Vector(0, 0, 1)));
        Assert.True(along_x.IsBeamHorizontal(new Vector(0, 0, 1)) && !along_x.IsBeamVertical(new Vector(0, 0, 1)));
        Assert.True(along_x.IsParallel(twin));
        Assert.False(along_x.IsParallel(at_60));
    }
}

