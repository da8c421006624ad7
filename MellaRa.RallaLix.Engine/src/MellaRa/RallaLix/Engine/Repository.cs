/*
 * Connects the engine's model operations to persistence: each public method hands Engine a
 * callback or FSharpFunc object that calls into Persistence, and Engine decides when that callback
 * runs. Open and Load return the engine's result directly. Add, Update and Delete catch any
 * exception and turn its message into a failed Result, so their callers get errors as values
 * rather than throws.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MellaRa.PsiDbEngine;
using MellaRa.PsiFsLibrary;

namespace MellaRa.RallaLix.Engine
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Repository
    {
        public static Result<Unit> Open(Model m)
        {
            // Two callbacks go in: the lambda opens existing storage and ModelInitializer creates
            // it; when each runs is decided inside OpenModel.
            return Engine.OpenModel(
                FuncConvert.FromFunc(new Func<Model, Result<Unit>>(m_ =>
                                                                              {
                                                                                  return Persistence.OpenStorage(m_);
                                                                              })),
                new ModelInitializer(),
                m);
        }

        public static Result<Model> Load(Model m)
        {
            return Engine.LoadModel(new ModelTypeLoader(), m);
        }

        public static Result<bool> Delete(Model m, string newTokenId, object bo)
        {
            Result<bool> result;
            try
            {
                // The store callback receives the model, the token id and the write commands
                // Engine passes it, and forwards all three to Persistence.Store unchanged; Delete
                // takes no id, unlike Add and Update.
                result = Engine.Delete(
                    FuncConvert.FromFunc(
                        new Func<Model, string, FSharpList<WriteCommand>, Result<bool>>(
                            (m_, nti_, cmds) => { return Persistence.Store(m_, nti_, cmds); })),
                    bo, m, newTokenId);
            }
            catch (Exception ex)
            {
                // Only the message is kept, so the exception type and stack trace are lost to the
                // caller.
                result = Result<bool>.NewFailed(ex.Message);
            }
            return result;
        }

        public static Result<bool> Update(Model m, string newTokenId, string id, object bo)
        {
            Result<bool> result;
            try
            {
                // Engine takes the id first, then the object, the model and the token, which
                // differs from this method's own parameter order.
                result = Engine.Update(
                    FuncConvert.FromFunc(
                        new Func<Model, string, FSharpList<WriteCommand>, Result<bool>>(
                            (m_, nti_, cmds) => { return Persistence.Store(m_, nti_, cmds); })),
                    id,
                    bo, m, newTokenId);
            }
            catch (Exception ex)
            {
                result = Result<bool>.NewFailed(ex.Message);
            }
            return result;
        }

        public static Result<bool> Add(Model m, string newTokenId, string id, object bo)
        {
            Result<bool> result;
            try
            {
                result = Engine.Add(
                    FuncConvert.FromFunc(
                        new Func<Model, string, FSharpList<WriteCommand>, Result<bool>>(
                            (m_, nti_, cmds) => { return Persistence.Store(m_, nti_, cmds); })),
                    id,
                    bo, m, newTokenId);
            }
            catch (Exception ex)
            {
                result = Result<bool>.NewFailed(ex.Message);
            }
            return result;
        }

        [Serializable]
        internal partial class ModelInitializer : FSharpFunc<Model, Result<Unit>>
        {
            internal ModelInitializer()
            {
            }
            public override Result<Unit> Invoke(Model m)
            {
                return Persistence.CreateStorage(m);
            }
        }

        [Serializable]
        internal partial class ModelTypeLoader : FSharpFunc<Model, Result<FSharpList<Tuple<Type, FSharpList<object>>>>>
        {
            internal ModelTypeLoader()
            {
            }
            /// <summary>
            /// The result pairs each loaded Type with its list of objects, exactly as
            /// Persistence.LoadAll returns them.
            /// </summary>
            public override Result<FSharpList<Tuple<Type, FSharpList<object>>>> Invoke(Model m)
            {
                return Persistence.LoadAll(m);
            }
        }
    }
}
