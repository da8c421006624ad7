using System;
using Microsoft.FSharp.Collections;

namespace MellaRa.PsiFsLibrary
{
    public static partial class String
    {
        /// <summary>
        /// Appends each element to result, with the infix after each element but the last. For ", "
        /// and ["a";"b";"c"] starting from "", this gives "a, b, c".
        /// </summary>
        internal static string JoinWith(string infix, FSharpList<string> list, string result)
        {
            // An empty list skips the loop and returns result unchanged.
            while ((object)list.TailOrNull != null)
            {
                FSharpList<string> source = list;
                string str2 = source.HeadOrDefault;
                if ((object)source.TailOrNull.TailOrNull == null)
                {
                    return result + str2;
                }
                string str1 = source.HeadOrDefault;
                FSharpList<string> tailOrNull = source.TailOrNull;


                string _arg2 = infix;
                FSharpList<string> _arg3 = tailOrNull;
                result = result + str1 + _arg2;
                list = _arg3;
                infix = _arg2;
            }
            return result;
        }

        public static string chain(string infix, FSharpList<string> list)
        {
            return JoinWith(infix, list, "");
        }

        /// <summary>
        /// The prefix and suffix are always added, even when the list is empty.
        /// </summary>
        public static string combine(string prefix, string infix, string sufix, FSharpList<string> list)
        {
            return prefix + chain(infix, list) + sufix;
        }
    }
}
