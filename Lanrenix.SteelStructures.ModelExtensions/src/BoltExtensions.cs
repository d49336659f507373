/*
 * Lists the parts that a bolt array joins, in a fixed order.
 */
using System.Collections.Generic;
using System.Linq;

using Tekla.Structures.Model;

namespace Lanrenix.SteelStructures.ModelExtensions
{
    public static class BoltExtensions
    {
        /// <summary>
        /// Yields PartToBeBolted, then PartToBoltTo, each only when it is not null, then the
        /// entries of OtherPartsToBolt that are Part. A part that appears in more than one slot is
        /// yielded each time.
        /// </summary>
        public static IEnumerable<Part> GetParts(this BoltArray bolt)
        {
            if (bolt.PartToBeBolted != null)
                yield return bolt.PartToBeBolted;
            if (bolt.PartToBoltTo != null)
                yield return bolt.PartToBoltTo;
            foreach (var part in bolt.OtherPartsToBolt.OfType<Part>())
                yield return part;
        }
    }
}
