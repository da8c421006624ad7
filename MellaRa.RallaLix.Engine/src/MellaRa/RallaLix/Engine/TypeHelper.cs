/*
 * Converts engine values to flat strings and back, and folds lists of task states, optional ints
 * and dates into summary values. ValueToString picks a converter by testing the runtime type of
 * its argument. StringToValue passes a string and a target Type down a chain of three dispatchers,
 * StringToValue, ParseExtendedValue and ParseStateOptionOrList, each covering more types than the
 * last. The small FSharpFunc subclasses at the bottom wrap the scalar converters so they can be
 * handed to the option and list wrappers and to ListModule. Dates are written as whole day counts
 * from BaseTime.Origin, and list items are joined with "::".
 */
namespace MellaRa.RallaLix.Engine
{
    using System;
    using global::System.Globalization;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class TypeHelper
    {
        /// <summary>
        /// Every day-count string is an offset from this value, read from BaseTime.Origin on each
        /// access, so changing Origin shifts the meaning of every stored date string.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static DateTime baseDay
        {
            get
            {
                return Comparers.BaseTime.Origin;
            }
        }

        /// <summary>
        /// Wraps the value's own ToString as an FSharpFunc so it can be passed to the option and
        /// list converters; here it is used only for int.
        /// </summary>
        internal static FSharpFunc<T, string> CreateGenericToString<T>()
        {
            return new GenericToStringFunc<T>();
        }

        /// <summary>
        /// TimeSpan.Days drops the fractional day. For example, 2000-01-03 18:00 minus 2000-01-01
        /// is 2.75 days, written as "2", and 1999-12-31 is written as "-1".
        /// </summary>
        internal static string DateToDayString(DateTime d)
        {
            return (d - baseDay).Days.ToString();
        }

        internal static string StateToString(State s)
        {
            switch (s.Tag)
            {
                case State.Tags.InProgress:
                    return "InProgress";
                case State.Tags.Done:
                    return "Done";
                default:
                    return "ToDo";
            }
        }

        internal static FSharpFunc<FSharpOption<T>, string> CreateOptionConverter<T>(FSharpFunc<T, string> convert)
        {
            return new OptionToStringFunc<T>(convert);
        }

        internal static FSharpFunc<FSharpList<T>, string> CreateListConverter<T>(FSharpFunc<T, string> convert)
        {
            return new ListToStringFunc<T>(convert);
        }

        /// <summary>
        /// Type tests run in a fixed order: null, string, the scalars, State, then options, then
        /// lists. The first match wins, and a type outside this set throws.
        /// </summary>
        public static string ValueToString(object o)
        {
            FSharpFunc<double, string> ConvertFloat = new DoubleToStringFunc();
            FSharpFunc<bool, string> ConvertBoolean = new BoolToStringFunc();
            FSharpFunc<DateTime, string> ConvertDate = new DateToStringFunc();
            FSharpFunc<State, string> ConvertState = new StateToStringFunc();
            // A null object is an F# None (or a null string) and is written as an empty string,
            // like the None branch of the option converter.
            if (o == null)
            {
                return String.Empty;
            }
            // A string is returned unchanged, so an empty string and a null value both come out as
            // "".
            string s = o as string;
            if (s != null)
            {
                return s;
            }
            State state;
            FSharpList<string> ls;
            FSharpList<int> li;
            FSharpList<double> lf;
            FSharpList<bool> lb;
            FSharpList<DateTime> lt;
            FSharpList<State> ls2;
            // The int is written with the parameterless ToString and no culture argument, unlike
            // the double below.
            if (o is int)
            {
                return ((int)o).ToString();
            }
            if (o is double)
            {
                // Invariant culture gives "2.5" on any machine, which is the form ParseDouble
                // reads back.
                return ((double)o).ToString(CultureInfo.InvariantCulture);
            }
            if (o is bool)
            {
                if ((bool)o)
                {
                    return "true";
                }
                return "false";
            }
            // Only the whole-day offset is kept, so the time of day is lost when the string is
            // parsed back.
            if (o is DateTime)
            {
                return DateToDayString((DateTime)o);
            }
            state = o as State;
            if (state != null)
            {
                return StateToString(state);
            }
            // Only Some values reach these option tests, because None is null and was returned as
            // "" above. Some "" also comes out as "", and the option parser reads that back as
            // None.
            if (o is FSharpOption<string>)
            {
                return CreateOptionConverter<string>(new OptionStringIdentityFunc()).Invoke((FSharpOption<string>)o);
            }
            if (o is FSharpOption<int>)
            {
                return CreateOptionConverter<int>(CreateGenericToString<int>()).Invoke((FSharpOption<int>)o);
            }
            if (o is FSharpOption<double>)
            {
                return CreateOptionConverter<double>(ConvertFloat).Invoke((FSharpOption<double>)o);
            }
            if (o is FSharpOption<bool>)
            {
                return CreateOptionConverter<bool>(ConvertBoolean).Invoke((FSharpOption<bool>)o);
            }
            if (o is FSharpOption<DateTime>)
            {
                return CreateOptionConverter<DateTime>(ConvertDate).Invoke((FSharpOption<DateTime>)o);
            }
            if (o is FSharpOption<State>)
            {
                return CreateOptionConverter<State>(ConvertState).Invoke((FSharpOption<State>)o);
            }
            // An empty F# list is a real object, not null, so these casts succeed on it and the
            // join yields "".
            ls = o as FSharpList<string>;
            if (ls != null)
            {
                // When this string is parsed back, an item containing "::" splits into several
                // items and an empty item is dropped, because the parser splits on "::" and
                // removes empty entries.
                return CreateListConverter<string>(new StringIdentityFunc()).Invoke(ls);
            }
            li = o as FSharpList<int>;
            if (li != null)
            {
                return CreateListConverter<int>(CreateGenericToString<int>()).Invoke(li);
            }
            lf = o as FSharpList<double>;
            if (lf != null)
            {
                return CreateListConverter<double>(ConvertFloat).Invoke(lf);
            }
            lb = o as FSharpList<bool>;
            if (lb != null)
            {
                return CreateListConverter<bool>(ConvertBoolean).Invoke(lb);
            }
            lt = o as FSharpList<DateTime>;
            if (lt != null)
            {
                return CreateListConverter<DateTime>(ConvertDate).Invoke(lt);
            }
            ls2 = o as FSharpList<State>;
            if (ls2 != null)
            {
                return CreateListConverter<State>(ConvertState).Invoke(ls2);
            }
            // This also covers options and lists of any other element type, such as nested lists
            // or options of lists.
            throw new Exception("psg: not supported type");
        }

        /// <summary>
        /// An empty string counts as 0. Other text goes to Int32.Parse with no culture argument and
        /// throws if it is not a number.
        /// </summary>
        internal static int ParseInt(string s)
        {
            if (String.Equals(s, String.Empty))
            {
                return 0;
            }
            return Int32.Parse(s);
        }

        /// <summary>
        /// An empty string counts as 0.0. Other text is read with the invariant culture, so "1.5"
        /// gives 1.5 and "1,5" does not.
        /// </summary>
        internal static double ParseDouble(string s)
        {
            if (String.Equals(s, String.Empty))
            {
                return 0.0;
            }
            return Double.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The match is exact and case-sensitive, so "True" or " true" throws. Only "", "true" and
        /// "false" are accepted.
        /// </summary>
        internal static bool ParseBool(string s)
        {
            if (String.Equals(s, String.Empty))
            {
                return false;
            }
            if (String.Equals(s, "true"))
            {
                return true;
            }
            if (String.Equals(s, "false"))
            {
                return false;
            }
            throw new Exception("psg: illegal bool value");
        }

        internal static State ParseState(string s)
        {
            if (String.Equals(s, String.Empty))
            {
                return State.ToDo;
            }
            if (String.Equals(s, "ToDo"))
            {
                return State.ToDo;
            }
            if (String.Equals(s, "InProgress"))
            {
                return State.InProgress;
            }
            if (String.Equals(s, "Done"))
            {
                return State.Done;
            }
            throw new Exception("psg: illegal State value");
        }

        /// <summary>
        /// Builds a parser that maps "" to None and any other text to Some of the converted value.
        /// </summary>
        internal static FSharpFunc<string, FSharpOption<T>> CreateOptionParser<T>(FSharpFunc<string, T> convert)
        {
            return new StringToOptionFunc<T>(convert);
        }

        /// <summary>
        /// Builds a parser that splits on "::", drops empty pieces and converts each remaining
        /// piece.
        /// </summary>
        internal static FSharpFunc<string, FSharpList<T>> CreateListParser<T>(FSharpFunc<string, T> convert)
        {
            return new StringToListFunc<T>(convert);
        }

        /// <summary>
        /// This is the last dispatcher in the chain. It receives the parser objects StringToValue
        /// created and covers option of State and the list types. Despite its name, it does not
        /// handle plain State, which ParseExtendedValue handles.
        /// </summary>
        internal static object ParseStateOptionOrList(string s, Type t, FSharpFunc<string, int> StringToInt, FSharpFunc<string, double> StringToFloat, FSharpFunc<string, bool> StringToBool, FSharpFunc<string, DateTime> StringToDate, FSharpFunc<string, State> StringToState, Unit unitVar)
        {
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(FSharpOption<State>)))
            {
                return CreateOptionParser<State>(StringToState).Invoke(s);
            }
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(FSharpList<string>)))
            {
                // For example, "a::b" gives ["a"; "b"], and "" gives the empty list.
                return CreateListParser<string>(new ListItemStringParser()).Invoke(s);
            }
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(FSharpList<int>)))
            {
                // For example, "1::::2" gives [1; 2] because the empty piece between the
                // separators is removed. As a result, ParseInt never sees an empty item from a
                // list and never fills in 0 here.
                return CreateListParser<int>(StringToInt).Invoke(s);
            }
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(FSharpList<double>)))
            {
                return CreateListParser<double>(StringToFloat).Invoke(s);
            }
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(FSharpList<bool>)))
            {
                return CreateListParser<bool>(StringToBool).Invoke(s);
            }
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(FSharpList<DateTime>)))
            {
                return CreateListParser<DateTime>(StringToDate).Invoke(s);
            }
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(FSharpList<State>)))
            {
                return CreateListParser<State>(StringToState).Invoke(s);
            }
            // The message matches the one ValueToString throws for an unsupported type.
            throw new Exception("psg: not supported type");
        }

        /// <summary>
        /// Handles dates, states and option types. Anything else goes on to ParseStateOptionOrList,
        /// which throws if the type is still not matched.
        /// </summary>
        internal static object ParseExtendedValue(string s, Type t, FSharpFunc<string, int> StringToInt, FSharpFunc<string, double> StringToFloat, FSharpFunc<string, bool> StringToBool, FSharpFunc<string, DateTime> StringToDate, FSharpFunc<string, State> StringToState, Unit unitVar)
        {
            // A fractional day count is accepted. For example, "1.5" gives 2000-01-02 12:00 and ""
            // gives the base day, even though ValueToString only writes whole days.
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(DateTime)))
            {
                return baseDay.AddDays(ParseDouble(s));
            }
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(State)))
            {
                return ParseState(s);
            }
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(FSharpOption<string>)))
            {
                // "" gives None and "x" gives Some "x", so Some "" cannot be read back.
                return CreateOptionParser<string>(new OptionStringParser()).Invoke(s);
            }
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(FSharpOption<int>)))
            {
                // For an option, "" gives None, whereas StringToValue with typeof(int) turns ""
                // into 0.
                return CreateOptionParser<int>(StringToInt).Invoke(s);
            }
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(FSharpOption<double>)))
            {
                return CreateOptionParser<double>(StringToFloat).Invoke(s);
            }
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(FSharpOption<bool>)))
            {
                return CreateOptionParser<bool>(StringToBool).Invoke(s);
            }
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(FSharpOption<DateTime>)))
            {
                return CreateOptionParser<DateTime>(StringToDate).Invoke(s);
            }
            // Types not matched so far go to the next dispatcher, which throws if it cannot match
            // them either.
            return ParseStateOptionOrList(s, t, StringToInt, StringToFloat, StringToBool, StringToDate, StringToState, null);
        }

        /// <summary>
        /// This is the entry point for parsing. It builds new parser objects on every call and
        /// compares Type objects for exact equality, so a related type such as int? does not match
        /// the int branch.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static object StringToValue(string s, Type t)
        {
            FSharpFunc<string, int> StringToInt = new StringToIntFunc();
            FSharpFunc<string, double> StringToFloat = new StringToDoubleFunc();
            FSharpFunc<string, bool> StringToBool = new StringToBoolFunc();
            FSharpFunc<string, DateTime> StringToDate = new StringToDateFunc();
            FSharpFunc<string, State> StringToState = new StringToStateFunc();
            // The text is returned as is, including an empty string.
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(string)))
            {
                return s;
            }
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(int)))
            {
                return ParseInt(s);
            }
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(double)))
            {
                return ParseDouble(s);
            }
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(t, typeof(bool)))
            {
                return ParseBool(s);
            }
            return ParseExtendedValue(s, t, StringToInt, StringToFloat, StringToBool, StringToDate, StringToState, null);
        }

        public static State GetState(FSharpList<State> sl)
        {
            if (sl.Equals(FSharpList<State>.Empty, LanguagePrimitives.GenericEqualityComparer))
            {
                return State.ToDo;
            }
            if (ListModule.ForAll<State>(new IsToDoStateFunc(), sl))
            {
                return State.ToDo;
            }
            if (ListModule.ForAll<State>(new IsDoneStateFunc(), sl))
            {
                return State.Done;
            }
            return State.InProgress;
        }

        /// <summary>
        /// Sums the Some values and skips None. For example, [Some 2; None; Some 3] gives Some 5,
        /// while an empty list or a list of only None gives None, because the fold starts from
        /// None.
        /// </summary>
        public static FSharpOption<int> Add(FSharpList<FSharpOption<int>> iol)
        {
            return ListModule.Fold<FSharpOption<int>, FSharpOption<int>>(new OptionIntAdder(), null, iol);
        }

        /// <summary>
        /// Returns None for an empty list and otherwise Some of the latest date.
        /// </summary>
        public static FSharpOption<DateTime> GetLatestDate(FSharpList<DateTime> dl)
        {
            return ListModule.Fold<DateTime, FSharpOption<DateTime>>(new LatestDateFolder(), null, dl);
        }

        /// <summary>
        /// Returns None for an empty list and otherwise Some of the earliest date.
        /// </summary>
        public static FSharpOption<DateTime> GetEarliestDate(FSharpList<DateTime> dl)
        {
            return ListModule.Fold<DateTime, FSharpOption<DateTime>>(new EarliestDateFolder(), null, dl);
        }

        /// <summary>
        /// Formats through the value's own ToString; the instance is created by
        /// CreateGenericToString.
        /// </summary>
        [Serializable]
        internal class GenericToStringFunc<T> : FSharpFunc<T, string>
        {
            internal GenericToStringFunc()
            {
            }

            public override string Invoke(T i)
            {
                return i.ToString();
            }
        }

        [Serializable]
        internal class DoubleToStringFunc : FSharpFunc<double, string>
        {
            internal DoubleToStringFunc()
            {
            }

            public override string Invoke(double f)
            {
                return f.ToString(CultureInfo.InvariantCulture);
            }
        }

        [Serializable]
        internal class BoolToStringFunc : FSharpFunc<bool, string>
        {
            internal BoolToStringFunc()
            {
            }

            public override string Invoke(bool b)
            {
                if (b)
                {
                    return "true";
                }
                return "false";
            }
        }

        [Serializable]
        internal class DateToStringFunc : FSharpFunc<DateTime, string>
        {
            internal DateToStringFunc()
            {
            }

            public override string Invoke(DateTime d)
            {
                return TypeHelper.DateToDayString(d);
            }
        }

        [Serializable]
        internal class StateToStringFunc : FSharpFunc<State, string>
        {
            internal StateToStringFunc()
            {
            }

            public override string Invoke(State s)
            {
                return TypeHelper.StateToString(s);
            }
        }

        /// <summary>
        /// Formats Some through the wrapped converter and writes None as an empty string.
        /// </summary>
        [Serializable]
        internal class OptionToStringFunc<T> : FSharpFunc<FSharpOption<T>, string>
        {
            public FSharpFunc<T, string> convert;

            internal OptionToStringFunc(FSharpFunc<T, string> convert)
            {
                this.convert = convert;
            }

            public override string Invoke(FSharpOption<T> op)
            {
                if (op != null)
                {
                    return this.convert.Invoke(op.Value);
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Formats each item with the wrapped converter before joining the items.
        /// </summary>
        [Serializable]
        internal class ListToStringFunc<T> : FSharpFunc<FSharpList<T>, string>
        {
            public FSharpFunc<T, string> convert;

            internal ListToStringFunc(FSharpFunc<T, string> convert)
            {
                this.convert = convert;
            }

            public override string Invoke(FSharpList<T> list)
            {
                // Items are joined with "::", the separator StringToListFunc splits on.
                return String.Join("::", ListModule.Map(this.convert, list));
            }
        }

        /// <summary>
        /// An identity converter used for items of a string list.
        /// </summary>
        [Serializable]
        internal class StringIdentityFunc : FSharpFunc<string, string>
        {
            internal StringIdentityFunc()
            {
            }

            public override string Invoke(string s)
            {
                return s;
            }
        }

        /// <summary>
        /// An identity converter used for the value inside an option of string.
        /// </summary>
        [Serializable]
        internal class OptionStringIdentityFunc : FSharpFunc<string, string>
        {
            internal OptionStringIdentityFunc()
            {
            }

            public override string Invoke(string s)
            {
                return s;
            }
        }

        /// <summary>
        /// This and the next four classes wrap the static parse methods as FSharpFuncs so they can
        /// be passed to the option and list parsers, and they keep the same empty-string defaults.
        /// </summary>
        [Serializable]
        internal class StringToIntFunc : FSharpFunc<string, int>
        {
            internal StringToIntFunc()
            {
            }

            public override int Invoke(string s)
            {
                return TypeHelper.ParseInt(s);
            }
        }

        [Serializable]
        internal class StringToDoubleFunc : FSharpFunc<string, double>
        {
            internal StringToDoubleFunc()
            {
            }

            public override double Invoke(string s)
            {
                return TypeHelper.ParseDouble(s);
            }
        }

        [Serializable]
        internal class StringToBoolFunc : FSharpFunc<string, bool>
        {
            internal StringToBoolFunc()
            {
            }

            public override bool Invoke(string s)
            {
                return TypeHelper.ParseBool(s);
            }
        }

        [Serializable]
        internal class StringToDateFunc : FSharpFunc<string, DateTime>
        {
            internal StringToDateFunc()
            {
            }

            /// <summary>
            /// Uses the same day-offset rule as the DateTime branch of ParseExtendedValue, so dates
            /// inside options and lists are read the same way as plain dates.
            /// </summary>
            public override DateTime Invoke(string s)
            {
                return TypeHelper.baseDay.AddDays(TypeHelper.ParseDouble(s));
            }
        }

        [Serializable]
        internal class StringToStateFunc : FSharpFunc<string, State>
        {
            internal StringToStateFunc()
            {
            }

            public override State Invoke(string s)
            {
                return TypeHelper.ParseState(s);
            }
        }

        /// <summary>
        /// The parser behind CreateOptionParser. The empty-string test comes before conversion, so
        /// the wrapped converter never sees "".
        /// </summary>
        [Serializable]
        internal class StringToOptionFunc<T> : FSharpFunc<string, FSharpOption<T>>
        {
            public FSharpFunc<string, T> convert;

            internal StringToOptionFunc(FSharpFunc<string, T> convert)
            {
                this.convert = convert;
            }

            public override FSharpOption<T> Invoke(string s)
            {
                if (String.Equals(s, String.Empty))
                {
                    return null;
                }
                return FSharpOption<T>.Some(this.convert.Invoke(s));
            }
        }

        /// <summary>
        /// The parser behind CreateListParser. The input must not be null, because Split is called
        /// on it directly.
        /// </summary>
        [Serializable]
        internal class StringToListFunc<T> : FSharpFunc<string, FSharpList<T>>
        {
            public FSharpFunc<string, T> convert;

            internal StringToListFunc(FSharpFunc<string, T> convert)
            {
                this.convert = convert;
            }

            public override FSharpList<T> Invoke(string s)
            {
                return ListModule.Map<string, T>(this.convert, ArrayModule.ToList<string>(s.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries)));
            }
        }

        /// <summary>
        /// An identity parser used for the value inside an option of string.
        /// </summary>
        [Serializable]
        internal class OptionStringParser : FSharpFunc<string, string>
        {
            internal OptionStringParser()
            {
            }

            public override string Invoke(string s)
            {
                return s;
            }
        }

        /// <summary>
        /// An identity parser used for items of a string list.
        /// </summary>
        [Serializable]
        internal class ListItemStringParser : FSharpFunc<string, string>
        {
            internal ListItemStringParser()
            {
            }

            public override string Invoke(string s)
            {
                return s;
            }
        }

        [Serializable]
        internal class IsToDoStateFunc : FSharpFunc<State, bool>
        {
            internal IsToDoStateFunc()
            {
            }

            public override bool Invoke(State s)
            {
                return s.Equals(State.ToDo, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Used with ListModule.ForAll in GetState. It compares by F# structural equality against
        /// Done.
        /// </summary>
        [Serializable]
        internal class IsDoneStateFunc : FSharpFunc<State, bool>
        {
            internal IsDoneStateFunc()
            {
            }

            public override bool Invoke(State s)
            {
                return s.Equals(State.Done, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// The folder for Add. The accumulator is i1, and each list element is i2.
        /// </summary>
        [Serializable]
        internal class OptionIntAdder : OptimizedClosures.FSharpFunc<FSharpOption<int>, FSharpOption<int>, FSharpOption<int>>
        {
            internal OptionIntAdder()
            {
            }

            public override FSharpOption<int> Invoke(FSharpOption<int> i1, FSharpOption<int> i2)
            {
                // If the running total is still None, the element becomes the total, whether it is
                // Some or None.
                if (i1 == null)
                {
                    return i2;
                }
                if (i2 == null)
                {
                    // A None element leaves the total unchanged, rewrapped as a new Some holding
                    // the same value.
                    return FSharpOption<int>.Some(i1.Value);
                }
                return FSharpOption<int>.Some(i1.Value + i2.Value);
            }
        }

        /// <summary>
        /// The folder for GetLatestDate. The first date fills an empty accumulator, and then the
        /// later of the two is kept.
        /// </summary>
        [Serializable]
        internal class LatestDateFolder : OptimizedClosures.FSharpFunc<FSharpOption<DateTime>, DateTime, FSharpOption<DateTime>>
        {
            internal LatestDateFolder()
            {
            }

            public override FSharpOption<DateTime> Invoke(FSharpOption<DateTime> d1, DateTime d2)
            {
                if (d1 == null)
                {
                    return FSharpOption<DateTime>.Some(d2);
                }
                DateTime time = d1.Value;
                // On a tie the accumulator is kept, since only a strictly later date replaces it.
                if (LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<DateTime>(time, d2))
                {
                    return FSharpOption<DateTime>.Some(d2);
                }
                return FSharpOption<DateTime>.Some(time);
            }
        }

        /// <summary>
        /// The folder for GetEarliestDate. It mirrors LatestDateFolder but keeps the earlier date
        /// and, on a tie, the accumulator.
        /// </summary>
        [Serializable]
        internal class EarliestDateFolder : OptimizedClosures.FSharpFunc<FSharpOption<DateTime>, DateTime, FSharpOption<DateTime>>
        {
            internal EarliestDateFolder()
            {
            }

            public override FSharpOption<DateTime> Invoke(FSharpOption<DateTime> d1, DateTime d2)
            {
                if (d1 == null)
                {
                    return FSharpOption<DateTime>.Some(d2);
                }
                DateTime time = d1.Value;
                if (LanguagePrimitives.HashCompare.GenericGreaterThanIntrinsic<DateTime>(time, d2))
                {
                    return FSharpOption<DateTime>.Some(d2);
                }
                return FSharpOption<DateTime>.Some(time);
            }
        }
    }
}

namespace Comparers
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Holds the reference day that TypeHelper.baseDay reads.
    /// </summary>
    internal static class BaseTime
    {
        /// <summary>
        /// 2000-01-01 at midnight is day 0 for the date strings. For example, the string "31"
        /// parses to 2000-02-01.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly DateTime Origin = new DateTime(2000, 1, 1);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int Counter;
    }
}
