/*
 * Returns a beam's defining points: every ContourPoint of a PolyBeam's contour in contour order,
 * or a straight Beam's start and end points.
 */
using System.Collections.Generic;
using System.Linq;

using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace Lanrenix.SteelStructures.ModelExtensions
{
    public static class BeamExtensions
    {

        public static IEnumerable<ContourPoint> GetPoints(this PolyBeam beam) => beam.Contour.ContourPoints.OfType<ContourPoint>();


        public static IEnumerable<Point> GetPoints(this Beam beam) => new Point[] { beam.StartPoint, beam.EndPoint };

    }
}
