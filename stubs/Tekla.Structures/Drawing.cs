// Stand-in for the Tekla Structures host's Open API (Tekla.Structures.Drawing), which no registry
// serves and which is not rebuilt: views hold the drawing objects the caller inserts into them.
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Drawing
{
    public class DrawingObjectEnumerator : ListEnumerator<DrawingObject>
    {
        public DrawingObjectEnumerator(IList<DrawingObject> items) : base(items) { }
    }

    public abstract class DrawingObject
    {
        private readonly View view;

        protected DrawingObject(View view) { this.view = view; }

        public bool Insert()
        {
            view.Objects.Add(this);
            return true;
        }
    }

    public class Text : DrawingObject
    {
        public Point InsertionPoint;
        public string TextString;

        public Text(View view, Point insertion_point, string text) : base(view) { InsertionPoint = insertion_point; TextString = text; }
    }

    public class View
    {
        internal readonly List<DrawingObject> Objects = new List<DrawingObject>();

        public Point Origin = new Point();

        public DrawingObjectEnumerator GetAllObjects(Type type) => new DrawingObjectEnumerator(Objects.Where(type.IsInstanceOfType).ToList());

        /// <summary>
        /// Modify here changes nothing and returns true; Tekla's View.Modify writes changed view
        /// properties, such as Origin, back to the drawing.
        /// </summary>
        public bool Modify() => true;
    }

    public class SheetSize
    {
        public double Height;
    }

    public class Layout
    {
        public SheetSize SheetSize = new SheetSize();
    }

    public class AssemblyDrawing
    {
        public Layout Layout = new Layout();
    }
}
