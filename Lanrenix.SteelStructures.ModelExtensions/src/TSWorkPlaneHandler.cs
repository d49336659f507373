using Lanrenix.SteelStructures.ModelExtensions.Geometry3d;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace Lanrenix.SteelStructures.TSWorkPlaneHandler
{
    /// <summary>
    /// One shared access to the host's current work plane.
    /// </summary>
    public class TSWorkPlaneHandler
    {
        public static TSWorkPlaneHandler Current { get; } = new TSWorkPlaneHandler();

        private TSWorkPlaneHandler() { }

        public TransformationPlane GetCurrentTransformationPlane() => new Model().GetWorkPlaneHandler().GetCurrentTransformationPlane();

        public bool SetCurrentTransformationPlane(TransformationPlane plane) => new Model().GetWorkPlaneHandler().SetCurrentTransformationPlane(plane);

        /// <summary>
        /// The current work plane's origin and X/Y axes in global coordinates.
        /// </summary>
        public CoordinateSystem GetCurrentCoordinateSystem()
        {
            var matrix = GetCurrentTransformationPlane().TransformationMatrixToGlobal;
            return new CoordinateSystem(matrix.Transform(new Point()), MatrixExtensions.Transform(matrix, new Vector(1, 0, 0)), MatrixExtensions.Transform(matrix, new Vector(0, 1, 0)));
        }
    }
}
