/*
 * Gives uniform access to the model's six kinds of business object (tasks, stories, epics, themes,
 * sprints and projects), which are handled here as boxed Object values. GetId, GetParent,
 * GetPosition and SetPosition each switch on the runtime type and throw for anything else, the
 * token included. GetBos flattens the six collections in that fixed order, GetModelElements pairs
 * each object with its id, and GetBo and GetPeers search those lists. Parents are held as ids: a
 * task points to a story, a story to an epic, an epic to a theme, and a theme or sprint to a
 * project.
 */
using System;
using Microsoft.FSharp.Core;

namespace MellaRa.RallaLix.Engine
{
    internal static partial class ModelHelper
    {
        /// <summary>
        /// Unlike GetBos, this list includes the token type.
        /// </summary>
        internal static Microsoft.FSharp.Collections.FSharpList<Type> Types
        {
            get
            {
                return Comparers.KnownTypes.Types;
            }
        }

        /// <summary>
        /// Every business object of the model, boxed; the token is not one of them.
        /// </summary>
        internal static Microsoft.FSharp.Collections.FSharpList<Object> GetBos(Model m)
        {
            // A new list is built on each call by concatenating the six collections in order, so a
            // model with 3 tasks, 2 stories and nothing else yields the 3 tasks followed by the 2
            // stories.
            return Microsoft.FSharp.Collections.ListModule.OfSeq(Microsoft.FSharp.Collections.SeqModule.Concat<System.Collections.Generic.IEnumerable<Object>, Object>(
                new System.Collections.Generic.IEnumerable<Object>[] { m.modelTasks, m.modelStories, m.modelEpics, m.modelThemes, m.modelSprints, m.modelProjects }));
        }

        internal static Microsoft.FSharp.Collections.FSharpList<Tuple<String, Object>> GetModelElements(Model m)
        {
            // Ids are read through GetId, so themes, sprints and projects contribute their
            // prefixed id fields, and the pairs keep GetBos order.
            return Microsoft.FSharp.Collections.ListModule.Map(FSharpFunc<Object, Tuple<String, Object>>.FromConverter((Object x) => Tuple.Create(GetId(x), x)), GetBos(m));
        }

        internal static FSharpOption<Object> GetBo(Model m, String id)
        {
            // String.Equals here is ordinal and case-sensitive, and every element of the model is
            // checked, so each lookup is linear in the model size.
            var pairs = Microsoft.FSharp.Collections.ListModule.Filter(FSharpFunc<Tuple<String, Object>, bool>.FromConverter((Tuple<String, Object> tupledArg) =>
            {
                return System.String.Equals(tupledArg.Item1, id);
            }), GetModelElements(m));

            // A non-null tail means the list is non-empty, and a null tail of that tail means it
            // holds exactly one match. With no match, or with two objects sharing id "A", the
            // lookup gives None rather than picking one of them.
            if (pairs.TailOrNull != null
                && pairs.TailOrNull.TailOrNull == null)
            {
                return FSharpOption<Object>.Some(pairs.HeadOrDefault.Item2);

            }

            // Null is the runtime form of F# None, so callers see None here.
            return null;
        }

        /// <summary>
        /// Returns the parent's id, not the parent object; GetBo can resolve it. A project has no
        /// parent and gives None, and a type outside the six throws.
        /// </summary>
        internal static FSharpOption<String> GetParent(Object bo)
        {
            if (bo is Task)
            {
                Task task = (Task)bo;

                return FSharpOption<String>.Some(task.Story);
            }
            else if (bo is Story)
            {
                Story story = (Story)bo;

                return FSharpOption<String>.Some(story.Epic);
            }
            else if (bo is Epic)
            {
                Epic epic = (Epic)bo;

                return FSharpOption<String>.Some(epic.Theme);
            }
            else if (bo is Theme)
            {
                Theme theme = (Theme)bo;

                return FSharpOption<String >.Some(theme.themeProject);
            }
            else if (bo is Sprint)
            {
                Sprint sprint = (Sprint)bo;

                return FSharpOption<String>.Some(sprint.sprintProject);
            }
            else if (bo is Project)
            {
                return null;
            }
            else
            {
                throw new Exception("psg: not supported type");
            }
        }

