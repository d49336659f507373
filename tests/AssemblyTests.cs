/*
 * xUnit tests of the ModelExtensions helpers for assemblies, parts, bolts, welds and booleans,
 * each checked against an expected list or tuple. xUnit builds a new instance of the class for
 * each test, so the field initializers insert four fresh beams, and the constructor moves the
 * plate into the beam's assembly before every test. The assembly attribute runs the tests one at a
 * time, so the model's static id counter and work plane are never shared by tests running at once.
 */
using System.Linq;
using Lanrenix.SteelStructures.ModelExtensions;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The helpers insert an object and hand it back, so a test can build and insert it in one
/// expression.
/// </summary>
internal static class Build
{
    public static Beam Beam(Point start, Point end, string profile = "200*100")
    {
        var beam = new Beam(start, end) { Profile = { ProfileString = profile } };
        beam.Insert();
        return beam;
    }

    /// <summary>
    /// Returns the same object with the type it was given, so a Weld stays a Weld for later
    /// property checks.
    /// </summary>
    public static T Insert<T>(T model_object) where T : ModelObject
    {
        model_object.Insert();
        return model_object;
    }
}

public class AssemblyTests
{
    // Beam along X: y in [-50, 50], z in [-100, 100]; plate standing on it at x = 500.
    private readonly Beam beam = Build.Beam(new Point(0, 0, 0), new Point(1000, 0, 0));
    /// <summary>
    /// The plate is vertical, so its local Y is global X and the 20 of "PL20*200" spans x from 490
    /// to 510. Its 200 width lies along global Y, from -100 to 100, and it reaches up to z = 600.
    /// </summary>
    private readonly Beam plate = Build.Beam(new Point(500, 0, 100), new Point(500, 0, 600), "PL20*200");
    /// <summary>
    /// The column and the far beam at x 5000 to 6000 each stay in an assembly of their own.
    /// </summary>
    private readonly Beam column = Build.Beam(new Point(2000, 0, 0), new Point(2000, 0, 3000));
    private readonly Beam other = Build.Beam(new Point(5000, 0, 0), new Point(6000, 0, 0));

    public AssemblyTests()
    {
        beam.GetAssembly().Add(plate);
        // No SetMainPart is pending, so Modify changes no part order here.
        beam.GetAssembly().Modify();
    }

    private Weld weld(Part main, Part secondary, bool shop) => Build.Insert(new Weld { MainObject = main, SecondaryObject = secondary, ShopWeld = shop });

    [Fact]
    public void Assembly_box_spans_every_part_and_parts_start_with_the_main_one()
    {
        var assembly = beam.GetAssembly();

        var aabb = assembly.GetAABB();

        // The union of the beam's box and the plate's box gives x 0 to 1000, y -100 to 100 (from
        // the plate) and z -100 to 600.
        Assert.Equal(new Point(0, -100, -100), aabb.MinPoint);
        Assert.Equal(new Point(1000, 100, 600), aabb.MaxPoint);
        Assert.Equal(new Part[] { beam, plate }, assembly.GetParts());
    }

    [Fact]
    public void Assembly_lists_bolts_welds_once_site_welds_and_all_items()
    {
        var fitting = Build.Insert(new Fitting { Father = beam });
        var bolt = Build.Insert(new BoltArray { PartToBeBolted = beam, PartToBoltTo = column });
        var shop_weld = weld(beam, plate, true);
        var site_weld = weld(plate, other, false);
        var assembly = beam.GetAssembly();

        // The bolt is registered on both the beam and the column, yet it is expected once, and
        // only for the beam's assembly, which holds the beam.
        Assert.Equal(new[] { bolt }, assembly.GetBolts());
        // The shop weld sits on both the beam and the plate but is expected once.
        Assert.Equal(new BaseWeld[] { shop_weld, site_weld }, assembly.GetAllWelds());
        Assert.Equal(new BaseWeld[] { site_weld }, assembly.GetSiteWelds());
        // For each part the expected order is its booleans, bolts and welds, then the part itself.
        // The shop weld therefore appears once under the beam and again under the plate, unlike in
        // GetAllWelds.
        Assert.Equal(new ModelObject[] { fitting, bolt, shop_weld, beam, shop_weld, site_weld, plate }, assembly.GetAllItems());
    }

