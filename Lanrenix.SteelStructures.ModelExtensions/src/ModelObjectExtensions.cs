/*
 * Turns non-generic and generic enumerators into lazy typed sequences that skip items of other
 * types.
 */
using System.Collections;
using System.Collections.Generic;
namespace Lanrenix.SteelStructures.ModelExtensions
{
    public static class ModelObjectExtensions
    {
        public static IEnumerable<T> ToEnumerable<T>(this IEnumerator enumerator)
        {
            while (enumerator.MoveNext())
                if (enumerator.Current is T t)
                    yield return t;
        }
        /// <summary>
        /// This overload also drops null items, because the type pattern fails on null.
        /// </summary>
        public static IEnumerable<T> ToEnumerable<T>(this IEnumerator<T> enumerator)
        {
            while (enumerator.MoveNext())
                if (enumerator.Current is T t)
                    yield return t;
        }
    }
}
