using System;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using MellaRa.PsiFsLibrary;
using MellaRa.PsiDbEngine;

namespace MellaRa.RallaLix.Engine
{
    internal static partial class Engine
    {
        /// <summary>
        /// Renumbers peers in their current position order as 2, 4, 6, ...; e.g. positions 5, 1, 9
        /// become 4, 2, 6, leaving odd gaps for an item to be placed between two others.
        /// </summary>
        internal static FSharpList<Tuple<object, object>> AdjustPositions (FSharpList<object> bol)
        {
            // Captured by the lambda, so numbering depends on Map visiting the sorted list from
            // the front.
            int count = 0;
            return
                ListModule.Map (FuncConvert.ToFSharpFunc<object, Tuple<object, object>> (bo => { count += 2; return Tuple.Create (bo, ModelHelper.SetPosition (bo, count)); }),
                                ListModule.SortBy (FuncConvert.ToFSharpFunc<object, int> (bo => ModelHelper.GetPosition (bo)), bol));
        }

        // make commands from base object list
        internal static FSharpList<WriteCommand> BuildWriteCommands (FSharpList<Tuple<object, object>> ol)
        {
            // Choose drops the None results, so a pair whose old and new object give no update
            // command adds nothing to the list.
            return
                ListModule.Choose (FuncConvert.ToFSharpFunc<FSharpOption<WriteCommand>, FSharpOption<WriteCommand>> (x => x),
                                   ListModule.Map (FuncConvert.ToFSharpFunc<Tuple<object, object>, FSharpOption<WriteCommand>> (tupledArg => Storage.GetUpdateCmd ("V1", tupledArg.Item1, tupledArg.Item2)), 
                                                   ol));
        }

        // base methods which take functions which then get called 

        internal static Result<Unit> OpenModel (FSharpFunc<Model, Result<Unit>> openModel,
                                                 FSharpFunc<Model, Result<Unit>> createModel, Model m)
        {
            Result<Unit> ret;

			try
			{
              // The storage path decides whether to open or create; any exception from either
              // callback turns into a failed result with its message.
              if (File.Exists (m.modelStorage)){
                	ret = openModel.Invoke (m);
              } else {
                	ret = createModel.Invoke (m);
              }
			}
			catch (Exception e)
			{
				ret = Result<Unit>.NewFailed (e.Message);
			}

            return ret;
        }

        // transfer database read data to live model
        internal static Model WithListItems (Model m, Type t, FSharpList<object> ol, Unit unitVar)
        {
            if( t == typeof(Sprint)){
				return new Model (m.modelTasks, m.modelStories, m.modelEpics, m.modelThemes, List.cast <Sprint>(ol), m.modelProjects, m.modelToken, m.modelStorage, m.modelName);
			} else if (t == typeof(Project)) {
				return new Model (m.modelTasks, m.modelStories, m.modelEpics, m.modelThemes, m.modelSprints, List.cast <Project>(ol), m.modelToken, m.modelStorage, m.modelName);
			} else if (t == typeof(Token)) {
				// Only the first token in the list is kept; an empty list makes Head throw, which
				// LoadModel reports as a failure.
				return new Model (m.modelTasks, m.modelStories, m.modelEpics, m.modelThemes, m.modelSprints, m.modelProjects, ((Token)ListModule.Head(ol)), m.modelStorage, m.modelName);
			} else {
				// An unknown type throws here, and LoadModel reports it as a failed build.
				throw new Exception ("psg: unsupported record type");
			}
        }

        // apply one database read result to the model
        internal static Model UpdateModelRecords (Model m, Type t, FSharpList<object> ol)
        {
            if( t == typeof(Task)){
				return new Model (List.cast <Task>(ol), m.modelStories, m.modelEpics, m.modelThemes, m.modelSprints, m.modelProjects, m.modelToken, m.modelStorage, m.modelName);
			} else if (t == typeof(Story)) {
				return new Model (m.modelTasks, List.cast <Story>(ol), m.modelEpics, m.modelThemes, m.modelSprints, m.modelProjects, m.modelToken, m.modelStorage, m.modelName);
			} else if (t == typeof(Epic)) {
				return new Model (m.modelTasks, m.modelStories, List.cast <Epic>(ol), m.modelThemes, m.modelSprints, m.modelProjects, m.modelToken, m.modelStorage, m.modelName);
			} else if (t == typeof(Theme)) {
				return new Model (m.modelTasks, m.modelStories, m.modelEpics, List.cast <Theme>(ol), m.modelSprints, m.modelProjects, m.modelToken, m.modelStorage, m.modelName);
			} else {
				// Types past the first four are handled by WithListItems.
				return WithListItems (m, t, ol, null);
			}
        }

