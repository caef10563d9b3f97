using System.Collections.Generic;

namespace Eltato.Shared.ExtensionMethods
{
    public static class ListExtensions
    {
        /// <summary>
        /// Cuts the list down to the size, or fills it up to the size with the filler; the items
        /// that stay keep their places.
        /// </summary>
        public static void SetSize<T>(this List<T> list, int size, T filler)
        {
            if (size < 0) size = 0;
            if (list.Count > size)
            {
                list.RemoveRange(size, list.Count - size);
            }
            while (list.Count < size)
            {
                list.Add(filler);
            }
        }
    }
}
