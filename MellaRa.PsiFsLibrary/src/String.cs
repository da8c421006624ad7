/*
 * Joins string lists with a separator, optionally between a prefix and a suffix.
 */
using System;
using Microsoft.FSharp.Collections;

namespace MellaRa.PsiFsLibrary
{
    public static partial class String
    {
        /// <summary>
        /// Appends infix after each element except the last. For infix ", " and ["a";"b";"c"] it
        /// builds "a, ", then "a, b, ", then returns "a, b, c"; an empty list returns result
        /// unchanged.
        /// </summary>
        internal static string JoinWith(string infix, FSharpList<string> list, string result)
        {
            while (list.TailOrNull != null)
            {
                string head = list.HeadOrDefault;
                if (list.TailOrNull.TailOrNull == null)
                {
                    return result + head;
                }
                result = result + head + infix;
                list = list.TailOrNull;
            }
            return result;
        }

        public static string chain(string infix, FSharpList<string> list)
        {
            return JoinWith(infix, list, "");
        }

        public static string combine(string prefix, string infix, string suffix, FSharpList<string> list)
        {
            return prefix + chain(infix, list) + suffix;
        }
    }
}