    [Fact]
    public void Assemblies_connect_through_bolts_and_site_welds_but_not_shop_welds()
    {
        // One bolt array joins the beam and plate of one assembly to the column of another.
        Build.Insert(new BoltArray { PartToBeBolted = beam, PartToBoltTo = plate, OtherPartsToBolt = { column } });
        weld(plate, other, false);
        var lone = Build.Beam(new Point(0, 9000, 0), new Point(1000, 9000, 0));
        // The lone beam touches the far beam only through a shop weld, which the test expects not
        // to count as a connection.
        weld(lone, other, true);

        Assert.True(beam.GetAssembly().IsConnected(column.GetAssembly()));
        Assert.True(column.GetAssembly().IsConnected(beam.GetAssembly()));
        Assert.True(beam.GetAssembly().IsConnected(other.GetAssembly()));
        Assert.False(lone.GetAssembly().IsConnected(other.GetAssembly()));
        // The column reaches the beam's assembly by the bolt, and the far beam reaches it by the
        // site weld, yet this is expected false. A connection therefore counts only when it is
        // direct, not through a third assembly.
        Assert.False(column.GetAssembly().IsConnected(other.GetAssembly()));
    }

    [Fact]
    public void Parts_of_beams_bolts_components_and_welds()
    {
        var poly_beam = new PolyBeam { Contour = { ContourPoints = { new ContourPoint(new Point(0, 0, 0)), new ContourPoint(new Point(500, 0, 0)), new ContourPoint(new Point(500, 500, 0)) } } };
        // This bolt array is never inserted and has no PartToBeBolted; the expected parts skip
        // that null and list PartToBoltTo before the other parts.
        var bolt = new BoltArray { PartToBoltTo = beam, OtherPartsToBolt = { plate, column } };
        var component = new Component();
        component.AddChild(bolt);
        component.AddChild(plate);
        var source = new Weld { MainObject = beam, SecondaryObject = plate, SizeAbove = 6, TypeBelow = 10, ReferenceText = "W1", Direction = new Vector(0, 0, 1), ShopWeld = true };

        // The source weld is never inserted; the test expects the copy to keep the weld's settings
        // but to report no parts.
        var copy = source.GetCopy();

        Assert.Equal(new[] { new Point(0, 0, 0), new Point(1000, 0, 0) }, beam.GetPoints());
        Assert.Equal(new Point[] { new Point(0, 0, 0), new Point(500, 0, 0), new Point(500, 500, 0) }, poly_beam.GetPoints());
        Assert.Equal(new Part[] { beam, plate, column }, bolt.GetParts());
        // Of the component's two children only the plate is expected, so the parts held by the
        // child bolt array are not included.
        Assert.Equal(new Part[] { plate }, component.GetParts());
        Assert.Equal(new Part[] { beam, plate }, source.GetParts());
        Assert.Equal((6.0, 10, "W1", new Vector(0, 0, 1), true), (copy.SizeAbove, copy.TypeBelow, copy.ReferenceText, copy.Direction, copy.ShopWeld));
        Assert.Empty(copy.GetParts());
    }

    [Fact]
    public void Booleans_filter_by_kind_identify_marks_and_main_part_changes_on_modify()
    {
        var fitting = Build.Insert(new Fitting { Father = beam });
        var cut_plane = Build.Insert(new CutPlane { Father = beam });
        var boolean_part = Build.Insert(new BooleanPart { Father = beam });

        Assert.Equal(new Boolean[] { fitting, cut_plane, boolean_part }, beam.GetBooleans(true, true, true));
        // With fittings and boolean parts switched off, only the cut plane remains.
        Assert.Equal(new Boolean[] { cut_plane }, beam.GetBooleans(return_fittings: false, return_boolean_parts: false));

        plate.Identify();
        Assert.Equal(("CE", 1, "0", "CE_PART"), (plate.PartNumber.Prefix, plate.PartNumber.StartNumber, plate.Class, plate.Name));

        // The model's SetMainPart only takes effect on Modify, so the expected order holds only if
        // the assembly is modified after the change; the former main part then moves to the front
        // of the secondaries.
        plate.SetAsMainPart();
        Assert.Equal(new Part[] { plate, beam }, beam.GetAssembly().GetParts());
    }
}
