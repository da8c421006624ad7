using System;
using Microsoft.FSharp.Core;

namespace MellaRa.RallaLix.Engine
{
    internal static partial class ModelHelper
    {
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
            return Microsoft.FSharp.Collections.ListModule.OfSeq(Microsoft.FSharp.Collections.SeqModule.Concat<System.Collections.Generic.IEnumerable<Object>, Object>(
                new System.Collections.Generic.IEnumerable<Object>[] { m.modelTasks, m.modelStories, m.modelEpics, m.modelThemes, m.modelSprints, m.modelProjects }));
        }

        internal static Microsoft.FSharp.Collections.FSharpList<Tuple<String, Object>> GetModelElements(Model m)
        {
            return Microsoft.FSharp.Collections.ListModule.Map(FSharpFunc<Object, Tuple<String, Object>>.FromConverter((Object x) => Tuple.Create(GetId(x), x)), GetBos(m));
        }

        /// <summary>
        /// Returns the element whose id equals the given id, as Some, only when exactly one element
        /// matches. No match or more than one match gives null, which is None for an F# option.
        /// </summary>
        internal static FSharpOption<Object> GetBo(Model m, String id)
        {
            // The comparison is ordinal and case-sensitive, so ids differing only in case do not
            // match.
            var pairs = Microsoft.FSharp.Collections.ListModule.Filter(FSharpFunc<Tuple<String, Object>, bool>.FromConverter((Tuple<String, Object> tupledArg) =>
            {
                String item = tupledArg.Item1;

                return System.String.Equals(item, id);
            }), GetModelElements(m));

            // A non-null tail means the list has at least one element, and a null tail of that
            // tail means it has no second one.
            if (pairs.TailOrNull != null
                && pairs.TailOrNull.TailOrNull == null)
            {
                Object bo = pairs.HeadOrDefault.Item2;

                return FSharpOption<Object>.Some(bo);

            }

            return null;
        }

        /// <summary>
        /// Returns the parent id for each supported item type. Themes and sprints report their
        /// project, and a project has no parent.
        /// </summary>
        internal static FSharpOption<String> GetParent(Object bo)
        {
            if (bo is Task)
            {
                Task tkVar = (Task)bo;

                return FSharpOption<String>.Some(tkVar.Story);
            }
            else if (bo is Story)
            {
                Story sVar = (Story)bo;

                return FSharpOption<String>.Some(sVar.Epic);
            }
            else if (bo is Epic)
            {
                Epic eVar = (Epic)bo;

                return FSharpOption<String>.Some(eVar.Theme);
            }
            else if (bo is Theme)
            {
                Theme tVar = (Theme)bo;

                return FSharpOption<String >.Some(tVar.themeProject);
            }
            else if (bo is Sprint)
            {
                Sprint spVar = (Sprint)bo;

                return FSharpOption<String>.Some(spVar.sprintProject);
            }
            else if (bo is Project)
            {
                // A null option is None, so every project compares equal to every other project as
                // a parent in GetPeers.
                return (FSharpOption<String>)null;
            }
            else
            {
                // Any type outside the six handled here throws, and the same holds for GetId,
                // GetPosition and SetPosition.
                throw new Exception("psg: not supported type");
            }
        }

        /// <summary>
        /// Themes, sprints and projects keep their id in prefixed fields, while tasks, stories and
        /// epics use Id.
        /// </summary>
        internal static String GetId(Object bo)
        {
            if (bo is Task)
            {
                Task tkVar = (Task)bo;

                return tkVar.Id;
            }
            else if (bo is Story)
            {
                Story sVar = (Story)bo;

                return sVar.Id;
            }
            else if (bo is Epic)
            {
                Epic eVar = (Epic)bo;

                return eVar.Id;
            }
            else if (bo is Theme)
            {
                Theme tVar = (Theme)bo;

                return tVar.themeId;
            }
            else if (bo is Sprint)
            {
                Sprint spVar = (Sprint)bo;

                return spVar.sprintId;
            }
            else if (bo is Project)
            {
                Project pVar = (Project)bo;

                return pVar.projectId;
            }
            else
            {
                throw new Exception("psg: not supported type");
            }
        }

        /// <summary>
        /// Returns the stored position without range checks, so any int value the item holds comes
        /// back unchanged.
        /// </summary>
        internal static int GetPosition(Object bo)
        {
            if (bo is Task)
            {
                Task tkVar = (Task)bo;

                return tkVar.Position;
            }
            else if (bo is Story)
            {
                Story sVar = (Story)bo;

                return sVar.Position;
            }
            else if (bo is Epic)
            {
                Epic eVar = (Epic)bo;

                return eVar.Position;
            }
            else if (bo is Theme)
            {
                Theme tVar = (Theme)bo;

                return tVar.themePosition;
            }
            else if (bo is Sprint)
            {
                Sprint spVar = (Sprint)bo;

                return spVar.sprintPosition;
            }
            else if (bo is Project)
            {
                Project pVar = (Project)bo;

                return pVar.projectPosition;
            }
            else
            {
                throw new Exception("psg: not supported type");
            }
        }

        /// <summary>
        /// Builds a new item that copies every field except the position, and leaves the given item
        /// unchanged. A caller has to use the returned object.
        /// </summary>
        internal static Object SetPosition(Object bo, int pos)
        {
            if (bo is Task)
            {
                Task tkVar = (Task)bo;

                // Arguments are passed in constructor order, so changing a record's fields means
                // updating this call as well.
                return new Task(tkVar.Id, tkVar.Name, tkVar.Description, pos, tkVar.Owner, tkVar.State, tkVar.Hours, tkVar.Completed, tkVar.Story);
            }
            else if (bo is Story)
            {
                Story stVar = (Story)bo;

                return new Story(stVar.Id, stVar.Name, stVar.Description, pos, stVar.Points, stVar.Priority, stVar.Epic, stVar.Sprint);
            }
            else if (bo is Epic)
            {
                Epic epVar = (Epic)bo;

                return new Epic(epVar.Id, epVar.Name, epVar.Description, pos, epVar.Theme);
            }
            else if (bo is Theme)
            {
                Theme tVar = (Theme)bo;

                return new Theme(tVar.themeId, tVar.themeName, tVar.themeDescription, pos, tVar.themeProject);
            }
            else if (bo is Sprint)
            {
                Sprint spVar = (Sprint)bo;

                return new Sprint(spVar.sprintId, spVar.sprintName, spVar.sprintDescription, pos, spVar.sprintAvailableHours, spVar.sprintWorkingDays, spVar.sprintProject);
            }
            else if (bo is Project)
            {
                Project pVar = (Project)bo;

                return new Project(pVar.projectId, pVar.projectName, pVar.projectDescription, pos, pVar.projectStart, pVar.projectEnd);
            }
            else
            {
                throw new Exception("psg: not supported type");
            }
        }

        /// <summary>
        /// Peers have the same runtime type and the same parent and a different id. An item is
        /// therefore never its own peer, and two items sharing an id are never peers of each other.
        /// </summary>
        internal static Microsoft.FSharp.Collections.FSharpList<Object> GetPeers(Model m, Object bo)
        {
            return Microsoft.FSharp.Collections.ListModule.Filter(FSharpFunc<Object, bool>.FromConverter((Object x) =>
            {
                // The parents are compared as options with Object.Equals, so two None parents are
                // equal, which makes all projects peers of one another.
                return x.GetType() == bo.GetType() && Object.Equals(GetParent(x), GetParent(bo)) && !String.Equals(GetId(x), GetId(bo));
            }), GetBos(m));
        }
    }
}