        internal static String GetId(Object bo)
        {
            if (bo is Task)
            {
                Task task = (Task)bo;

                return task.Id;
            }
            else if (bo is Story)
            {
                Story story = (Story)bo;

                return story.Id;
            }
            else if (bo is Epic)
            {
                Epic epic = (Epic)bo;

                return epic.Id;
            }
            else if (bo is Theme)
            {
                Theme theme = (Theme)bo;

                return theme.themeId;
            }
            else if (bo is Sprint)
            {
                Sprint sprint = (Sprint)bo;

                return sprint.sprintId;
            }
            else if (bo is Project)
            {
                Project project = (Project)bo;

                return project.projectId;
            }
            else
            {
                throw new Exception("psg: not supported type");
            }
        }

        /// <summary>
        /// Themes, sprints and projects keep their position in prefixed fields; tasks, stories and
        /// epics use Position.
        /// </summary>
        internal static int GetPosition(Object bo)
        {
            if (bo is Task)
            {
                Task task = (Task)bo;

                return task.Position;
            }
            else if (bo is Story)
            {
                Story story = (Story)bo;

                return story.Position;
            }
            else if (bo is Epic)
            {
                Epic epic = (Epic)bo;

                return epic.Position;
            }
            else if (bo is Theme)
            {
                Theme theme = (Theme)bo;

                return theme.themePosition;
            }
            else if (bo is Sprint)
            {
                Sprint sprint = (Sprint)bo;

                return sprint.sprintPosition;
            }
            else if (bo is Project)
            {
                Project project = (Project)bo;

                return project.projectPosition;
            }
            else
            {
                throw new Exception("psg: not supported type");
            }
        }

        /// <summary>
        /// bo itself is never changed: a new object of the same kind is built from the same field
        /// values with only the position replaced, so the caller has to put the result back into
        /// the model. For example, a story at position 2 given pos 5 comes back as a second story
        /// that has position 5 and the same other values.
        /// </summary>
        internal static Object SetPosition(Object bo, int pos)
        {
            if (bo is Task)
            {
                Task task = (Task)bo;

                return new Task(task.Id, task.Name, task.Description, pos, task.Owner, task.State, task.Hours, task.Completed, task.Story);
            }
            else if (bo is Story)
            {
                Story story = (Story)bo;

                return new Story(story.Id, story.Name, story.Description, pos, story.Points, story.Priority, story.Epic, story.Sprint);
            }
            else if (bo is Epic)
            {
                Epic epic = (Epic)bo;

                return new Epic(epic.Id, epic.Name, epic.Description, pos, epic.Theme);
            }
            else if (bo is Theme)
            {
                Theme theme = (Theme)bo;

                return new Theme(theme.themeId, theme.themeName, theme.themeDescription, pos, theme.themeProject);
            }
            else if (bo is Sprint)
            {
                Sprint sprint = (Sprint)bo;

                return new Sprint(sprint.sprintId, sprint.sprintName, sprint.sprintDescription, pos, sprint.sprintAvailableHours, sprint.sprintWorkingDays, sprint.sprintProject);
            }
            else if (bo is Project)
            {
                Project project = (Project)bo;

                return new Project(project.projectId, project.projectName, project.projectDescription, pos, project.projectStart, project.projectEnd);
            }
            else
            {
                throw new Exception("psg: not supported type");
            }
        }

        /// <summary>
        /// Peers are objects of exactly bo's runtime type with an equal parent id. Any object whose
        /// id equals bo's is left out, so bo itself is excluded, and so is any duplicate of its id.
        /// </summary>
        internal static Microsoft.FSharp.Collections.FSharpList<Object> GetPeers(Model m, Object bo)
        {
            return Microsoft.FSharp.Collections.ListModule.Filter(FSharpFunc<Object, bool>.FromConverter((Object x) =>
            {
                // The type test short-circuits, so GetParent and GetId run only on objects of bo's
                // type. Option comparison is by value, and Object.Equals(null, null) is true, so
                // for a project every other project counts as a peer.
                return x.GetType() == bo.GetType() && Object.Equals(GetParent(x), GetParent(bo)) && !String.Equals(GetId(x), GetId(bo));
            }), GetBos(m));
        }
    }
}
