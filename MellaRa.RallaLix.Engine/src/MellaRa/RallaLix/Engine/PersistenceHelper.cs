/*
 * Reads every table for the types in ModelInfo.Types in one call through a caller-supplied read
 * function, then pairs each type with its object list by position. A failed read keeps its own
 * message, while a mismatch between the number of types and the number of lists returned becomes a
 * Failed result instead of an exception.
 */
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
        internal static Result<FSharpList<Tuple<Type, FSharpList<Object>>>> GetAll(
            FSharpFunc<String, FSharpFunc<FSharpList<String>, Result<FSharpList<FSharpList<FSharpList<String>>>>>> dbReadFunction,
            Model m)
        {
            Result<FSharpList<FSharpList<Object>>> readResult = Storage.RetrieveObjectsMany(dbReadFunction, "V1", m.modelStorage, ModelInfo.Types);

            if (readResult is Result<FSharpList<FSharpList<Object>>>.Succeeded)
            {
                FSharpList<FSharpList<Object>> objectLists = ((Result<FSharpList<FSharpList<Object>>>.Succeeded)readResult).Item;

                try
                {
                    // ListModule.Zip throws when the two lists differ in length, for example when
                    // one fewer object list than types comes back, and the catch below turns that
                    // into a failure.
                    return Result<FSharpList<Tuple<Type, FSharpList<Object>>>>.NewSucceeded(Microsoft.FSharp.Collections.ListModule.Zip(ModelInfo.Types, objectLists));

                }
                catch (Exception)
                {
                    return Result<FSharpList<Tuple<Type,FSharpList<object>>>>.NewFailed("could not read some tables");
                }
            }
            else
            {
                return Result<FSharpList<Tuple<Type, FSharpList<object>>>>.NewFailed(((Result<FSharpList<FSharpList<Object>>>.Failed)readResult).Item);
            }
        }
    }
}
