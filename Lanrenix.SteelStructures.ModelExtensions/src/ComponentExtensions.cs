/*
 * Turns a component's child enumerator into a lazy sequence of its Part children and skips child
 * objects of any other type.
 */
using System.Collections.Generic;

using Tekla.Structures.Model;

namespace Lanrenix.SteelStructures.ModelExtensions
{
    public static class ComponentExtensions
    {
        public static IEnumerable<Part> GetParts(this Component component)
        {
            var children = component.GetChildren();
            while (children.MoveNext())
            {
                if (children.Current is Part part)
                    yield return part;
            }
        }
    }
}
