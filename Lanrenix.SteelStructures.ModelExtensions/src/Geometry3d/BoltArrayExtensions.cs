using Lanrenix.SteelStructures.ModelExtensions.Geometry3d;
using Lanrenix.SteelStructures.TSWorkPlaneHandler;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace Lanrenix.SteelStructures.ModelExtensions.Geometry3d
{
    public static class BoltArrayExtensions
    {
        public static List<Point> GetPoints(this BoltArray bolt_array)
        {
            List<Point> points = new List<Point>();

            CoordinateSystem cs_xy = new CoordinateSystem()
            {
                AxisX = { X = 1 },
                AxisY = { Y = 1 }
            };

            // Maps points from the bolt group's local system to the plain XY system built above.
            Matrix matrix = MatrixFactory.ByCoordinateSystems(bolt_array.GetCoordinateSystem(), cs_xy);

            // The work plane is changed here and restored before returning, so nothing between
            // these calls may return early or skip the restore.
            TransformationPlane main_tp = TSWorkPlaneHandler.TSWorkPlaneHandler.Current.GetCurrentTransformationPlane();
            TransformationPlane bolt_tp = new TransformationPlane(bolt_array.GetCoordinateSystem());

            TSWorkPlaneHandler.TSWorkPlaneHandler.Current.SetCurrentTransformationPlane(bolt_tp);

            // Set the bolt group selected to ensure its parameters will be read properly
            bolt_array.Select();

            // The X count drives the outer loop and the Y count drives the inner loop.
            int qty_x = bolt_array.GetBoltDistXCount();
            int qty_y = bolt_array.GetBoltDistYCount();

            double distance_x = bolt_array.StartPointOffset.Dx;
            double total_y = 0.0;

            for (int c = 0; c < qty_y; c++)
            {
                total_y += bolt_array.GetBoltDistY(c);
            }

            // Rows are centred on the local X axis, e.g. two Y gaps of 50 put the first row at
            // -50; column -1 is the first column, at the start offset.
            double distance_y;

            for (int c = -1; c < qty_x; c++)
            {
                if (c > -1)
                    distance_x += bolt_array.GetBoltDistX(c);
                distance_y = -(total_y / 2);
                points.Add(new Point(distance_x, distance_y));

                // When every Y gap is zero, only one bolt per column is added and the inner loop
                // is skipped.
                if (total_y > 0)
                {
                    for (int d = 0; d < qty_y; d++)
                    {
                        // Each column starts again from the first row.
                        distance_y += bolt_array.GetBoltDistY(d);
                        points.Add(new Point(distance_x, distance_y));
                    }
                }
            }

            TSWorkPlaneHandler.TSWorkPlaneHandler.Current.SetCurrentTransformationPlane(main_tp);

            // Positions are returned through the matrix captured earlier, not in the bolt group's
            // local system.
            return points.Select(point => matrix.Transform(point)).ToList();
        }
    }
}
