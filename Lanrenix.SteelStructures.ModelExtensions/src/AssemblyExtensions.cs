/*
 * Extension methods that walk an assembly's main part and its secondaries to gather its bounds,
 * parts, bolts, welds and related objects. Each method reaches the main part through GetMainPart
 * and the other parts through GetSecondaries, and keeps only entries that are Part. The bolt and
 * weld enumerators are lazy iterators built on the private get_bolts and get_welds filters, so
 * nothing is read until the caller enumerates them. IsConnected combines GetBolts and GetSiteWelds
 * and stops at the first bolted or site-welded part whose assembly ID matches the other assembly.
 */
using System.Collections.Generic;
using System.Linq;

using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace Lanrenix.SteelStructures.ModelExtensions
{
    public static class AssemblyExtensions
    {
        /// <summary>
        /// Builds one box around the solids of every part in the assembly, measured in the
        /// coordinate system that GetSolid reports in.
        /// </summary>
        public static AABB GetAABB(this Assembly assembly)
        {

            var aabb = new AABB();

            // The box starts from the main part's solid and is then widened by each secondary
            // part.
            var main_part = assembly.GetMainPart() as Part;
            // Select loads the part's data from the model before its solid is read.
            main_part.Select();
            var main_solid = main_part.GetSolid();
            aabb.MinPoint = main_solid.MinimumPoint;
            aabb.MaxPoint = main_solid.MaximumPoint;

            assembly.GetSecondaries().OfType<Part>().ToList().ForEach(part =>
            {
                part.Select();
                var solid = part.GetSolid();
                // Each axis is widened on its own. For example, a main solid spanning X 0..100 and
                // a secondary spanning X -20..50 leave MinPoint.X at -20 and MaxPoint.X at 100.
                if (solid.MinimumPoint.X < aabb.MinPoint.X)
                    aabb.MinPoint.X = solid.MinimumPoint.X;
                if (solid.MinimumPoint.Y < aabb.MinPoint.Y)
                    aabb.MinPoint.Y = solid.MinimumPoint.Y;
                if (solid.MinimumPoint.Z < aabb.MinPoint.Z)
                    aabb.MinPoint.Z = solid.MinimumPoint.Z;
                if (solid.MaximumPoint.X > aabb.MaxPoint.X)
                    aabb.MaxPoint.X = solid.MaximumPoint.X;
                if (solid.MaximumPoint.Y > aabb.MaxPoint.Y)
                    aabb.MaxPoint.Y = solid.MaximumPoint.Y;
                if (solid.MaximumPoint.Z > aabb.MaxPoint.Z)
                    aabb.MaxPoint.Z = solid.MaximumPoint.Z;
            });

            return aabb;

        }

        /// <summary>
        /// The main part comes first, followed by the secondaries that are Part. A main object that
        /// is not a Part enters the list as null.
        /// </summary>
        public static List<Part> GetParts(this Assembly assembly)
        {

            var parts = new List<Part>
            {
                assembly.GetMainPart() as Part
            };

            parts.AddRange(assembly.GetSecondaries().OfType<Part>());

            return parts;
        }

        /// <summary>
        /// Turns one part's bolt enumerator into a lazy sequence and skips any item that is not a
        /// BoltArray.
        /// </summary>
        private static IEnumerable<BoltArray> get_bolts(Part part)
        {
            var bolts = part.GetBolts();
            while (bolts.MoveNext())
            {
                if (bolts.Current is BoltArray bolt)
                    yield return bolt;
            }
        }

        /// <summary>
        /// Yields the main part's bolts first, then each secondary part's bolts in the order
        /// GetSecondaries returns them.
        /// </summary>
        public static IEnumerable<BoltArray> GetBolts(this Assembly assembly)
        {

            foreach (var main_bolt in get_bolts(assembly.GetMainPart() as Part))
                yield return main_bolt;

            foreach (var part in assembly.GetSecondaries().OfType<Part>())
                foreach (var bolt in get_bolts(part))
                    yield return bolt;

        }

        /// <summary>
        /// Keeps only welds whose main object has the same ID as this part, so a weld reached from
        /// its secondary part is not yielded a second time.
        /// </summary>
        private static IEnumerable<BaseWeld> get_welds(Part part)
        {
            var welds = part.GetWelds();
            while (welds.MoveNext())
            {
                var weld = welds.Current as BaseWeld;
                if (weld != null && weld.MainObject.Identifier.ID == part.Identifier.ID)
                    yield return weld;
            }
        }

        /// <summary>
        /// Yields every weld on the assembly's parts, each through the part that is its main
        /// object, starting with the main part.
        /// </summary>
        public static IEnumerable<BaseWeld> GetAllWelds(this Assembly assembly)
        {

            foreach (var main_weld in get_welds(assembly.GetMainPart() as Part))
                yield return main_weld;

            foreach (var part in assembly.GetSecondaries().OfType<Part>())
                foreach (var weld in get_welds(part))
                    yield return weld;

        }

        /// <summary>
        /// Walks the parts the same way as GetAllWelds but keeps only welds whose ShopWeld flag is
        /// false.
        /// </summary>
        public static IEnumerable<BaseWeld> GetSiteWelds(this Assembly assembly)
        {

            foreach (var main_weld in get_welds(assembly.GetMainPart() as Part))
                if (!main_weld.ShopWeld)
                    yield return main_weld;

            foreach (var part in assembly.GetSecondaries().OfType<Part>())
                foreach (var weld in get_welds(part))
                    if (!weld.ShopWeld)
                        yield return weld;

        }

        /// <summary>
        /// Flattens each part into its booleans, then its bolts, then its welds, and finally the
        /// part itself. No type or ownership filter is applied here, unlike GetBolts and
        /// GetAllWelds.
        /// </summary>
        public static IEnumerable<ModelObject> GetAllItems(this Assembly assembly)
        {

            foreach (var part in assembly.GetParts())
            {
                var booleans = part.GetBooleans();
                while (booleans.MoveNext())
                    yield return booleans.Current;

                var bolts = part.GetBolts();
                while (bolts.MoveNext())
                    yield return bolts.Current;

                var welds = part.GetWelds();
                while (welds.MoveNext())
                    yield return welds.Current;

                yield return part;

            }
        }

        /// <summary>
        /// Returns true when one of this assembly's bolts holds a part of the other assembly in any
        /// of its bolted slots, or when a site weld's main or secondary part belongs to it.
        /// Assemblies are compared by Identifier.ID, the search stops at the first match, and shop
        /// welds are not checked.
        /// </summary>
        public static bool IsConnected(this Assembly assembly, Assembly other_assembly)
        {

            foreach (var bolt in assembly.GetBolts())
            {

                if (bolt.PartToBoltTo.GetAssembly().Identifier.ID == other_assembly.Identifier.ID)
                    return true;
                if (bolt.PartToBeBolted.GetAssembly().Identifier.ID == other_assembly.Identifier.ID)
                    return true;
                if (bolt.OtherPartsToBolt.OfType<Part>().Any(part => part.GetAssembly().Identifier.ID == other_assembly.Identifier.ID))
                    return true;

            }

            foreach (var weld in assembly.GetSiteWelds())
            {
                if ((weld.MainObject as Part).GetAssembly().Identifier.ID == other_assembly.Identifier.ID)
                    return true;
                if ((weld.SecondaryObject as Part).GetAssembly().Identifier.ID == other_assembly.Identifier.ID)
                    return true;
            }


            return false;

        }


    }


}
