/*
 * Exposes the entity type list from ComparisonHelpers, which persistence uses to create, check and
 * read storage.
 */
using System;

namespace MellaRa.RallaLix.Engine
{
    internal static class ModelInfo
    {
        internal static Microsoft.FSharp.Collections.FSharpList<Type> Types
        {
            get
            {
                return Comparers.ComparisonHelpers.EntityTypes;
            }
        }
    }
}
