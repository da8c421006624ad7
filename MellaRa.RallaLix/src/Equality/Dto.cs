/*
 * Implements structural equality, hashing and ordering for SprintDto, ThemeDto and ScrumResult.
 * Each hash folds the fields one at a time into a running int with the same mixing step, so field
 * order matters and every listed field changes the result. Each DTO has two equality forms. One
 * takes an IEqualityComparer and passes it to F# generic equality for some fields. The other uses
 * F# equivalence-relation (ER) equality and takes no comparer. For SprintDto the comparer form is
 * split: EqualsSprintDto checks nine fields and then hands the remaining nine to
 * EqualsScheduleFields. The value of the trailing Unit parameters is never used.
 */
using System.Collections;
using Microsoft.FSharp.Core;

namespace Equality
{
    internal static class SprintDtoEquality
    {
        /// <summary>
        /// Combines the hashes of all eighteen fields, completedDate first and sprintIdentifier last, through the given
        /// comparer. Any two sprints that EqualsSprintDto calls equal must hash alike, so adding a
        /// field to one of these methods means adding it to the other.
        /// </summary>
        internal static int GetSprintDtoHashCode(IEqualityComparer comp, MellaRa.RallaLix.SprintDto @this, Unit unitVar)
        {
            // The running value starts at zero, so the shift term adds nothing for completedDate. For completedDate the
            // result is -1640531527 plus completedDate's hash.
            int hash = 0;
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.completedDate) + ((hash << 6) + (hash >> 2));
            // Each step mixes in the previous value. For a previous hash of 4, (4 << 6) + (4 >> 2)
            // is 256 + 1 = 257, so the new value is -1640531527 plus this field's hash plus 257.
            // Because >> is an arithmetic shift on int, a negative running value keeps its sign in
            // that term.
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.hoursDoneTotal) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.hourTotal) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.pointsDoneTotal) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.pointTotal) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.storiesDoneCount) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.storyCount) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.endDate) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.startDate) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.progressPercent) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.stateValue) + ((hash << 6) + (hash >> 2));
            // This step groups the shift terms differently from the other steps, but it adds the
            // same three terms to the running value.
            hash = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.projectName) + (hash << 6) + (hash >> 2);
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.workingDayList) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.availableHoursValue) + ((hash << 6) + (hash >> 2));
            // sprintOrder is hashed through the comparer here, although EqualsSprintDto compares
            // it with ==.
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.sprintOrder) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.sprintSummary) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.sprintTitle) + ((hash << 6) + (hash >> 2));
            // The last field, sprintIdentifier, is folded in and returned directly, so the result depends on
            // every field in this fixed order.
            return -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.sprintIdentifier) + ((hash << 6) + (hash >> 2));
        }

        /// <summary>
        /// Compares startDate through completedDate, the fields after the first nine. Comparisons stop at the first
        /// difference.
        /// </summary>
        internal static bool EqualsScheduleFields(MellaRa.RallaLix.SprintDto @this, MellaRa.RallaLix.SprintDto that, IEqualityComparer comp, Unit unitVar)
        {
            // Each test is nested inside the one before it, so a mismatch at any level skips all
            // later fields and falls through to that level's return false.
            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.startDate, that.startDate))
            {
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.endDate, that.endDate))
                {
                    // storyCount and storiesDoneCount are compared with == rather than the comparer, so the comparer
                    // does not affect these two fields.
                    if (@this.storyCount == that.storyCount)
                    {
                        if (@this.storiesDoneCount == that.storiesDoneCount)
                        {
                            // pointTotal through hoursDoneTotal use the comparer, so the
                            // comparer's rules decide whether these values match.
                            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.pointTotal, that.pointTotal))
                            {
                                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.pointsDoneTotal, that.pointsDoneTotal))
                                {
                                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.hourTotal, that.hourTotal))
                                    {
                                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.hoursDoneTotal, that.hoursDoneTotal))
                                        {
                                            // When every earlier field matches, the result of the
                                            // whole method is this final completedDate test.
                                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.completedDate, that.completedDate);
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Comparer-taking equality over all eighteen sprint fields: the nine checked here, then
        /// the nine in EqualsScheduleFields. For example, two sprints that differ only in
        /// sprintTitle return false at the second test and never reach the schedule fields.
        /// </summary>
        internal static bool EqualsSprintDto(MellaRa.RallaLix.SprintDto @this, MellaRa.RallaLix.SprintDto that, IEqualityComparer comp, Unit unitVar)
        {
            // string.Equals is ordinal and treats two nulls as equal, so sprintIdentifier, sprintTitle, sprintSummary and projectName ignore
            // the comparer.
            if (string.Equals(@this.sprintIdentifier, that.sprintIdentifier))
            {
                if (string.Equals(@this.sprintTitle, that.sprintTitle))
                {
                    if (string.Equals(@this.sprintSummary, that.sprintSummary))
                    {
                        // sprintOrder, stateValue and progressPercent are compared with ==, so the
                        // comparer has no effect on them.
                        if (@this.sprintOrder == that.sprintOrder)
                        {
                            // availableHoursValue and workingDayList are the only fields at this
                            // level that go through the comparer.
                            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.availableHoursValue, that.availableHoursValue))
                            {
                                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.workingDayList, that.workingDayList))
                                {
                                    // projectName is checked only after the comparer fields. The
                                    // check is ordinal, and two nulls count as equal.
                                    if (string.Equals(@this.projectName, that.projectName))
                                    {
                                        if (@this.stateValue == that.stateValue)
                                        {
                                            if (@this.progressPercent == that.progressPercent)
                                            {
                                                // Reached only when sprintIdentifier through progressPercent already match. The
                                                // Unit argument goes in as null.
                                                return EqualsScheduleFields(@this, that, comp, null);
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Equality without a comparer, using F# ER semantics for the generic fields. It starts at
        /// progressPercent and never compares sprintIdentifier through stateValue, so it holds for more pairs than EqualsSprintDto
        /// does.
        /// </summary>
        internal static bool EqualsSprintDtoDefault(MellaRa.RallaLix.SprintDto @this, MellaRa.RallaLix.SprintDto obj, Unit unitVar)
        {
            // In ER mode F# generic equality treats a floating-point NaN as equal to itself,
            // unlike F#'s PER mode, so the outcome can differ from the comparer form on such
            // values.
            if (@this.progressPercent == obj.progressPercent)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.startDate, obj.startDate))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.endDate, obj.endDate))
                    {
                        // Counts are plain ints and are compared with ==, as in
                        // EqualsScheduleFields.
                        if (@this.storyCount == obj.storyCount)
                        {
                            if (@this.storiesDoneCount == obj.storiesDoneCount)
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.pointTotal, obj.pointTotal))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.pointsDoneTotal, obj.pointsDoneTotal))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.hourTotal, obj.hourTotal))
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.hoursDoneTotal, obj.hoursDoneTotal))
                                            {
                                                // The completedDate result is returned directly as
                                                // the final answer once all earlier fields have
                                                // matched.
                                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.completedDate, obj.completedDate);
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
    }

    internal static class ThemeDtoEquality
    {
        /// <summary>
        /// Folds all twelve fields, themeCompleted first and themeId last, using the same step as the
        /// sprint hash.
        /// </summary>
        internal static int GetThemeDtoHashCode(IEqualityComparer comp, MellaRa.RallaLix.ThemeDto @this, Unit unitVar)
        {
            // This is the same fold as the sprint hash. The four string fields use
            // string.GetHashCode, with null mapped to 0, instead of the comparer, so the comparer
            // affects only the generic fields.
            int hash = 0;
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.themeCompleted) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.themePointsDone) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.themePoints) + ((hash << 6) + (hash >> 2));
            // themeNrStoriesDone, themeNrStories, themeProgress and themePosition are added as raw int values rather than hashed, so equal ints
            // always contribute equally.
            hash = -1640531527 + @this.themeNrStoriesDone + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + @this.themeNrStories + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + @this.themeProgress + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.themeState) + ((hash << 6) + (hash >> 2));
            // A null themeProject contributes 0. On .NET Core, string.GetHashCode can differ from
            // one process run to the next, so these hashes vary between runs.
            hash = -1640531527 + (@this.themeProject != null ? @this.themeProject.GetHashCode() : 0) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + @this.themePosition + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + (@this.themeDescription != null ? @this.themeDescription.GetHashCode() : 0) + ((hash << 6) + (hash >> 2));
            hash = -1640531527 + (@this.themeName != null ? @this.themeName.GetHashCode() : 0) + ((hash << 6) + (hash >> 2));
            // themeId is folded in last and the value is returned directly.
            return -1640531527 + (@this.themeId != null ? @this.themeId.GetHashCode() : 0) + ((hash << 6) + (hash >> 2));
        }

        /// <summary>
        /// Compares themePosition through themeCompleted, using the comparer only for themeState, themePoints, themePointsDone and themeCompleted. It does not look
        /// at themeId, themeName or themeDescription.
        /// </summary>
        internal static bool EqualsThemeFields(MellaRa.RallaLix.ThemeDto @this, MellaRa.RallaLix.ThemeDto that, IEqualityComparer comp, Unit unitVar)
        {
            if (@this.themePosition == that.themePosition)
            {
                // themeProject is compared ordinally, and two nulls are equal.
                if (string.Equals(@this.themeProject, that.themeProject))
                {
                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.themeState, that.themeState))
                    {
                        // themeProgress, themeNrStories and themeNrStoriesDone are plain ints
                        // compared with ==.
                        if (@this.themeProgress == that.themeProgress)
                        {
                            if (@this.themeNrStories == that.themeNrStories)
                            {
                                if (@this.themeNrStoriesDone == that.themeNrStoriesDone)
                                {
                                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.themePoints, that.themePoints))
                                    {
                                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.themePointsDone, that.themePointsDone))
                                        {
                                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.themeCompleted, that.themeCompleted);
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Equality without a comparer. It checks themeDescription first and then the same fields as
        /// EqualsThemeFields; themeId and themeName are not compared.
        /// </summary>
        internal static bool EqualsThemeDto(MellaRa.RallaLix.ThemeDto @this, MellaRa.RallaLix.ThemeDto obj, Unit unitVar)
        {
            // themeDescription is compared ordinally, and two nulls count as equal; a mismatch
            // here returns false before any other field is read.
            if (string.Equals(@this.themeDescription, obj.themeDescription))
            {
                if (@this.themePosition == obj.themePosition)
                {
                    if (string.Equals(@this.themeProject, obj.themeProject))
                    {
                        // themeState, themePoints, themePointsDone and themeCompleted use ER
                        // equality instead of a comparer.
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.themeState, obj.themeState))
                        {
                            if (@this.themeProgress == obj.themeProgress)
                            {
                                if (@this.themeNrStories == obj.themeNrStories)
                                {
                                    if (@this.themeNrStoriesDone == obj.themeNrStoriesDone)
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.themePoints, obj.themePoints))
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.themePointsDone, obj.themePointsDone))
                                            {
                                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.themeCompleted, obj.themeCompleted);
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
    }

    /// <summary>
    /// Ordering for ScrumResult, field by field in record order: false sorts before true, and the
    /// exception text compares ordinally with null first. The Unit argument is never read.
    /// </summary>
    internal static class ResultComparer
    {
        /// <summary>
        /// Example: a result with hasException false against one with true returns -1 at the first
        /// step. If both are false, the exception texts decide next, and CompareOrdinal can return
        /// any negative or positive int, not only -1 or 1.
        /// </summary>
        internal static int CompareResults(MellaRa.RallaLix.ScrumResult @this, MellaRa.RallaLix.ScrumResult obj, Unit unitVar)
        {
            int c = @this.hasException.CompareTo(obj.hasException);
            if (c != 0)
            {
                return c;
            }
            c = string.CompareOrdinal(@this.exception, obj.exception);
            if (c != 0)
            {
                return c;
            }
            c = @this.isConcurrent.CompareTo(obj.isConcurrent);
            if (c != 0)
            {
                return c;
            }
            // isSuccess breaks ties only when hasException, exception and isConcurrent all match.
            return @this.isSuccess.CompareTo(obj.isSuccess);
        }

        /// <summary>
        /// This method takes no comparer. It delegates to CompareResults, so both entry points give
        /// the same ordering.
        /// </summary>
        internal static int CompareResultsWithComparer(MellaRa.RallaLix.ScrumResult @this, MellaRa.RallaLix.ScrumResult obj, Unit unitVar)
        {
            return CompareResults(@this, obj, unitVar);
        }
    }
}
