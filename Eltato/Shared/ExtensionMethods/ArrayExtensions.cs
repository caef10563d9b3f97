using UnityEngine;

namespace Eltato.Shared.ExtensionMethods
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// The array holds a grid of oldSize.x rows of oldSize.y cells (cell x, y at
        /// x * size.y + y). Gives a new grid of newSize where each cell inside both sizes keeps
        /// its value and the new cells are default.
        /// </summary>
        public static T[] Resize2D<T>(this T[] array, Vector2Int oldSize, Vector2Int newSize)
        {
            var result = new T[Mathf.Max(0, newSize.x * newSize.y)];
            if (array == null) return result;

            int rows = Mathf.Min(oldSize.x, newSize.x);
            int columns = Mathf.Min(oldSize.y, newSize.y);
            for (int x = 0; x < rows; x++)
            {
                for (int y = 0; y < columns; y++)
                {
                    int from = x * oldSize.y + y;
                    if (from < array.Length) result[x * newSize.y + y] = array[from];
                }
            }
            return result;
        }
    }
}
