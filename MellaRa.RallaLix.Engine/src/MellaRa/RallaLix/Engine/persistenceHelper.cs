using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MellaRa.PsiFsLibrary;
using System;
using String = System.String;
using System.Linq;

namespace MellaRa.RallaLix.Engine
{
    internal static class PersistenceHelper
    {
        /// <summary>
        /// Reads every table named by ModelInfo.Types and pairs each type with its list of objects.
        /// </summary>
        internal static Result<FSharpList<Tuple<Type, FSharpList<Object>>>> GetAll(
            FSharpFunc<String, FSharpFunc<FSharpList<String>, Result<FSharpList<FSharpList<FSharpList<String>>>>>> dbReadFunction,
            Model m)
        {
            Result<FSharpList<FSharpList<Object>>> lOEr = Storage.RetrieveObjectsMany(dbReadFunction, "V1", m.modelStorage, ModelInfo.Types);

            if (lOEr is Result<FSharpList<FSharpList<Object>>>.Succeeded)
            {
                FSharpList<FSharpList<Object>> loVar = ((Result<FSharpList<FSharpList<Object>>>.Succeeded)lOEr).Item;

                try
                {
                    // Zip pairs the types and the lists by position and throws when the counts
                    // differ. That throw is reported as a failed result rather than passed on.
                    Result<FSharpList<Tuple<Type, FSharpList<Object>>>> tloEr = Result<FSharpList<Tuple<Type, FSharpList<Object>>>>.NewSucceeded(Microsoft.FSharp.Collections.ListModule.Zip(ModelInfo.Types, loVar));

                    return tloEr;

                }
                catch (Exception)
                {
                    return Result<FSharpList<Tuple<Type,FSharpList<object>>>>.NewFailed("could not read some tables");
                }
            }
            else
            {
                // A failed read passes its message through unchanged.
                return Result<FSharpList<Tuple<Type, FSharpList<object>>>>.NewFailed(((Result<FSharpList<FSharpList<Object>>>.Failed)lOEr).Item);
            }
        }
    }
}