        internal static Result<Model> LoadModel (FSharpFunc<Model, Result<FSharpList<Tuple<Type, FSharpList<object>>>>> readPersistentModel, Model m)
        {
            // Curried folder: each database result replaces one collection, so the model is
            // rebuilt one type at a time, starting from m.
            FSharpFunc<Model, FSharpFunc<Tuple<Type, FSharpList<object>>, Model>> fn	= FuncConvert.ToFSharpFunc<Model, FSharpFunc<Tuple<Type, FSharpList<object>>, Model>> (
                mdl => FuncConvert.ToFSharpFunc<Tuple<Type, FSharpList<object>>, Model> (tupledArg => UpdateModelRecords (mdl, tupledArg.Item1, tupledArg.Item2)));
            Result<FSharpList<Tuple<Type, FSharpList<object>>>> rs = readPersistentModel.Invoke (m);

            if (rs is Result<FSharpList <Tuple <Type, FSharpList <object>>>>.Succeeded) {
                var s = (Result<FSharpList <Tuple <Type, FSharpList <object>>>>.Succeeded)rs;
                var ol = s.Item;

                try {
                    // A cast or type mismatch during the fold comes back as a failed result
                    // instead of an exception.
                    return Result<Model>.NewSucceeded (
                            ListModule.Fold (fn, m, ol));
                } catch (Exception) {
                    return Result<Model>.NewFailed ("can't build model from database result");
                }
            } else {
                var f = (Result <FSharpList <Tuple <Type, FSharpList <object>>>>.Failed)rs;
                return Result<Model>.NewFailed (f.Item);
            }
        }

        // transform full element trees into element ids (names / tokens) and their downstream relatives
        internal static FSharpList<Tuple<string, FSharpList<string>, object>> CollectDependantsToFixedPoint (
            FSharpList<Tuple<string, FSharpList<string>, object>> el, FSharpList<Tuple<string, FSharpList<string>, object>> ml
        ) {

            while (true)
            {
                FSharpList<string> keys = ListModule.Map (FuncConvert.ToFSharpFunc<Tuple<string, FSharpList<string>, object>, string> (tupledArg => tupledArg.Item1), el);
                FSharpList<Tuple<string, FSharpList<string>, object>> ol = ListModule.Filter (FuncConvert.ToFSharpFunc<Tuple<string, FSharpList<string>, object>, bool> (tupledArg => List.containsAny (keys, tupledArg.Item2)), ml);
                FSharpList<Tuple<string, FSharpList<string>, object>> nel = List.appendNew (FuncConvert.ToFSharpFunc<Tuple<string, FSharpList<string>, object>, string> (tupledArg => tupledArg.Item1), el, ol);

                // Stops once a pass adds no new element, so every transitive dependant of the
                // starting elements is collected; relies on appendNew leaving the list equal when
                // nothing new is found.
                if (!nel.Equals (el)) {
                    el = nel;
                } else {
                    return nel;
                }
            }
        }

        internal static FSharpFunc<Story, bool> CreateStoryToChangePredicate (FSharpList<string> toDelete)
        {
            return FuncConvert.ToFSharpFunc<Story, bool> (s =>
            {
                var op = s.sprint;
                if (op != null)
                {
                    var v = op.Value;
                    // A story is changed only when its sprint is being deleted and the story itself
                    // is not; a story being deleted already gets a delete command.
                    return List.contains (v, toDelete) && !List.contains (s.id, toDelete);
                }
                else
                {
                    // A null option means the story has no sprint, so it never needs an update.
                    return false; // many stories are in no sprint
                }
            });
        }

        // map full element trees into ids only
        // check the story's sprint id against the id list
        // exclude the story if its token id is also there 
        internal static FSharpList<Story> GetStoriesToChange (
            FSharpList<Tuple<string, FSharpList<string>, object>> elemsToDelete, Model m
        ) {
            FSharpList<string> keys = ListModule.Map (FuncConvert.ToFSharpFunc<Tuple<string, FSharpList<string>, object>, string> (tupledArg => tupledArg.Item1), elemsToDelete);
            var sl = m.modelStories;

            return ListModule.Filter (CreateStoryToChangePredicate(keys), sl);
        }

        // element tree: the object and everything below it, each as (id, parent ids, object)
        internal static FSharpList<Tuple<string, FSharpList<string>, object>> GetElementTree (object bo, Model m)
        {
            // Only the parent link counts, so a story's sprint does not make it part of the sprint's tree.
            FSharpFunc<object, Tuple<string, FSharpList<string>, object>> elem = FuncConvert.ToFSharpFunc<object, Tuple<string, FSharpList<string>, object>> (x => Tuple.Create (ModelHelper.GetId (x), OptionModule.ToList (ModelHelper.GetParent (x)), x));

            return CollectDependantsToFixedPoint (FSharpList<Tuple<string, FSharpList<string>, object>>.Cons (elem.Invoke (bo), FSharpList<Tuple<string, FSharpList<string>, object>>.Empty), ListModule.Map (elem, ModelHelper.GetBos (m)));
        }

