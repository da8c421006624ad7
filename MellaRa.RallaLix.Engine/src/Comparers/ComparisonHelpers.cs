/*
 * Provides structural ordering, equality and hashing for the Task, Story, Epic, Theme, Sprint,
 * Project and Model records as static methods that read record fields directly. Each ordering is a
 * lexicographic chain: one field is compared at a time and the first non-zero result is returned.
 * Hashes fold a record's fields from last to first through a shift-and-add mix seeded at 0. Most
 * orderings have a plain form using the F# GenericComparer and a With form that passes the
 * caller's comparer into option, list and nested fields, while strings are handled ordinally with
 * no comparer. Task and Model chains are split into a leading method and a tail helper that runs
 * only when the leading fields tie, and the trailing Unit parameter is never read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using MellaRa.RallaLix.Engine;

namespace Comparers
{
    /// <summary>
    /// Structural comparison, equality and hashing helpers for the agile data model records.
    /// </summary>
    internal static class ComparisonHelpers
    {
        /// <summary>
        /// The nested Cons calls build the list head first, so it holds seven entries in the order
        /// Token, Task, Story, Epic, Theme, Sprint, Project. readonly stops the field from being
        /// reassigned, and an F# list cannot be changed in place, so the contents stay fixed for
        /// the life of the process.
        /// </summary>
        readonly internal static FSharpList<Type> EntityTypes = FSharpList<Type>.Cons(typeof(MellaRa.RallaLix.Engine.Token), FSharpList<Type>.Cons(typeof(MellaRa.RallaLix.Engine.Task), FSharpList<Type>.Cons(typeof(MellaRa.RallaLix.Engine.Story), FSharpList<Type>.Cons(typeof(MellaRa.RallaLix.Engine.Epic), FSharpList<Type>.Cons(typeof(MellaRa.RallaLix.Engine.Theme), FSharpList<Type>.Cons(typeof(MellaRa.RallaLix.Engine.Sprint), FSharpList<Type>.Cons(typeof(MellaRa.RallaLix.Engine.Project), FSharpList<Type>.Empty)))))));

        internal static int Counter;

        /// <summary>
        /// Second half of the Task ordering, used once the four leading fields tie. It goes through
        /// owner, state, hours, completed, then story, and the first non-zero result decides. The Unit argument is
        /// never read, and callers here pass null.
        /// </summary>
        static internal int CompareTaskFields(Task _this, Task obj, Unit unitVar)
        {
            // owner is an F# option. None sorts before any Some, and two Some values are ordered by
            // their strings.
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, _this.owner, obj.owner);
            // A non-zero result is passed back unchanged rather than clamped to -1 or 1, so
            // callers of this chain must test only the sign and never compare the result with a
            // fixed value.
            if (num < 0)
            {
                return num;
            }
            else
            {
                if (num > 0) { return num; } else
                {
                    int num2;
                    {
                        // The shared F# generic comparer is handed to State's own CompareTo, so
                        // any nested values inside State are ordered by F# structural rules. The
                        // With variant passes the caller's comparer here instead.
                        IComparer comparer = LanguagePrimitives.GenericComparer;
                        State instance = _this.state;
                        State instance2 = obj.state;
                        num2 = instance.CompareTo(instance2, comparer);
                        if (num2 < 0) { return num2; } else
                        {
                            if (num2 > 0) { return num2; } else
                            {
                                // hours is an int option. None sorts before any Some, and two Some
                                // values are ordered numerically, so a task with hours Some 2
                                // sorts before one with Some 5.
                                int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, _this.hours, obj.hours);
                                if (num3 < 0)
                                {
                                    return num3;
                                }
                                else
                                {
                                    if (num3 > 0) { return num3; } else
                                    {
                                        // completed is a DateTime option, reached only when owner,
                                        // state and hours all tie. None sorts before Some, and two
                                        // Some values follow DateTime ordering, so an earlier
                                        // completion sorts first.
                                        int num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(LanguagePrimitives.GenericComparer, _this.completed, obj.completed);
                                        if (num4 < 0)
                                        {
                                            return num4;
                                        }
                                        else
                                        {
                                            // story is the last key and is compared ordinally, so
                                            // a null story sorts before any non-null one and two
                                            // nulls tie. CompareOrdinal can return any negative or
                                            // positive int, not only -1 or 1.
                                            return num4 > 0 ? num4 : string.CompareOrdinal(_this.story, obj.story);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ordering of two tasks field by field: id, name, description, position, then the rest in
        /// CompareTaskFields. The first field that differs decides the sign, so reordering these
        /// steps changes how task lists sort.
        /// </summary>
        static internal int CompareTasks(Task _this, Task obj, Unit unitVar)
        {
            int num;
            IComparer comparer = LanguagePrimitives.GenericComparer;
            {
                // id is the first key. Ordinal comparison works character by character, so "T10"
                // sorts before "T9" because '1' is below '9'. Ids are not ordered numerically.
                num = string.CompareOrdinal(_this.id, obj.id);
                if (num < 0) { return num; } else
                {
                    if (num > 0) { return num; } else
                    {
                        int num2;
                        {
                            comparer = LanguagePrimitives.GenericComparer;
                            // name is only reached when the ids are ordinally equal, which
                            // includes the case where both ids are null.
                            num2 = string.CompareOrdinal(_this.name, obj.name);
                            if (num2 < 0) { return num2; } else
                            {
                                if (num2 > 0) { return num2; } else
                                {
                                    int num3;
                                    {
                                        comparer = LanguagePrimitives.GenericComparer;
                                        // description is compared ordinally as well, and like the
                                        // fields before it a null value sorts ahead of any
                                        // non-null string.
                                        num3 = string.CompareOrdinal(_this.description, obj.description);
                                        if (num3 < 0) { return num3; } else
                                        {
                                            // position is widened to long and compared with < and >,
                                            // never subtracted, so values at the ends of the int
                                            // range still give -1, 0 or 1 and cannot overflow.
                                            // Only a full tie on all four leading fields reaches
                                            // CompareTaskFields.
                                            if (num3 > 0) { return num3; } else { comparer = LanguagePrimitives.GenericComparer; long num4 = (long)_this.position; long num5 = (long)obj.position; return (num4 < num5) ? -1 : ((num4 > num5) ? 1 : (CompareTaskFields(_this, obj, null))); }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same tail chain as CompareTaskFields, owner, state, hours, completed and then story,
        /// except that the caller's comparer orders the option values and is handed to State's
        /// CompareTo. Only CompareTasksWith calls it, and only when id, name, description and
        /// position all tie.
        /// </summary>
        static internal int CompareTaskFieldsWith(IComparer comp, Task _this, Task objTemp, Unit unitVar)
        {
            // comp orders the two Some values of owner, while None still sorts before Some
            // whatever comp does.
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, _this.owner, objTemp.owner);
            if (num < 0)
            {
                return num;
            }
            else
            {
                if (num > 0) { return num; } else
                {
                    int num2;
                    {
                        State instance = _this.state;
                        State instance2 = objTemp.state;
                        // The caller's comparer, not the generic one, reaches State here. So a
                        // custom comparer changes how two tasks with equal owners are ordered.
                        num2 = instance.CompareTo(instance2, comp);
                        if (num2 < 0) { return num2; } else
                        {
                            if (num2 > 0) { return num2; } else
                            {
                                int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, _this.hours, objTemp.hours);
                                if (num3 < 0)
                                {
                                    return num3;
                                }
                                else
                                {
                                    if (num3 > 0) { return num3; } else
                                    {
                                        int num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, _this.completed, objTemp.completed);
                                        if (num4 < 0)
                                        {
                                            return num4;
                                        }
                                        else
                                        {
                                            // story ignores comp and is always compared ordinally,
                                            // so the result for two tasks that differ only in
                                            // story is the same under any comparer.
                                            return num4 > 0 ? num4 : string.CompareOrdinal(_this.story, objTemp.story);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Task ordering that takes the caller's comparer. id, name and description are still
        /// compared ordinally without comp, and position is widened to long. comp only reaches the
        /// trailing fields through CompareTaskFieldsWith, so two comparers can give different
        /// orders only for tasks that tie on those four leading keys.
        /// </summary>
        static internal int CompareTasksWith(IComparer comp, Task _this, Task objTemp, Unit unitVar)
        {
            int num;
            IComparer comparer;
            {
                // id is compared ordinally first, exactly as in CompareTasks, so both forms agree
                // on every pair of tasks whose ids differ.
                num = string.CompareOrdinal(_this.id, objTemp.id);
                if (num < 0) { return num; } else
                {
                    if (num > 0) { return num; } else
                    {
                        int num2;
                        {
                            num2 = string.CompareOrdinal(_this.name, objTemp.name);
                            if (num2 < 0) { return num2; } else
                            {
                                if (num2 > 0) { return num2; } else
                                {
                                    int num3;
                                    {
                                        comparer = LanguagePrimitives.GenericComparer;
                                        num3 = string.CompareOrdinal(_this.description, objTemp.description);
                                        if (num3 < 0) { return num3; } else
                                        {
                                            // Widening position to long and testing with < and >
                                            // keeps the result at -1, 0 or 1. A full tie passes
                                            // the same comp into CompareTaskFieldsWith.
                                            if (num3 > 0) { return num3; } else { comparer = LanguagePrimitives.GenericComparer; long num4 = (long)_this.position; long num5 = (long)objTemp.position; return (num4 < num5) ? -1 : ((num4 > num5) ? 1 : (CompareTaskFieldsWith(comp, _this, objTemp, null))); }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Structural hash of a task. Fields are folded from the last one, story, back to the first,
        /// id, so id is mixed in last. The same hash must come out for any two tasks the equality
        /// treats as equal.
        /// </summary>
        static internal int HashTask(IEqualityComparer comp, Task _this, Unit unitVar)
        {
            // The seed is 0. In the first step, with num = 0 and a null story, the result is
            // -1640531527 + (0 + (0 + 0)) = -1640531527.
            int num = 0;
            num = -1640531527 + (((_this.story != null) ? _this.story.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            // Each step shifts the running value left by 6 and right by 2 (an arithmetic shift, so
            // the sign bit is kept), adds the field hash and the constant. In C#'s default
            // unchecked context the additions wrap on overflow instead of throwing.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, _this.completed) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, _this.hours) + ((num << 6) + (num >> 2)));
            // State is hashed through comp, the same comparer TaskEqualsWith passes to State's
            // Equals, so state's contribution stays in step with that equality.
            num = -1640531527 + (_this.state.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            // owner is an option hashed through comp. It is folded after state, mirroring its
            // place before state in the comparison order.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, _this.owner) + ((num << 6) + (num >> 2)));
            // The int value of position is mixed in directly as its own hash.
            num = -1640531527 + (_this.position + ((num << 6) + (num >> 2)));
            // A null description adds 0 instead of throwing, so a task with a null description
            // still hashes.
            num = -1640531527 + (((_this.description != null) ? _this.description.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (((_this.name != null) ? _this.name.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            // id is mixed in last and is added only once, while the fields folded earlier have
            // been through more shift steps. The method reads no state beyond the task, so the
            // same task and comparer always give the same value within one process.
            // string.GetHashCode is not guaranteed stable across processes, so these hashes should
            // not be stored.
            num = -1640531527 + (((_this.id != null) ? _this.id.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Equality of two tasks using the caller's comparer for the option and State fields. It
        /// checks name, description, position, owner, state, hours, completed, then story, and stops at the first mismatch. Neither
        /// argument is null-checked here.
        /// </summary>
        static internal bool TaskEqualsWith(Task _this, Task that, IEqualityComparer comp, Unit unitVar)
        {
            // string.Equals is ordinal and null-aware here: two null names are equal, and a null
            // against a non-null name is not.
            if (string.Equals(_this.name, that.name))
            {
                if (string.Equals(_this.description, that.description))
                {
                    // position is a plain int test. No widening is needed because equality cannot
                    // overflow.
                    if (_this.position == that.position)
                    {
                        // owner is an F# option compared through comp, so None equals only None,
                        // and two Some values are equal when comp says so.
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, _this.owner, that.owner))
                        {
                            // State's Equals overload that takes a comparer is used, so the same
                            // comp reaches the fields inside State.
                            bool instance = _this.state.Equals(that.state, comp);
                            if (instance)
                            {
                                // hours and completed are only checked once the cheaper string,
                                // int and state tests have passed.
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, _this.hours, that.hours))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, _this.completed, that.completed))
                                    {
                                        // All other fields matched, so the result rests on story
                                        // alone.
                                        return string.Equals(_this.story, that.story);
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Equality without a caller comparer. A null obj gives false, but _this is not
        /// null-checked. The &amp;&amp; chain checks id, name, description, position, owner, state,
        /// hours, completed and then story, and it stops at the first mismatch. Option fields use
        /// the F# ER equality intrinsic, and state uses its plain Equals.
        /// </summary>
        static internal bool TaskEquals(Task _this, Task obj, Unit unitVar)
        {
            return (obj != null && (string.Equals(_this.id, obj.id))) && ((string.Equals(_this.name, obj.name))) && ((string.Equals(_this.description, obj.description))) && (_this.position == obj.position) && ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(_this.owner, obj.owner))) && (_this.state.Equals(obj.state)) && ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(_this.hours, obj.hours))) && ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(_this.completed, obj.completed))) && ((string.Equals(_this.story, obj.story)));
        }

        /// <summary>
        /// Ordering of two stories: position, points, priority, epic, then sprint. The first non-zero step decides.
        /// </summary>
        static internal int CompareStories(Story _this, Story obj, Unit unitVar)
        {
            int num;
            IComparer comparer = LanguagePrimitives.GenericComparer;
            {
                // position is compared with < and > directly, so this step yields exactly -1, 0 or
                // 1. For positions 3 and 7 it returns -1, and the story at 3 sorts first.
                num = (_this.position < obj.position) ? -1 : ((_this.position > obj.position) ? 1 : 0);
                if (num < 0) { return num; } else
                {
                    if (num > 0) { return num; } else
                    {
                        int num2;
                        {
                            // points is an int option. None sorts before Some, and Some values are
                            // ordered numerically.
                            num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, _this.points, obj.points);
                            if (num2 < 0) { return num2; } else
                            {
                                if (num2 > 0) { return num2; } else
                                {
                                    int num3;
                                    {
                                        comparer = LanguagePrimitives.GenericComparer;
                                        // priority follows the same < and > pattern, so for equal
                                        // positions and points a story with priority 1 sorts
                                        // before one with priority 2.
                                        num3 = (_this.priority < obj.priority) ? -1 : ((_this.priority > obj.priority) ? 1 : 0);
                                        if (num3 < 0) { return num3; } else
                                        {
                                            if (num3 > 0) { return num3; } else
                                            {
                                                comparer = LanguagePrimitives.GenericComparer;
                                                // epic is compared ordinally and is reached only
                                                // after position, points and priority all tie. A
                                                // null epic sorts before any non-null one.
                                                int num4 = string.CompareOrdinal(_this.epic, obj.epic);
                                                // sprint, a string option, is the final tie-break. None
                                                // sorts before Some.
                                                return (num4 < 0) ? num4 : ((num4 > 0) ? num4 : (LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, _this.sprint, obj.sprint)));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Story ordering with the caller's comparer. It uses the same key order as CompareStories:
        /// position, points, priority, epic, then sprint. comp is used only for the two option
        /// fields, points and sprint. position, priority and epic give the same result whatever
        /// comparer is passed.
        /// </summary>
        static internal int CompareStoriesWith(IComparer comp, Story _this, Story objTemp, Unit unitVar)
        {
            int num = (_this.position < objTemp.position) ? -1 : ((_this.position > objTemp.position) ? 1 : 0);
            if (num < 0)
            {
                return num;
            }
            else
            {
                if (num > 0) { return num; } else
                {
                    int num2;
                    {
                        // comp orders the Some values of points. None still sorts before Some.
                        num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, _this.points, objTemp.points);
                        if (num2 < 0) { return num2; } else
                        {
                            if (num2 > 0) { return num2; } else
                            {
                                // priority is compared with < and > on the plain values and does
                                // not go through comp.
                                int num3 = (_this.priority < objTemp.priority) ? -1 : ((_this.priority > objTemp.priority) ? 1 : 0);
                                if (num3 < 0)
                                {
                                    return num3;
                                }
                                else
                                {
                                    if (num3 > 0) { return num3; } else
                                    {
                                        // epic stays ordinal here too, so comp cannot change how
                                        // two stories with different epics are ordered.
                                        int num4 = string.CompareOrdinal(_this.epic, objTemp.epic);
                                        // sprint is the last key and is compared through comp.
                                        return (num4 < 0) ? num4 : ((num4 > 0) ? num4 : (LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, _this.sprint, objTemp.sprint)));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Structural story hash folded from sprint back to id, so id is mixed in last. It uses the
        /// same 0x9E3779B9-style combine as HashTask, with wrap-around arithmetic.
        /// </summary>
        static internal int HashStory(IEqualityComparer comp, Story _this, Unit unitVar)
        {
            int num = 0;
            // The first step starts from num = 0, so here the result is just the constant plus
            // sprint's hash.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, _this.sprint) + ((num << 6) + (num >> 2)));
            // A null epic adds 0 rather than throwing. The string hash is not routed through comp,
            // matching the plain string.Equals that StoryEquals uses for epic.
            num = -1640531527 + (((_this.epic != null) ? _this.epic.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            // priority and, below, position are ints used directly as their own hashes.
            num = -1640531527 + (_this.priority + ((num << 6) + (num >> 2)));
            // points goes through comp, the same comparer StoryEquals uses for points, keeping
            // hash and equality for that field consistent.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, _this.points) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_this.position + ((num << 6) + (num >> 2)));
            // A null description, name or id adds 0 rather than throwing.
            num = -1640531527 + (((_this.description != null) ? _this.description.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (((_this.name != null) ? _this.name.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            // id is mixed in last. The result depends only on the story's fields and comp, and any
            // overflow wraps in the default unchecked context.
            num = -1640531527 + (((_this.id != null) ? _this.id.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Story equality against any object. A non-Story or null obj fails the 'as' cast and gives
        /// false. It checks id, name, description, position, points, priority, epic, then sprint, and the first mismatch ends it.
        /// </summary>
        static internal bool StoryEquals(Story _this, object obj, IEqualityComparer comp, Unit unitVar)
        {
            {
                // The as cast gives null both for a null obj and for any object that is not a
                // Story, and both cases fall to the false branch below.
                Story story = obj as Story;
                if (story != null)
                {
                    // id is checked first and ordinally. Two null ids count as equal.
                    if (string.Equals(_this.id, story.id))
                    {
                        if (string.Equals(_this.name, story.name))
                        {
                            if (string.Equals(_this.description, story.description))
                            {
                                // position is compared with ==, before the option field, so a
                                // cheap int mismatch ends the check early.
                                if (_this.position == story.position)
                                {
                                    // points is an int option compared through comp: None equals
                                    // only None, and two Some values are equal when comp says so.
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, _this.points, story.points))
                                    {
                                        // priority is a direct int test, placed between the two
                                        // option checks in the same field order used by HashStory.
                                        if (_this.priority == story.priority)
                                        {
                                            // epic uses ordinal string equality and is not routed
                                            // through comp.
                                            if (string.Equals(_this.epic, story.epic))
                                            {
                                                // sprint is the final check, done as option equality
                                                // through comp.
                                                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, _this.sprint, story.sprint);
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Ordering of two epics: id, name, description, position, then theme. All strings are compared ordinally, so
        /// null sorts first.
        /// </summary>
        static internal int CompareEpics(Epic _this, Epic obj, Unit unitVar)
        {
            int num;
            IComparer comparer;
            {
                // id decides first. Epics with ids "E2" and "E10" order as "E10" first, because
                // ordinal comparison stops at '1' against '2'.
                num = string.CompareOrdinal(_this.id, obj.id);
                if (num < 0) { return num; } else
                {
                    if (num > 0) { return num; } else
                    {
                        int num2;
                        {
                            comparer = LanguagePrimitives.GenericComparer;
                            // name is compared only when the ids tie, including when both ids are
                            // null.
                            num2 = string.CompareOrdinal(_this.name, obj.name);
                            if (num2 < 0) { return num2; } else
                            {
                                if (num2 > 0) { return num2; } else
                                {
                                    int num3;
                                    {
                                        comparer = LanguagePrimitives.GenericComparer;
                                        // description follows name. All three leading keys use
                                        // ordinal comparison, which is case-sensitive, so "a" and
                                        // "A" do not tie.
                                        num3 = string.CompareOrdinal(_this.description, obj.description);
                                        if (num3 < 0) { return num3; } else
                                        {
                                            // position is widened to long and compared with < and > so
                                            // the result stays in -1..1. A tie falls to theme.
                                            if (num3 > 0) { return num3; } else { comparer = LanguagePrimitives.GenericComparer; long num4 = (long)_this.position; long num5 = (long)obj.position; return (num4 < num5) ? -1 : ((num4 > num5) ? 1 : string.CompareOrdinal(_this.theme, obj.theme)); }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Despite its name this takes no comparer. It runs the same chain as CompareEpics: id,
        /// name, description, position widened to long, then theme. Every key is a string or an
        /// int, so for any two epics it returns the same sign as CompareEpics.
        /// </summary>
        static internal int CompareEpicsWith(Epic _this, Epic objTemp, Unit unitVar)
        {
            int num = string.CompareOrdinal(_this.id, objTemp.id);
            if (num < 0)
            {
                return num;
            }
            else
            {
                if (num > 0) { return num; } else
                {
                    int num2 = string.CompareOrdinal(_this.name, objTemp.name);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    else
                    {
                        if (num2 > 0) { return num2; } else
                        {
                            int num3 = string.CompareOrdinal(_this.description, objTemp.description);
                            if (num3 < 0)
                            {
                                return num3;
                            }
                            else
                            {
                                if (num3 > 0) { return num3; } else
                                {
                                    long num4 = (long)_this.position;
                                    long num5 = (long)objTemp.position;
                                    // Only a position tie reaches theme. theme is compared
                                    // ordinally, and a null theme sorts first.
                                    return (num4 < num5) ? -1 : ((num4 > num5) ? 1 : (string.CompareOrdinal(_this.theme, objTemp.theme)));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Theme ordering: themeId, themeName, themeDescription, themePosition, then themeProject.
        /// The first non-zero result decides. Strings are compared ordinally, so null sorts before
        /// any value, and two nulls tie.
        /// </summary>
        static internal int CompareThemes(Theme _this, Theme obj, Unit unitVar)
        {
            int num;
            IComparer comparer;
            {
                num = string.CompareOrdinal(_this.themeId, obj.themeId);
                if (num < 0) { return num; } else
                {
                    if (num > 0) { return num; } else
                    {
                        int num2;
                        {
                            comparer = LanguagePrimitives.GenericComparer;
                            // themeName is reached only when the themeIds are ordinally equal.
                            num2 = string.CompareOrdinal(_this.themeName, obj.themeName);
                            if (num2 < 0) { return num2; } else
                            {
                                if (num2 > 0) { return num2; } else
                                {
                                    int num3;
                                    {
                                        comparer = LanguagePrimitives.GenericComparer;
                                        num3 = string.CompareOrdinal(_this.themeDescription, obj.themeDescription);
                                        if (num3 < 0) { return num3; } else
                                        {
                                            // themePosition is widened to long and compared with <
                                            // and >, giving -1, 0 or 1. Only a tie on all four
                                            // leading keys falls through to the ordinal comparison
                                            // of themeProject.
                                            if (num3 > 0) { return num3; } else { comparer = LanguagePrimitives.GenericComparer; long num4 = (long)_this.themePosition; long num5 = (long)obj.themePosition; return (num4 < num5) ? -1 : ((num4 > num5) ? 1 : string.CompareOrdinal(_this.themeProject, obj.themeProject)); }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes no comparer and repeats the CompareThemes chain step for step, so both methods
        /// give the same sign for any pair of themes.
        /// </summary>
        static internal int CompareThemesWith(Theme _this, Theme objTemp, Unit unitVar)
        {
            int num = string.CompareOrdinal(_this.themeId, objTemp.themeId);
            if (num < 0)
            {
                return num;
            }
            else
            {
                if (num > 0) { return num; } else
                {
                    int num2 = string.CompareOrdinal(_this.themeName, objTemp.themeName);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    else
                    {
                        if (num2 > 0) { return num2; } else
                        {
                            int num3 = string.CompareOrdinal(_this.themeDescription, objTemp.themeDescription);
                            if (num3 < 0)
                            {
                                return num3;
                            }
                            else
                            {
                                if (num3 > 0) { return num3; } else
                                {
                                    long num4 = (long)_this.themePosition;
                                    long num5 = (long)objTemp.themePosition;
                                    // themePosition is widened to long before the < and > tests.
                                    // themeProject, compared ordinally, is the last tie-break.
                                    return (num4 < num5) ? -1 : ((num4 > num5) ? 1 : (string.CompareOrdinal(_this.themeProject, objTemp.themeProject)));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sprint ordering that starts from an earlier result n. A positive n is returned at once.
        /// Otherwise sprintPosition, sprintAvailableHours, sprintWorkingDays and then sprintProject
        /// decide. With n = 3 the result is 3 without reading any field. With n = 0 the fields are
        /// compared.
        /// </summary>
        static internal int CompareSprints(Sprint _this, Sprint obj, int n, Unit unitVar)
        {
            // Only n > 0 ends the method here. A zero or negative n goes on to the field chain,
            // and the field result is returned in its place.
            if (n > 0) { return n; } else
            {
                int num;
                IComparer comparer = LanguagePrimitives.GenericComparer;
                {
                    // sprintPosition uses < and >, giving exactly -1, 0 or 1. A lower position
                    // sorts first.
                    num = (_this.sprintPosition < obj.sprintPosition) ? -1 : ((_this.sprintPosition > obj.sprintPosition) ? 1 : 0);
                    if (num < 0) { return num; } else
                    {
                        if (num > 0) { return num; } else
                        {
                            int num2;
                            {
                                // sprintAvailableHours is an int option. None sorts before Some,
                                // and two Some values are ordered numerically.
                                num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, _this.sprintAvailableHours, obj.sprintAvailableHours);
                                if (num2 < 0) { return num2; } else
                                {
                                    if (num2 > 0) { return num2; } else
                                    {
                                        int num3;
                                        {
                                            comparer = LanguagePrimitives.GenericComparer;
                                            // sprintWorkingDays orders itself through its own
                                            // CompareTo, with the F# generic comparer passed in
                                            // for anything nested inside it.
                                            num3 = _this.sprintWorkingDays.CompareTo(obj.sprintWorkingDays, comparer);
                                            if (num3 < 0) { return num3; } else
                                            {
                                                // sprintProject is the final key and is compared
                                                // ordinally.
                                                if (num3 > 0) { return num3; } else { comparer = LanguagePrimitives.GenericComparer; return string.CompareOrdinal(_this.sprintProject, obj.sprintProject); }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sprint ordering with the caller's comparer. Unlike CompareSprints it takes no earlier
        /// result and starts with sprintDescription. It then compares sprintPosition,
        /// sprintAvailableHours and sprintWorkingDays, and ends with sprintProject. comp is used
        /// only for the available hours option and the working days value.
        /// </summary>
        static internal int CompareSprintsWith(IComparer comp, Sprint _this, Sprint objTemp, Unit unitVar)
        {
            int num = string.CompareOrdinal(_this.sprintDescription, objTemp.sprintDescription);
            if (num < 0)
            {
                return num;
            }
            else
            {
                if (num > 0) { return num; } else
                {
                    // Reached only when the descriptions are ordinally equal. Position uses < and
                    // >, giving -1, 0 or 1.
                    int num2 = (_this.sprintPosition < objTemp.sprintPosition) ? -1 : ((_this.sprintPosition > objTemp.sprintPosition) ? 1 : 0);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    else
                    {
                        if (num2 > 0) { return num2; } else
                        {
                            // The caller's comparer orders two Some values of
                            // sprintAvailableHours. None still sorts before Some.
                            int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, _this.sprintAvailableHours, objTemp.sprintAvailableHours);
                            if (num3 < 0)
                            {
                                return num3;
                            }
                            else
                            {
                                if (num3 > 0) { return num3; } else
                                {
                                    int num4 = _this.sprintWorkingDays.CompareTo(objTemp.sprintWorkingDays, comp);
                                    // sprintWorkingDays is compared through comp. A tie falls to
                                    // the ordinal comparison of sprintProject.
                                    return (num4 < 0) ? num4 : ((num4 > 0) ? num4 : (string.CompareOrdinal(_this.sprintProject, objTemp.sprintProject)));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Structural sprint hash folded from sprintProject back to sprintId, so sprintId is mixed
        /// in last. It uses the same shift-and-add step as HashTask. sprintWorkingDays and
        /// sprintAvailableHours are hashed through comp, while strings use their own GetHashCode
        /// and add 0 when null.
        /// </summary>
        static internal int HashSprint(IEqualityComparer comp, Sprint _this, Unit unitVar)
        {
            int num = 0;
            // Starting from num = 0, the shifts add nothing, so this first step gives the constant
            // plus the hash of sprintProject, or the constant alone when it is null.
            num = -1640531527 + (((_this.sprintProject != null) ? _this.sprintProject.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_this.sprintWorkingDays.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, _this.sprintAvailableHours) + ((num << 6) + (num >> 2)));
            // sprintPosition is an int added directly as its own hash.
            num = -1640531527 + (_this.sprintPosition + ((num << 6) + (num >> 2)));
            num = -1640531527 + (((_this.sprintDescription != null) ? _this.sprintDescription.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (((_this.sprintName != null) ? _this.sprintName.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (((_this.sprintId != null) ? _this.sprintId.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Project ordering: projectName, projectDescription, projectPosition, projectStart, then
        /// projectEnd. The first non-zero step decides. Names and descriptions are compared
        /// ordinally, and position with &lt; and &gt;.
        /// </summary>
        static internal int CompareProjects(Project _this, Project obj, Unit unitVar)
        {
            int num;
            IComparer comparer = LanguagePrimitives.GenericComparer;
            {
                num = string.CompareOrdinal(_this.projectName, obj.projectName);
                if (num < 0) { return num; } else
                {
                    if (num > 0) { return num; } else
                    {
                        int num2;
                        {
                            comparer = LanguagePrimitives.GenericComparer;
                            num2 = string.CompareOrdinal(_this.projectDescription, obj.projectDescription);
                            if (num2 < 0) { return num2; } else
                            {
                                if (num2 > 0) { return num2; } else
                                {
                                    int num3;
                                    {
                                        comparer = LanguagePrimitives.GenericComparer;
                                        // projectPosition gives exactly -1, 0 or 1, so two
                                        // projects at positions 2 and 5 order as -1.
                                        num3 = (_this.projectPosition < obj.projectPosition) ? -1 : ((_this.projectPosition > obj.projectPosition) ? 1 : 0);
                                        if (num3 < 0) { return num3; } else
                                        {
                                            if (num3 > 0) { return num3; } else
                                            {
                                                // projectStart is a DateTime option. A project with
                                                // no start (None) sorts before one with a start, and
                                                // two starts follow DateTime order.
                                                int num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(LanguagePrimitives.GenericComparer, _this.projectStart, obj.projectStart);
                                                // projectEnd is checked only when the starts tie,
                                                // with the same None-first rule.
                                                return (num4 < 0) ? num4 : ((num4 > 0) ? num4 : (LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(LanguagePrimitives.GenericComparer, _this.projectEnd, obj.projectEnd)));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Project ordering with the caller's comparer. It uses the same key order as
        /// CompareProjects, but comp is used only for the two DateTime options, projectStart and
        /// projectEnd. Name, description and position are compared exactly as in the plain form.
        /// </summary>
        static internal int CompareProjectsWith(IComparer comp, Project _this, Project objTemp, Unit unitVar)
        {
            int num = string.CompareOrdinal(_this.projectName, objTemp.projectName);
            if (num < 0)
            {
                return num;
            }
            else
            {
                if (num > 0) { return num; } else
                {
                    int num2 = string.CompareOrdinal(_this.projectDescription, objTemp.projectDescription);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    else
                    {
                        if (num2 > 0) { return num2; } else
                        {
                            int num3 = (_this.projectPosition < objTemp.projectPosition) ? -1 : ((_this.projectPosition > objTemp.projectPosition) ? 1 : 0);
                            if (num3 < 0)
                            {
                                return num3;
                            }
                            else
                            {
                                if (num3 > 0) { return num3; } else
                                {
                                    // comp orders two Some start dates. None still sorts before
                                    // Some regardless of comp.
                                    int num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, _this.projectStart, objTemp.projectStart);
                                    return (num4 < 0) ? num4 : ((num4 > 0) ? num4 : (LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, _this.projectEnd, objTemp.projectEnd)));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tail of the model ordering, called by CompareModels only when tasks, stories, epics and
        /// themes all tie. It compares sprints, projects, token, storage and then name, and the
        /// first non-zero step decides.
        /// </summary>
        static internal int CompareModelDetails(Model _this, Model obj, Unit unitVar)
        {
            int num;
            IComparer comparer = LanguagePrimitives.GenericComparer;
            {
                // F# lists compare lexicographically. Elements are compared pair by pair through
                // the comparer, and the first difference decides. If one list is a prefix of the
                // other, the shorter one sorts first, so an empty list sorts before any non-empty
                // one. For example [a; b] comes before [a; b; c].
                num = _this.modelSprints.CompareTo(obj.modelSprints, comparer);
                if (num < 0) { return num; } else
                {
                    if (num > 0) { return num; } else
                    {
                        int num2;
                        {
                            comparer = LanguagePrimitives.GenericComparer;
                            // modelProjects is compared only when the sprint lists fully tie.
                            num2 = _this.modelProjects.CompareTo(obj.modelProjects, comparer);
                            if (num2 < 0) { return num2; } else
                            {
                                if (num2 > 0) { return num2; } else
                                {
                                    int num3;
                                    {
                                        comparer = LanguagePrimitives.GenericComparer;
                                        // modelToken orders itself through its own CompareTo, with
                                        // the generic comparer passed in for nested values.
                                        num3 = _this.modelToken.CompareTo(obj.modelToken, comparer);
                                        if (num3 < 0) { return num3; } else
                                        {
                                            if (num3 > 0) { return num3; } else
                                            {
                                                comparer = LanguagePrimitives.GenericComparer;
                                                int num4 = string.CompareOrdinal(_this.modelStorage, obj.modelStorage);
                                                // modelStorage is compared ordinally, and modelName
                                                // breaks a final tie. Both sort a null value first.
                                                return (num4 < 0) ? num4 : ((num4 > 0) ? num4 : string.CompareOrdinal(_this.modelName, obj.modelName));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Model ordering over the record lists: tasks, stories, epics, themes, then
        /// CompareModelDetails for sprints, projects, token, storage and name. Each list is
        /// compared element by element with the F# generic comparer. A full tie on all four lists
        /// is needed before the later fields matter.
        /// </summary>
        static internal int CompareModels(Model _this, Model obj, Unit unitVar)
        {
            int num;
            IComparer comparer = LanguagePrimitives.GenericComparer;
            {
                // The task lists are compared first, so two models that differ in any task are
                // ordered by their first differing task, or by list length if one list is a prefix
                // of the other.
                num = _this.modelTasks.CompareTo(obj.modelTasks, comparer);
                if (num < 0) { return num; } else
                {
                    if (num > 0) { return num; } else
                    {
                        int num2;
                        {
                            comparer = LanguagePrimitives.GenericComparer;
                            num2 = _this.modelStories.CompareTo(obj.modelStories, comparer);
                            if (num2 < 0) { return num2; } else
                            {
                                if (num2 > 0) { return num2; } else
                                {
                                    int num3;
                                    {
                                        comparer = LanguagePrimitives.GenericComparer;
                                        num3 = _this.modelEpics.CompareTo(obj.modelEpics, comparer);
                                        if (num3 < 0) { return num3; } else
                                        {
                                            if (num3 > 0) { return num3; } else
                                            {
                                                comparer = LanguagePrimitives.GenericComparer;
                                                int num4 = _this.modelThemes.CompareTo(obj.modelThemes, comparer);
                                                // Only a tie on the theme lists, after tasks,
                                                // stories and epics have tied, hands control to
                                                // CompareModelDetails.
                                                return (num4 < 0) ? num4 : ((num4 > 0) ? num4 : (CompareModelDetails(_this, obj, null)));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tail of CompareModelsWith. It follows the same order as CompareModelDetails, but the
        /// caller's comparer goes into the sprint and project lists and the token. storage and name
        /// remain ordinal.
        /// </summary>
        static internal int CompareModelDetailsWith(IComparer comp, Model _this, Model objTemp, Unit unitVar)
        {
            // comp is passed to the list's CompareTo, so it orders each pair of sprint elements in
            // turn.
            int num = _this.modelSprints.CompareTo(objTemp.modelSprints, comp);
            if (num < 0)
            {
                return num;
            }
            else
            {
                if (num > 0) { return num; } else
                {
                    int num2 = _this.modelProjects.CompareTo(objTemp.modelProjects, comp);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    else
                    {
                        if (num2 > 0) { return num2; } else
                        {
                            int num3 = _this.modelToken.CompareTo(objTemp.modelToken, comp);
                            if (num3 < 0)
                            {
                                return num3;
                            }
                            else
                            {
                                if (num3 > 0) { return num3; } else
                                {
                                    int num4 = string.CompareOrdinal(_this.modelStorage, objTemp.modelStorage);
                                    // storage and name are compared ordinally, so comp has no
                                    // effect on these last two keys.
                                    return (num4 < 0) ? num4 : ((num4 > 0) ? num4 : (string.CompareOrdinal(_this.modelName, objTemp.modelName)));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Model ordering with the caller's comparer threaded into every list comparison. It
        /// follows the same order as CompareModels, and a tie on the four leading lists passes the
        /// same comp on to CompareModelDetailsWith.
        /// </summary>
        static internal int CompareModelsWith(IComparer comp, Model _this, Model objTemp, Unit unitVar)
        {
            // comp is handed to the task list's CompareTo, so it orders each pair of tasks in
            // turn, with the first differing pair deciding.
            int num = _this.modelTasks.CompareTo(objTemp.modelTasks, comp);
            if (num < 0)
            {
                return num;
            }
            else
            {
                if (num > 0) { return num; } else
                {
                    int num2 = _this.modelStories.CompareTo(objTemp.modelStories, comp);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    else
                    {
                        if (num2 > 0) { return num2; } else
                        {
                            int num3 = _this.modelEpics.CompareTo(objTemp.modelEpics, comp);
                            if (num3 < 0)
                            {
                                return num3;
                            }
                            else
                            {
                                if (num3 > 0) { return num3; } else
                                {
                                    int num4 = _this.modelThemes.CompareTo(objTemp.modelThemes, comp);
                                    return (num4 < 0) ? num4 : ((num4 > 0) ? num4 : (CompareModelDetailsWith(comp, _this, objTemp, null)));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Structural model hash folded from modelName through modelTasks, so the task list is
        /// mixed in last. Lists and the token are hashed through comp, and the two strings use
        /// their own GetHashCode, adding 0 when null.
        /// </summary>
        static internal int HashModel(IEqualityComparer comp, Model _this, Unit unitVar)
        {
            int num = 0;
            // Starting from num = 0, this first step gives the constant plus the hash of
            // modelName, or the constant alone when modelName is null.
            num = -1640531527 + (((_this.modelName != null) ? _this.modelName.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (((_this.modelStorage != null) ? _this.modelStorage.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            // modelToken is hashed through its own GetHashCode(comp).
            num = -1640531527 + (_this.modelToken.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_this.modelProjects.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            // Each list hash comes from the list's own structural GetHashCode with comp, which
            // hashes the elements.
            num = -1640531527 + (_this.modelSprints.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_this.modelThemes.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_this.modelEpics.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_this.modelStories.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_this.modelTasks.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Model equality with the caller's comparer. It checks epics, themes, sprints, projects,
        /// token, storage and then name, and the first mismatch returns false. Lists and the token
        /// use their Equals overload that takes comp. Neither model is null-checked here.
        /// </summary>
        static internal bool ModelEqualsWith(Model _this, Model that, IEqualityComparer comp, Unit unitVar)
        {
            // List equality with comp needs equal lengths and each pair of elements equal under
            // comp.
            if (_this.modelEpics.Equals(that.modelEpics, comp))
            {
                if (_this.modelThemes.Equals(that.modelThemes, comp))
                {
                    if (_this.modelSprints.Equals(that.modelSprints, comp))
                    {
                        if (_this.modelProjects.Equals(that.modelProjects, comp))
                        {
                            bool instance = _this.modelToken.Equals(that.modelToken, comp);
                            if (instance)
                            {
                                // storage and name use ordinal string equality. Two nulls are
                                // equal.
                                if (string.Equals(_this.modelStorage, that.modelStorage))
                                {
                                    return string.Equals(_this.modelName, that.modelName);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Equality without a caller comparer. A null obj gives false, while _this is not
        /// null-checked. The &amp;&amp; chain tests the task, story, epic, theme, sprint and
        /// project lists with F# ER equality, then the token's Equals, storage and name, and it
        /// stops at the first mismatch.
        /// </summary>
        static internal bool ModelEquals(Model _this, Model obj, Unit unitVar)
        {
            return obj != null && ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Task>>(_this.modelTasks, obj.modelTasks))) && ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Story>>(_this.modelStories, obj.modelStories))) && ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Epic>>(_this.modelEpics, obj.modelEpics))) && ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Theme>>(_this.modelThemes, obj.modelThemes))) && ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Sprint>>(_this.modelSprints, obj.modelSprints))) && ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Project>>(_this.modelProjects, obj.modelProjects))) && (_this.modelToken.Equals(obj.modelToken)) && (string.Equals(_this.modelStorage, obj.modelStorage)) && ((string.Equals(_this.modelName, obj.modelName)));
        }
    }
}
