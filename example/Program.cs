/*
 * Builds two assemblies in the model: a girder with a shop-welded plate, and a column that is
 * bolted to the girder and site-welded to the plate. It then prints the box, parts, bolts and site
 * welds of each assembly, whether the two are connected, the bolt positions, two angles, a line
 * crossing and a face perimeter. Last, it reports an error through the shared exceptions handler,
 * so the subscriber set up at the top is registered before any report is made.
 */
using System;
using System.Linq;
using Lanrenix.SteelStructures.Exceptions;
using Lanrenix.SteelStructures.ModelExtensions;
using Lanrenix.SteelStructures.ModelExtensions.Geometry3d;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

// Plays the host's part with the stand-in model: builds two assemblies, then prints what the
// library computes from them.
ExceptionsHandler.Current.ExceptionRegistered += (exception, inform, cancel, in_addition) =>
    Console.WriteLine($"reported: {exception.Description} ({exception.Exception.Message}), inform {inform}, cancel {cancel}, {in_addition}");

// Insert puts each new part into an assembly of its own, which is why GetAssembly gives a non-null
// assembly for every part built here.
Beam beam(Point start, Point end, string profile)
{
    var part = new Beam(start, end) { Profile = { ProfileString = profile } };
    part.Insert();
    return part;
}

// Assembly 1: a beam along X with a plate welded on top in the shop.
var girder = beam(new Point(0, 0, 0), new Point(1000, 0, 0), "200*100");
var stiffener = beam(new Point(500, 0, 100), new Point(500, 0, 600), "PL20*200");
// After Add, the plate's GetAssembly is the girder's assembly, so assembly 1 lists both parts.
girder.GetAssembly().Add(stiffener);
new Weld { MainObject = girder, SecondaryObject = stiffener, ShopWeld = true }.Insert();
// Assembly 2: a column at the girder's end, bolted to it and welded on site to the plate.
var column = beam(new Point(1000, 0, -1000), new Point(1000, 0, 3000), "300*300");
// The bolt row runs from (1000, 0, 0) towards (1000, 1000, 0), along global Y, and Insert
// registers the bolt array on both the girder and the column.
var bolts = new BoltArray { PartToBeBolted = girder, PartToBoltTo = column, FirstPosition = new Point(1000, 0, 0), SecondPosition = new Point(1000, 1000, 0) };
bolts.AddBoltDistX(100);
bolts.AddBoltDistY(50);
bolts.AddBoltDistY(50);
bolts.Insert();
// ShopWeld false makes this a site weld, and Insert registers it on both the plate and the column.
new Weld { MainObject = stiffener, SecondaryObject = column, ShopWeld = false }.Insert();

// The column was never added to the girder's assembly, so its GetAssembly is a second, separate
// assembly.
foreach (var assembly in new[] { girder.GetAssembly(), column.GetAssembly() })
{
    var aabb = assembly.GetAABB();
    Console.WriteLine($"assembly {assembly.Identifier.ID}: box {aabb.MinPoint} - {aabb.MaxPoint}, parts {string.Join(", ", assembly.GetParts().Select(part => part.Profile.ProfileString))}, bolts {assembly.GetBolts().Count()}, site welds {assembly.GetSiteWelds().Count()}");
}
Console.WriteLine($"connected: {girder.GetAssembly().IsConnected(column.GetAssembly())}");
Console.WriteLine($"bolt positions: {string.Join(" ", bolts.GetPoints().Select(point => point.RoundCopy()))}");
Console.WriteLine($"girder to column: {girder.GetInDegreesAngle(column)} degrees; girder to the work plane's XY plane: {girder.GetWithXYPlaneAngleInDegress()} degrees");
// The girder's box spans y from -50 to 50 and z from -100 to 100, because the 200 of "200*100"
// lies along local Y, which is global Z for a beam along X. A vertical line at x = 300 can
// therefore meet it only on the bottom and top faces.
var crossing = girder.GetSolid().GetIntersectionPoints(new Line(new Point(300, 0, 0), new Point(300, 0, 1)));
Console.WriteLine($"vertical line at x = 300 crosses the girder at {string.Join(" ", crossing.Select(point => point.RoundCopy()))}");
// The first face the solid lists is the end face at the girder's start (x = 0), a rectangle of 200
// by 100.
Console.WriteLine($"girder end face perimeter: {girder.GetSolid().GetFaces().First().GetFacePerimeter()}");

// Uses the same ExceptionsHandler.Current instance that the subscription at the top listens on.
ExceptionsHandler.Current.Throw("column not numbered", new NumberingRequiredException("number the model first"), null, true, false, $"column {column.Identifier.ID}");