        internal static Result<bool> Delete (
            FSharpFunc<Model, FSharpFunc<string, FSharpFunc<FSharpList<WriteCommand>, Result<bool>>>> writePersistentModel, 
            object bo, Model m, string newTokenId
        ) {
            // The tree includes the deleted object and, via the fixed-point collection, its
            // dependants; every element in it gets a delete command.
            var elemsToDelete = GetElementTree (bo, m);

            FSharpList<WriteCommand> elemDestroyCmds = ListModule.Map (
                FuncConvert.ToFSharpFunc<Tuple<string, FSharpList<string>, object>, WriteCommand> (tupledArg => Storage.GetDeleteCmd ("V1", tupledArg.Item3)), 		// get db commands
                elemsToDelete
            );

            // work out required commands for changes in positions
            FSharpList<WriteCommand> positionCmds = BuildWriteCommands(AdjustPositions(ModelHelper.GetPeers(m, bo)));
			// work out required commands for data changes (story -> sprint)
            FSharpList<Story> storiesToChange = GetStoriesToChange(elemsToDelete, m);

            // The replacement story copies every field except the last, which is set to null, so
            // the only difference from the original is the removed sprint link.
            FSharpList<Tuple<Story, Story>> comparisonKeys = ListModule.Map (FuncConvert.ToFSharpFunc<Story, Tuple<Story, Story>> (sbo => Tuple.Create(sbo, new Story(sbo.id, sbo.name, sbo.description, sbo.position, sbo.points, sbo.priority, sbo.epic, null))), storiesToChange);
            FSharpList<WriteCommand> storyCmds = ListModule.Choose (FuncConvert.ToFSharpFunc<FSharpOption<WriteCommand>, FSharpOption<WriteCommand>> (x => x), ListModule.Map (FuncConvert.ToFSharpFunc<Tuple<Story, Story>, FSharpOption<WriteCommand>> (cmp => Storage.GetUpdateCmd ("V1", cmp.Item1, cmp.Item2)), comparisonKeys));

            // create our final flat list of writecommand
            var ops = ListModule.Collect (FuncConvert.ToFSharpFunc<FSharpList<WriteCommand>, FSharpList<WriteCommand>> (x => x),
                FSharpList<FSharpList<WriteCommand>>.Cons (elemDestroyCmds,
				FSharpList<FSharpList<WriteCommand>>.Cons (positionCmds,
                FSharpList<FSharpList<WriteCommand>>.Cons (storyCmds,
                FSharpList<FSharpList<WriteCommand>>.Empty
			)))
			);

	        // The write callback is curried: model, then new token id, then the command list.
	        return (writePersistentModel.Invoke (m)).Invoke (newTokenId).Invoke (ops);
        }

        internal static Result<bool> Add (
            FSharpFunc<Model, FSharpFunc<string, FSharpFunc<FSharpList<WriteCommand>, Result<bool>>>> writePersistentModel,
            string id, object bo, Model m, string newTokenId
        ) {
            // the new item is inserted at its place among its peers, which are renumbered around it
            var ops = FSharpList<WriteCommand>.Cons (Storage.GetInsertCmd ("V1", GetAdjustedBo (m, bo)), GetChangePositionCmds (m, bo));

            return (writePersistentModel.Invoke (m)).Invoke (newTokenId).Invoke (ops);
        }

        internal static Result<bool> Update (
            FSharpFunc<Model, FSharpFunc<string, FSharpFunc<FSharpList<WriteCommand>, Result<bool>>>> writePersistentModel,
            string id, object bo, Model m, string newTokenId
        ) {
            // the stored version of the item decides which columns changed
            FSharpOption<object> old = ModelHelper.GetBo (m, id);
            if (old == null) {
                return Result<bool>.NewFailed ("psg: element not found");
            }

            var ops = ListModule.Append (OptionModule.ToList (Storage.GetUpdateCmd ("V1", old.Value, GetAdjustedBo (m, bo))), GetChangePositionCmds (m, bo));

            return (writePersistentModel.Invoke (m)).Invoke (newTokenId).Invoke (ops);
        }

        internal static FSharpList<WriteCommand> GetChangePositionCmds (Model m, object bo)
        {
            // The moved item is put at the head before sorting; if its position ties with a peer,
            // the outcome rests on SortBy keeping the original order for equal keys.
            FSharpList<Tuple<object,object>> newPositions = AdjustPositions(ListModule.Append (FSharpList<object>.Cons (bo, FSharpList<object>.Empty), ModelHelper.GetPeers(m, bo)));

            // The moved item is filtered out, so only its peers get position updates here.
            return BuildWriteCommands
                 (ListModule.Filter (FuncConvert.ToFSharpFunc<Tuple<object, object>, bool> (tupledArg => !Equals (tupledArg.Item1, bo)), newPositions));
        }

        internal static object GetAdjustedBo (Model m, object bo)        {
            FSharpList<Tuple<object, object>> ol = AdjustPositions(ListModule.Append (FSharpList<object>.Cons (bo, FSharpList<object>.Empty), ModelHelper.GetPeers(m, bo)));

            // Pick throws if no pair matches, but bo was added to the list just above, so one
            // always does.
            return ListModule.Pick<Tuple<object, object>, object> (FuncConvert.ToFSharpFunc<Tuple<object, object>, FSharpOption<object>> (tupledArg => Equals (tupledArg.Item1, bo) ? FSharpOption<object>.Some (tupledArg.Item2) : null), ol);
        }
    }
}
