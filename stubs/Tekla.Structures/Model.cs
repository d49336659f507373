// Stand-in for the Tekla Structures host's Open API (Tekla.Structures.Model), which no registry
// serves and which is not rebuilt: an in-memory model holding only what the caller builds, with
// only the members this project calls. Coordinates are kept as given (global).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class Identifier
    {
        public int ID;
    }

    public class Model
    {
        /// <summary>
        /// No running host is needed here, whereas Tekla's Model connects to a running Tekla
        /// Structures instance.
        /// </summary>
        public WorkPlaneHandler GetWorkPlaneHandler() => new WorkPlaneHandler();
    }

    /// <summary>Every handler shares the model's one current work plane.</summary>
    public class WorkPlaneHandler
    {
        private static TransformationPlane current = new TransformationPlane();

        public TransformationPlane GetCurrentTransformationPlane() => current;

        public bool SetCurrentTransformationPlane(TransformationPlane plane)
        {
            current = plane;
            return true;
        }
    }

    public class TransformationPlane
    {
        public TransformationPlane() : this(new CoordinateSystem()) { }

        public TransformationPlane(CoordinateSystem coordinate_system)
        {
            TransformationMatrixToGlobal = MatrixFactory.ByCoordinateSystems(coordinate_system, new CoordinateSystem());
        }

        public Matrix TransformationMatrixToGlobal { get; }
    }

    public class ModelObjectEnumerator : ListEnumerator<ModelObject>
    {
        public ModelObjectEnumerator(IList<ModelObject> items) : base(items) { }
    }

    public abstract class ModelObject
    {
        private static int last_id;

        public Identifier Identifier = new Identifier();

        public virtual bool Insert()
        {
            // Identifiers come from one static counter, so they keep growing across all models and
            // tests in the process; Tekla assigns them in the model database.
            Identifier.ID = ++last_id;
            return true;
        }

        /// <summary>
        /// Select only checks that the object has been inserted and reads nothing back, whereas
        /// Tekla's Select loads the object's properties from the model.
        /// </summary>
        public bool Select() => Identifier.ID > 0;

        public virtual bool Modify() => Identifier.ID > 0;

        /// <summary>Origin at the first point, X towards the last, Y towards global Z (global X for a vertical line).</summary>
        internal static CoordinateSystem GetCoordinateSystem(Point first, Point last)
        {
            var axis_x = new Vector(last - first);
            axis_x.Normalize();
            var up = System.Math.Abs(axis_x.Z) > 0.999999 ? new Vector(1, 0, 0) : new Vector(0, 0, 1);
            var axis_y = new Vector(up - Vector.Scale(axis_x, Vector.Dot(up, axis_x)));
            axis_y.Normalize();
            return new CoordinateSystem(new Point(first), axis_x, axis_y);
        }
    }

    public class NumberingSeries
    {
        public string Prefix;
        public int StartNumber;
    }

    public class Profile
    {
        public string ProfileString = "";
    }

    public abstract class Part : ModelObject
    {
        internal Assembly Assembly;
        internal readonly List<ModelObject> Bolts = new List<ModelObject>(), Welds = new List<ModelObject>(), Booleans = new List<ModelObject>();

        public string Name = "", Class = "";
        public NumberingSeries PartNumber = new NumberingSeries();
        public Profile Profile = new Profile();

        /// <summary>The reference points; the stand-in makes no cuts, so both forms are the same.</summary>
        public abstract ArrayList GetCenterLine(bool withCutsFittings);

        public override bool Insert()
        {
            base.Insert();
            if (Assembly == null)
                new Assembly { MainPart = this }.Insert();
            return true;
        }

        public CoordinateSystem GetCoordinateSystem()
        {
            var points = GetCenterLine(false).OfType<Point>();
            return GetCoordinateSystem(points.First(), points.Last());
        }

        public Solid GetSolid() => GetSolid(Solid.SolidCreationTypeEnum.NORMAL);

        /// <summary>Box swept along the reference line: profile "h*w" or "PLt*w", first size along local Y, second along local Z.</summary>
        public Solid GetSolid(Solid.SolidCreationTypeEnum type)
        {
            // The box ignores the profile catalog and takes its sizes from the numbers in the
            // profile string. For example, "PL20*200" gives height 20 and width 200, a string with
            // one number gives a square section, and a string with no number gives a box of zero
            // size. Tekla builds the real profile shape instead.
            var sizes = Regex.Matches(Profile.ProfileString, @"\d+(\.\d+)?").Cast<Match>().Select(match => double.Parse(match.Value, System.Globalization.CultureInfo.InvariantCulture)).ToList();
            double height = sizes.FirstOrDefault(), width = sizes.Count > 1 ? sizes[1] : height;
            var points = GetCenterLine(false).OfType<Point>().ToList();
            var cs = GetCoordinateSystem(points.First(), points.Last());
            var axis_x = new Vector(points.Last() - points.First());
            var axis_z = cs.AxisX.Cross(cs.AxisY);
            var corners = new Point[8];
            for (int i = 0; i < 8; i++)
                corners[i] = cs.Origin + Vector.Scale(axis_x, i & 1) + Vector.Scale(cs.AxisY, ((i & 2) - 1) * height / 2) + Vector.Scale(axis_z, ((i & 4) / 2 - 1) * width / 2);
            return new Solid(corners);
        }

        public ModelObjectEnumerator GetBolts() => new ModelObjectEnumerator(Bolts);
        public ModelObjectEnumerator GetWelds() => new ModelObjectEnumerator(Welds);
        public ModelObjectEnumerator GetBooleans() => new ModelObjectEnumerator(Booleans);
        public Assembly GetAssembly() => Assembly;
    }

    public class Beam : Part
    {
        public Point StartPoint = new Point(), EndPoint = new Point();

        public Beam() { }
        public Beam(Point start_point, Point end_point) { StartPoint = start_point; EndPoint = end_point; }

        public override ArrayList GetCenterLine(bool withCutsFittings) => new ArrayList { new Point(StartPoint), new Point(EndPoint) };
    }

    public class ContourPoint : Point
    {
        public ContourPoint() { }
        public ContourPoint(Point point) : base(point) { }
    }

    public class Contour
    {
        public ArrayList ContourPoints = new ArrayList();
    }

    public class PolyBeam : Part
    {
        public Contour Contour = new Contour();

        public override ArrayList GetCenterLine(bool withCutsFittings) => new ArrayList(Contour.ContourPoints.OfType<Point>().Select(point => new Point(point)).ToList());
    }

    public class Assembly : ModelObject
    {
        internal Part MainPart;
        private Part pending_main_part;
        private readonly ArrayList secondaries = new ArrayList();

        /// <summary>Moves the part out of its old assembly into this one's secondaries.</summary>
        public bool Add(Part part)
        {
            if (part.Assembly != null && part.Assembly != this)
                part.Assembly.secondaries.Remove(part);
            part.Assembly = this;
            secondaries.Add(part);
            return true;
        }

        public override bool Insert()
        {
            if (MainPart != null)
                MainPart.Assembly = this;
            return base.Insert();
        }

        public ModelObject GetMainPart() => MainPart;
        public ArrayList GetSecondaries() => new ArrayList(secondaries);

        /// <summary>Takes effect on Modify.</summary>
        public bool SetMainPart(Part part)
        {
            pending_main_part = part;
            return true;
        }

        public override bool Modify()
        {
            if (pending_main_part != null && secondaries.Contains(pending_main_part))
            {
                secondaries.Remove(pending_main_part);
                secondaries.Insert(0, MainPart);
                MainPart = pending_main_part;
            }
            pending_main_part = null;
            return base.Modify();
        }
    }

    public class Offset
    {
        public double Dx;
    }

    public class BoltArray : ModelObject
    {
        private readonly List<double> distances_x = new List<double>(), distances_y = new List<double>();

        public Part PartToBeBolted, PartToBoltTo;
        public ArrayList OtherPartsToBolt = new ArrayList();
        public Point FirstPosition = new Point(), SecondPosition = new Point();
        public Offset StartPointOffset = new Offset();

        public bool AddBoltDistX(double distance) { distances_x.Add(distance); return true; }
        public bool AddBoltDistY(double distance) { distances_y.Add(distance); return true; }
        public double GetBoltDistX(int index) => distances_x[index];
        public double GetBoltDistY(int index) => distances_y[index];
        public int GetBoltDistXCount() => distances_x.Count;
        public int GetBoltDistYCount() => distances_y.Count;

        public CoordinateSystem GetCoordinateSystem() => GetCoordinateSystem(FirstPosition, SecondPosition);

        public override bool Insert()
        {
            base.Insert();
            foreach (var part in new[] { PartToBeBolted, PartToBoltTo }.Concat(OtherPartsToBolt.OfType<Part>()).Where(part => part != null).Distinct())
                part.Bolts.Add(this);
            return true;
        }
    }

    public class BaseWeld : ModelObject
    {
        public ModelObject MainObject, SecondaryObject;
        public bool ShopWeld;

        public override bool Insert()
        {
            base.Insert();
            foreach (var part in new[] { MainObject, SecondaryObject }.OfType<Part>().Distinct())
                part.Welds.Add(this);
            return true;
        }
    }

    public class Weld : BaseWeld
    {
        public int TypeAbove, TypeBelow, ContourAbove, ContourBelow, FinishAbove, FinishBelow, IncrementAmountAbove, IncrementAmountBelow;
        public double SizeAbove, SizeBelow, AngleAbove, AngleBelow, RootFaceAbove, RootFaceBelow, EffectiveThroatAbove, EffectiveThroatBelow;
        public double PitchAbove, PitchBelow, LengthAbove, LengthBelow, RootOpeningAbove, RootOpeningBelow, ElectrodeCoefficient, ElectrodeStrength;
        public string PrefixAboveLine = "", PrefixBelowLine = "", WeldNumberPrefix = "", ElectrodeClassification = "", ReferenceText = "", NDTInspection = "";
        public int Placement, ProcessType, Preparation, Position, IntermittentType;
        public Vector Direction = new Vector();
        public bool AroundWeld;
    }

    public abstract class Boolean : ModelObject
    {
        public ModelObject Father;

        public override bool Insert()
        {
            base.Insert();
            (Father as Part)?.Booleans.Add(this);
            return true;
        }
    }

    public class BooleanPart : Boolean { }
    public class Fitting : Boolean { }
    public class CutPlane : Boolean { }

    public class Component : ModelObject
    {
        private readonly List<ModelObject> children = new List<ModelObject>();

        /// <summary>The host's plug-in creates a component's children; here the caller hands them in.</summary>
        public void AddChild(ModelObject child) => children.Add(child);

        public ModelObjectEnumerator GetChildren() => new ModelObjectEnumerator(children);
    }
}
