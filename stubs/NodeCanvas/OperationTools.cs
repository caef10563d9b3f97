// Stand-in for ParadoxNotion's NodeCanvas API, written for this project: comparisons for conditions.
using UnityEngine;

namespace ParadoxNotion
{
    public enum CompareMethod
    {
        EqualTo,
        GreaterThan,
        LessThan,
        GreaterOrEqualTo,
        LessOrEqualTo,
    }

    public static class OperationTools
    {
        public static string GetCompareString(CompareMethod method)
        {
            switch (method)
            {
                case CompareMethod.GreaterThan: return " > ";
                case CompareMethod.LessThan: return " < ";
                case CompareMethod.GreaterOrEqualTo: return " >= ";
                case CompareMethod.LessOrEqualTo: return " <= ";
                default: return " == ";
            }
        }

        /// <summary>
        /// Equality counts values within floatingPoint of each other as equal.
        /// </summary>
        public static bool Compare(float a, float b, CompareMethod method, float floatingPoint = 0f)
        {
            switch (method)
            {
                case CompareMethod.GreaterThan: return a > b;
                case CompareMethod.LessThan: return a < b;
                case CompareMethod.GreaterOrEqualTo: return a >= b;
                case CompareMethod.LessOrEqualTo: return a <= b;
                default: return Mathf.Abs(a - b) <= floatingPoint;
            }
        }

        public static bool Compare(int a, int b, CompareMethod method) => Compare(a, b, method, 0f);
    }
}
