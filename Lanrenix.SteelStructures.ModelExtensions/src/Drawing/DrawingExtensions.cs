/*
 * Extension helpers for Tekla drawings: one lazily yields a view's objects of a requested type,
 * the other places each given view at the sheet's left edge at full sheet height.
 */
using System.Collections.Generic;
using Tekla.Structures.Drawing;
using Tekla.Structures.Geometry3d;

namespace Lanrenix.SteelStructures.ModelExtensions.Drawing
{
    public static class DrawingExtensions
    {
        public static IEnumerable<T> GetDrawingObjects<T>(this View view)
        {
            var enumerator = view.GetAllObjects(typeof(T));

            while (enumerator.MoveNext())
            {
                // Casting through object lets an unconstrained T compile; an item that is not a T
                // throws only when enumerated.
                yield return (T)(object)enumerator.Current;
            }
        }

        public static void PlaceViews(this AssemblyDrawing drawing, params View[] views)
        {
            foreach (var view in views)
            {
                view.Origin = new Point(0, drawing.Layout.SheetSize.Height);
                view.Modify();
            }
        }
    }
}
