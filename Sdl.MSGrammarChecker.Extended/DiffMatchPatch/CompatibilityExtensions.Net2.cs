/*
 * Adds Java-style helpers: a substring taken by start and end index, and an in-place list splice.
 */
using System.Collections.Generic;

namespace DiffMatchPatch
{
    static class CompatibilityExtensions
    {
        // Java-like substring with begin and end indexes

        public static string JavaSubstring(this string s, int begin, int end)
        {
            // end is exclusive: JavaSubstring("grammar", 1, 4) is Substring(1, 3), which gives
            // "ram".
            return s.Substring(begin, end - begin);
        }

        // Java-like collection methods

        public static List<T> Splice<T>(this List<T> input,
                                          int start, int count,
                                          params T[] objects)
        {
            // Returns the removed items; splicing [a,b,c] at 1 with count 1 and object x leaves
            // [a,x,c] and returns [b].
            List<T> deletedRange = input.GetRange(start, count);
            input.RemoveRange(start, count);
            input.InsertRange(start, objects);

            return deletedRange;
        }
    }
}
