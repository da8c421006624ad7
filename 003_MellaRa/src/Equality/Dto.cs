using System.Collections;
using Microsoft.FSharp.Core;

namespace Equality
{
    /// <summary>
    /// Hash and equality helpers for SprintDto, taking a Unit argument that is never read; callers
    /// pass null for it.
    /// </summary>
    internal static class SprintDtoEquality
    {
        /// <summary>
        /// Combines the hashes of all eighteen fields, fm first and ev last, through the given
        /// comparer. Any two sprints that EqualsSprintDto calls equal must hash alike, so adding a
        /// field to one of these methods means adding it to the other.
        /// </summary>
        internal static int GetSprintDtoHashCode(IEqualityComparer comp, MellaRa.RallaLix.SprintDto @this, Unit unitVar)
        {
            // The running value starts at zero, so the shift term adds nothing for fm. For fm the
            // result is -1640531527 plus fm's hash.
            int _num = 0;
            // Each step adds the constant -1640531527, the field's hash, and the running value
            // shifted left by 6 plus shifted right by 2. The arithmetic is unchecked int and wraps
            // on overflow without throwing. The right shift is arithmetic, so a negative running
            // value stays negative in that term.
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.fm) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.fl) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.fk) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.fj) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.fi) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.fh) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.fg) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.ff) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.fe) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.fd) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.fc) + ((_num << 6) + (_num >> 2));
            // This line has no inner parentheses around the shift terms. Addition is associative,
            // so the sum is the same as on the other lines.
            _num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.fb) + (_num << 6) + (_num >> 2);
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.fa) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.ez) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.ey) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.ex) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.ew) + ((_num << 6) + (_num >> 2));
            // The last field, ev, is folded in and returned directly, so the result depends on
            // every field in this fixed order.
            return -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.ev) + ((_num << 6) + (_num >> 2));
        }

        /// <summary>
        /// Compares fe through fm, the fields after the first nine. Comparisons stop at the first
        /// difference.
        /// </summary>
        internal static bool EqualsScheduleFields(MellaRa.RallaLix.SprintDto @this, MellaRa.RallaLix.SprintDto that, IEqualityComparer comp, Unit unitVar)
        {
            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.fe, that.fe))
            {
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.ff, that.ff))
                {
                    // fg and fh are compared with == rather than the comparer, so the comparer
                    // does not affect these two fields.
                    if (@this.fg == that.fg)
                    {
                        if (@this.fh == that.fh)
                        {
                            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.fi, that.fi))
                            {
                                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.fj, that.fj))
                                {
                                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.fk, that.fk))
                                    {
                                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.fl, that.fl))
                                        {
                                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.fm, that.fm);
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
        /// Structural equality for SprintDto using the given comparer. The first nine fields are
        /// compared here and the rest are handed to EqualsScheduleFields.
        /// </summary>
        internal static bool EqualsSprintDto(MellaRa.RallaLix.SprintDto @this, MellaRa.RallaLix.SprintDto that, IEqualityComparer comp, Unit unitVar)
        {
            // string.Equals is ordinal and treats two nulls as equal, so ev, ew, ex and fb ignore
            // the comparer.
            if (string.Equals(@this.ev, that.ev))
            {
                if (string.Equals(@this.ew, that.ew))
                {
                    if (string.Equals(@this.ex, that.ex))
                    {
                        if (@this.ey == that.ey)
                        {
                            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.ez, that.ez))
                            {
                                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.fa, that.fa))
                                {
                                    if (string.Equals(@this.fb, that.fb))
                                    {
                                        if (@this.fc == that.fc)
                                        {
                                            if (@this.fd == that.fd)
                                            {
                                                // Reached only when ev through fd already match. The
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
        /// fd and never compares ev through fc, so it holds for more pairs than EqualsSprintDto
        /// does.
        /// </summary>
        internal static bool EqualsSprintDtoDefault(MellaRa.RallaLix.SprintDto @this, MellaRa.RallaLix.SprintDto obj, Unit unitVar)
        {
            if (@this.fd == obj.fd)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.fe, obj.fe))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.ff, obj.ff))
                    {
                        if (@this.fg == obj.fg)
                        {
                            if (@this.fh == obj.fh)
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.fi, obj.fi))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.fj, obj.fj))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.fk, obj.fk))
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.fl, obj.fl))
                                            {
                                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.fm, obj.fm);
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
    /// Hash and equality helpers for ThemeDto. The Unit argument is never read.
    /// </summary>
    internal static class ThemeDtoEquality
    {
        /// <summary>
        /// Folds eleven fields, eu first and ei last, using the same step as the sprint hash. el is
        /// not included.
        /// </summary>
        internal static int GetThemeDtoHashCode(IEqualityComparer comp, MellaRa.RallaLix.ThemeDto @this, Unit unitVar)
        {
            int _num = 0;
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.eu) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.et) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.es) + ((_num << 6) + (_num >> 2));
            // er, eq, ep and em are added as raw int values rather than hashed, so equal ints
            // always contribute equally.
            _num = -1640531527 + @this.er + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + @this.eq + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + @this.ep + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.eo) + ((_num << 6) + (_num >> 2));
            // Reference fields hash as 0 when null, so a null field and a field whose own hash is
            // 0 contribute the same amount.
            _num = -1640531527 + (@this.en != null ? @this.en.GetHashCode() : 0) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + @this.em + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + (@this.ek != null ? @this.ek.GetHashCode() : 0) + ((_num << 6) + (_num >> 2));
            _num = -1640531527 + (@this.ej != null ? @this.ej.GetHashCode() : 0) + ((_num << 6) + (_num >> 2));
            return -1640531527 + (@this.ei != null ? @this.ei.GetHashCode() : 0) + ((_num << 6) + (_num >> 2));
        }

        /// <summary>
        /// Compares em through eu, using the comparer only for eo, es, et and eu. It does not look
        /// at ei, ej, ek or el.
        /// </summary>
        internal static bool EqualsThemeFields(MellaRa.RallaLix.ThemeDto @this, MellaRa.RallaLix.ThemeDto that, IEqualityComparer comp, Unit unitVar)
        {
            if (@this.em == that.em)
            {
                if (string.Equals(@this.en, that.en))
                {
                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.eo, that.eo))
                    {
                        if (@this.ep == that.ep)
                        {
                            if (@this.eq == that.eq)
                            {
                                if (@this.er == that.er)
                                {
                                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.es, that.es))
                                    {
                                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.et, that.et))
                                        {
                                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.eu, that.eu);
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
        /// Equality without a comparer. It checks ek first and then the same fields as
        /// EqualsThemeFields; ei, ej and el are not compared.
        /// </summary>
        internal static bool EqualsThemeDto(MellaRa.RallaLix.ThemeDto @this, MellaRa.RallaLix.ThemeDto obj, Unit unitVar)
        {
            if (string.Equals(@this.ek, obj.ek))
            {
                if (@this.em == obj.em)
                {
                    if (string.Equals(@this.en, obj.en))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.eo, obj.eo))
                        {
                            if (@this.ep == obj.ep)
                            {
                                if (@this.eq == obj.eq)
                                {
                                    if (@this.er == obj.er)
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.es, obj.es))
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.et, obj.et))
                                            {
                                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.eu, obj.eu);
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
}
