/*
 * Fixes seven engine types in one immutable F# list, with the nested Cons calls giving the order
 * Token, Task, Story, Epic, Theme, Sprint, Project.
 */
using System;
using Microsoft.FSharp.Collections;

namespace Comparers
{
    internal static class KnownTypes
    {
        /// <summary>
        /// Order matters here: the token comes first, and ModelHelper.Types hands out this same
        /// list instance.
        /// </summary>
        internal static readonly FSharpList<Type> Types =
            FSharpList<Type>.Cons(typeof(MellaRa.RallaLix.Engine.Token),
                FSharpList<Type>.Cons(typeof(MellaRa.RallaLix.Engine.Task),
                    FSharpList<Type>.Cons(typeof(MellaRa.RallaLix.Engine.Story),
                        FSharpList<Type>.Cons(typeof(MellaRa.RallaLix.Engine.Epic),
                            FSharpList<Type>.Cons(typeof(MellaRa.RallaLix.Engine.Theme),
                                FSharpList<Type>.Cons(typeof(MellaRa.RallaLix.Engine.Sprint),
                                    FSharpList<Type>.Cons(typeof(MellaRa.RallaLix.Engine.Project),
                                        FSharpList<Type>.Empty)))))));
    }
}
