/*
 * Exposes one shared MaybeBuilder instance through Maybe.maybe. The instance sits in a static
 * readonly field of an internal holder class and is created once, when that class is initialized.
 */
using Microsoft.FSharp.Core;
using System.Diagnostics;

namespace MellaRa.PsiFsLibrary
{
    public static class Maybe
    {
        /// <summary>
        /// Every read returns that same object.
        /// </summary>
        public static MaybeBuilder maybe => MellaRa.Support.MaybeBuilderHolder.Builder;
    }
}

namespace MellaRa.PsiFsLibrary
{
    /// <summary>
    /// Builder of the option computation expression that Maybe.maybe hands out.
    /// </summary>
    public sealed class MaybeBuilder
    {
    }
}

namespace MellaRa.Support
{
    static class MaybeBuilderHolder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly MellaRa.PsiFsLibrary.MaybeBuilder Builder = new MellaRa.PsiFsLibrary.MaybeBuilder();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int Counter = 0;
    }
}
