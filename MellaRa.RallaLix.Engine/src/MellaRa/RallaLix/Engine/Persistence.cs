/*
 * Connects the model's storage file to the Storage and Database layers, with every call naming
 * schema version "V1". Each method hands Storage small serializable function objects whose Invoke
 * forwards directly to one Database call: Create, Write, Read or WriteChecked. Table layouts come
 * from ModelInfo.Types, so creating, checking and bulk reading all work from the same type list.
 * Store passes the model's current token and a new token id, and CheckedWriterFactory packs these
 * into a CheckedWriter that performs the token-checked write.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MellaRa.PsiDbEngine;
using MellaRa.PsiFsLibrary;
using System;
using String = System.String;
using pdb = MellaRa.PsiDbEngine;

namespace MellaRa.RallaLix.Engine
{
    internal static partial class Persistence
    {
        internal static Result<Unit> CreateStorage(Model m)
        {
            // Both callbacks forward straight to Database.Create and Database.Write, so Storage
            // decides the table schemes and the initial commands while Database does the file
            // work.
            return Storage.CreateDatabase(new Persistence.DatabaseCreator(), new Persistence.StoreCommandWriter(), "V1", m.modelStorage, ModelInfo.Types);
        }

        internal static Result<Unit> OpenStorage(Model m)
        {
            // Each type is mapped to its "V1" table name and column list through
            // TableSchemaMapper, and Database.Check receives these together with the storage file.
            return pdb.Database.Check(m.modelStorage, Microsoft.FSharp.Collections.ListModule.Map(new Persistence.TableSchemaMapper(), ModelInfo.Types));
        }


        /// <summary>
        /// The row type r is chosen by the caller; the table reads go through ObjectReader to
        /// Database.Read.
        /// </summary>
        internal static Result<FSharpList<r>> Load <r>(Model m)
        {
            return Storage.RetrieveObjects <r> (new Persistence.ObjectReader(), "V1", m.modelStorage);
        }

        internal static Result<FSharpList<Tuple<Type, FSharpList<Object>>>> LoadAll(Model m)
        {
            // The type-by-type pairing and the check that the lists line up happen in
            // PersistenceHelper.GetAll.
            return PersistenceHelper.GetAll(new Persistence.ManyObjectsReader(), m);
        }

        internal static Result<bool> Store(Model m, String newTokenId, FSharpList<WriteCommand> commands)
        {
            // The boolean result comes from Database.WriteChecked, reached through the
            // CheckedWriter that the factory builds from the token values.
            return Storage.StoreObjects(new Persistence.CheckedWriterFactory(), "V1", m.modelStorage, m.modelToken, newTokenId, commands);
        }

        /// <summary>
        /// Deriving from the OptimizedClosures two-argument function type lets F# callers apply
        /// both curried arguments in a single Invoke.
        /// </summary>
        [Serializable]
        internal class DatabaseCreator : OptimizedClosures.FSharpFunc<String, FSharpList<Tuple<String, FSharpList<String>>>, Result<Unit>>
        {
            internal DatabaseCreator()
            {
            }
            public override Result<Unit> Invoke(String file, FSharpList<Tuple<String, FSharpList<String>>> scheme)
            {
                return pdb.Database.Create(file, scheme);
            }
        }

        [Serializable]
        internal partial class StoreCommandWriter : OptimizedClosures.FSharpFunc<String, FSharpList<pdb.WriteCommand>, Result<Unit>>
        {
            internal StoreCommandWriter()
            {
            }
            /// <summary>
            /// Forwards the file and command list to Database.Write unchanged.
            /// </summary>
            public override Result<Unit> Invoke(String file, FSharpList<WriteCommand> commands)
            {
                return pdb.Database.Write(file, commands);
            }
        }

        [Serializable]
        internal partial class TableSchemaMapper : FSharpFunc<Type, Tuple<String, FSharpList<String>>>
        {
            internal TableSchemaMapper()
            {
            }
            public override Tuple<String, FSharpList<String>> Invoke(Type t)
            {
                // Gives the table name and column list that Storage defines for type t under
                // version "V1".
                return Storage.GetTableScheme("V1", t);
            }
        }

        [Serializable]
        internal partial class ObjectReader : OptimizedClosures.FSharpFunc<String, FSharpList<String>, Result<FSharpList<FSharpList<FSharpList<String>>>>>
        {
            internal ObjectReader()
            {
            }
            public override Result<FSharpList<FSharpList<FSharpList<String>>>> Invoke(String file, FSharpList<String> tables)
            {
                // The result is a three-level list of strings exactly as Database.Read returns it;
                // turning it into typed objects is left to Storage.
                return pdb.Database.Read(file, tables);
            }
        }

        [Serializable]
        internal partial class ManyObjectsReader : OptimizedClosures.FSharpFunc<String, FSharpList<String>, Result<FSharpList<FSharpList<FSharpList<String>>>>>
        {
            internal ManyObjectsReader()
            {
            }
            /// <summary>
            /// Does the same work as ObjectReader but is a separate class, and it is the one used
            /// by LoadAll.
            /// </summary>
            public override Result<FSharpList<FSharpList<FSharpList<String>>>> Invoke(String file, FSharpList<String> tables)
            {
                return pdb.Database.Read(file, tables);
            }
        }

        /// <summary>
        /// Turns the four token-check values into a writer bound to the given file.
        /// </summary>
        [Serializable]
        internal class CheckedWriterFactory : OptimizedClosures.FSharpFunc<String, Tuple<String, String, String, String>, FSharpFunc<FSharpList<WriteCommand>, Result<bool>>>
        {
            internal CheckedWriterFactory()
            {
            }
            public override FSharpFunc<FSharpList<WriteCommand>, Result<bool>> Invoke(String file, Tuple<String, String, String, String> tupledArg)
            {
                // The tuple order is token table, key column, current token id and new token id, and
                // it has to match the constructor order of CheckedWriter.
                String tokenTable = tupledArg.Item1;
                String keyColumn = tupledArg.Item2;
                String tokenId = tupledArg.Item3;
                String newTokenId = tupledArg.Item4;

                // Nothing is written yet: the returned function applies the commands only when it
                // is invoked.
                return new CheckedWriter(file, tokenTable, keyColumn, tokenId, newTokenId);
            }
        }

        /// <summary>
        /// Holds the token-check values so the write commands can be applied later in one call.
        /// </summary>
        [Serializable]
        internal class CheckedWriter : FSharpFunc<FSharpList<WriteCommand>, Result<bool>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string file;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string TokenTable;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string KeyColumn;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string TokenId;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string NewTokenId;

            /// <summary>
            /// The values are stored as given, without checks, and every later Invoke reuses them.
            /// </summary>
            internal CheckedWriter(string file, string tokenTable, string keyColumn, string tokenId, string newTokenId)
            {
                this.file = file;
                this.TokenTable = tokenTable;
                this.KeyColumn = keyColumn;
                this.TokenId = tokenId;
                this.NewTokenId = newTokenId;
            }

            /// <summary>
            /// Each call passes the whole command list to Database.WriteChecked with the stored
            /// token-check values.
            /// </summary>
            public override Result<bool> Invoke(FSharpList<WriteCommand> commands)
            {
                // Because the token ids are fixed at construction, invoking one instance twice
                // repeats the same check with the same current and new token ids.
                return pdb.Database.WriteChecked(file, TokenTable, KeyColumn, TokenId, NewTokenId, commands);
            }
        }
    }
}
