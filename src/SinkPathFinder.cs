/*
 * Decides whether a reaction system has reached a sink state, and picks and applies reactions. A
 * state is a list of per-species counts. Each count is either Small, with an exact amount, or Big,
 * with none. The state lines up by position with each reaction's reactant and product lists.
 * canFire checks one reaction against the state, sink asks whether no reaction in a set can fire,
 * and drawRandomValid keeps drawing from one shared seeded Random until it finds a reaction that
 * can fire. applyReaction zips a reaction with the state, keeps the species it consumes on balance
 * and maps each one to a string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using System.Diagnostics;
using static Reactions;
using Microsoft.FSharp.Core;
using static Components;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class SinkPathFinder
{
    /// <summary>
    /// A union with two cases: Big, which is one shared instance with no data, and Small, which
    /// carries a long. Equality, hashing and ordering work by value. The Tag is compared first,
    /// with Big as 0 and Small as 1, so Big sorts before every Small. Two Small values then compare
    /// by their item.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class Count: IEquatable<Count>, System.Collections.IStructuralEquatable, IComparable<Count>, IComparable, System.Collections.IStructuralComparable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Count _unique_Big = new _Big();

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal Count() { }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static Count Big
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get
            {
                return _unique_Big;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsBig
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return this is _Big;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static Count NewSmall(long Item)
        {
            return new Small(Item);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsSmall
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                return this is Small;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            get
            {
                // Big has tag 0 and Small has tag 1; every comparison and equality check below
                // branches on this value first.
                return (this is Small) ? 1 : 0;
            }
        }

        [SpecialName]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Count, string>>(new PrintfFormat<FSharpFunc<Count, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // Formats with the F# %+A specifier, which prints the case name and, for Small, its
            // value.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Count, string>>(new PrintfFormat<FSharpFunc<Count, string>, Unit, string, string, Count>("%+A")).Invoke(this);
        }

        public int CompareTo(Count obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Only values of the same case go on to compare their contents; different
                    // cases are ordered by tag alone.
                    int num = this.Tag;
                    Count _obj = obj;
                    int tag = _obj.Tag;
                    if (num == tag)
                    {
                        if (this is Small)
                        {
                            var thiz = (Small)this;
                            var _obj2 = (Small)obj;
                            IComparer genericComparer = LanguagePrimitives.GenericComparer;
                            long item = thiz.item;
                            long item2 = _obj2.item;
                            // Turns two boolean tests into 1, -1 or 0; for example, items 3 and 7
                            // give 0 - 1 = -1.
                            return ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
                        }
                        return 0;
                    }
                    // Tag difference: Big against Small gives 0 - 1 = -1, and Small against Big
                    // gives 1.
                    return num - tag;
                }
                // A non-null value sorts after null.
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for an object of another type; null casts to
            // null and is handled by the typed overload.
            return this.CompareTo((Count)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The comparer argument is not consulted, so the result matches the typed CompareTo.
            Count count = (Count)obj;
            if (this != null)
            {
                if ((Count)obj != null)
                {
                    int num = this.Tag;
                    Count count2 = count;
                    int tag = count2.Tag;
                    if (num == tag)
                    {
                        if (this is Small)
                        {
                            var thiz = (Small)this;
                            var _obj = (Small)count;
                            long item = thiz.item;
                            long item2 = _obj.item;
                            return ((item < item2) ? -1 : ((item > item2) ? 1 : 0));
                        }
                        return 0;
                    }
                    return num - tag;
                }
                return 1;
            }
            if ((Count)obj != null)
            {
                return -1;
            }
            return 0;
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                if (this is Small)
                {
                    var thiz = (Small)this;
                    num = 1;
                    int num2 = -1640531527;
                    long item = thiz.item;
                    // Folds the high and low 32 bits of the long into one int before mixing; for
                    // example, item 5 contributes 5 ^ 0 = 5.
                    num = num2 + (((int)item ^ (int)(item >> 32)) + ((num << 6) + (num >> 2)));
                    return num;
                }
                // Reached only for Big, where it yields 0.
                return (this is Small) ? 1 : 0;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            // Hashes through the F# generic equality comparer, which the overload above never
            // reads.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                // Any object that is not a Count, null included, is unequal.
                if (!(obj is Count count))
                {
                    return false;
                }
                int num = this.Tag;
                Count count2 = count;
                int tag = count2.Tag;
                if (num == tag)
                {
                    if (this is Small)
                    {
                        var thiz = (Small)this;
                        var _obj = (Small)count;
                        // Two Small values are equal exactly when their items are equal.
                        return thiz.item == _obj.item;
                    }
                    // Two Big values are always equal.
                    return true;
                }
                return false;
            }
            return obj == null;
        }

        public bool Equals(Count obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = this.Tag;
                    Count _obj = obj;
                    int tag = _obj.Tag;
                    if (num == tag)
                    {
                        if (this is Small)
                        {
                            var thiz = (Small)this;
                            var _obj2 = (Small)obj;
                            return thiz.item == _obj2.item;
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        public sealed override bool Equals(object obj)
        {
            // Delegates to the typed Equals, so both overloads agree; other types give false.
            if (obj is Count count)
            {
                return this.Equals(count);
            }
            return false;
        }

        [Serializable]
        [SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(Count.BigDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _Big : Count
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal _Big() { }
        }

        [Serializable]
        [SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(Count.SmallDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Small : Count
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly long item;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Small(long item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long Item
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get
                {
                    return this.item;
                }
            }
        }

        [SpecialName]
        internal class BigDebugView
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Count._Big _obj;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public BigDebugView(Count._Big obj)
            {
                this._obj = obj;
            }
        }

        [SpecialName]
        internal class SmallDebugView
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Count.Small _obj;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SmallDebugView(Count.Small obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long Item
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute()]
                get
                {
                    return this._obj.item;
                }
            }
        }
    }

    [Serializable]
    internal sealed class ReactantShortage : OptimizedClosures.FSharpFunc<long, Count, bool>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReactantShortage() { }

        public override bool Invoke(long r, Count count)
        {
            if (!(count is Count.Small))
            {
                return false;
            }
            long item = ((Count.Small)count).item;
            return (int)r > (int)item;
        }

        /// <summary>
        /// The closure holds no state, so one shared instance serves every call.
        /// </summary>
        internal static readonly ReactantShortage Instance = new ReactantShortage();
    }

    [Serializable]
    internal sealed partial class CannotFire : FSharpFunc<Reaction, bool>
    {
        /// <summary>
        /// The state is captured once, so sink tests every reaction against the same counts.
        /// </summary>
        public FSharpList<Count> state;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal CannotFire(FSharpList<Count> state) {
            this.state = state;
        }

        public override bool Invoke(Reaction rxn)
        {
            return !canFire(this.state, rxn);
        }
    }

    /// <summary>
    /// The two counts mark two curried arguments, so F# callers can partially apply the state.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static bool canFire(FSharpList<Count> state, Reaction rxn)
    {
        // Pairs each reactant amount with the count at the same position, so the reactant list and
        // the state must line up species by species; List.exists2 throws if their lengths differ.
        // The reaction can fire when no reactant is short.
        return !ListModule.Exists2<long, Count>(ReactantShortage.Instance, rxn.reactants, state);
    }

    /// <summary>
    /// True when no reaction in the set can fire from this state, which makes the state a sink. An
    /// empty set gives true, because ForAll holds trivially.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static bool sink(FSharpSet<Reaction> reactions, FSharpList<Count> state)
    {
        return SetModule.ForAll<Reaction>(new CannotFire(state), reactions);
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    public static Random rand
    {
        get
        {
            return Startup.SinkPathFinderData.Random;
        }
    }

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static Reaction drawRandomValid(FSharpList<Count> state, Reaction[] arr)
    {
        // Rejection sampling: the caller must make sure at least one reaction in arr can fire, for
        // example by checking that sink is false, or the loop never ends. An empty arr makes
        // Next(0) return 0, and arr[0] then throws.
        while (true)
        {
            // Next(n) returns 0 to n - 1, so each reaction in the array is equally likely on each
            // draw.
            Reaction reaction = arr[rand.Next(arr.Length)];
            if (canFire(state, reaction))
            {
                return reaction;
            }
        }
    }

    [Serializable]
    internal sealed class IsConsumed : FSharpFunc<Tuple<int, Tuple<long, long, Count>>, bool>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IsConsumed() { }

        public override bool Invoke(Tuple<int, Tuple<long, long, Count>> tupledArg)
        {
            Tuple<long, long, Count> tuple = tupledArg.Item2;
            return tuple.Item1 > tuple.Item2;
        }

        internal static readonly IsConsumed Instance = new IsConsumed();
    }

    [Serializable]
    internal sealed class ConsumptionCond : FSharpFunc<Tuple<int, Tuple<long, long, Count>>, Cond>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ConsumptionCond() { }

        public override Cond Invoke(Tuple<int, Tuple<long, long, Count>> entry)
        {
            return new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Empty), Comparator.LTE);
        }

        internal static readonly ConsumptionCond Instance = new ConsumptionCond();
    }

    [Serializable]
    internal sealed class OtherIndex : FSharpFunc<Tuple<int, Tuple<long, long, Count>>, bool>
    {
        public int i;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal OtherIndex(int i) {
            this.i = i;
        }

        public override bool Invoke(Tuple<int, Tuple<long, long, Count>> tupledArg)
        {
            int j = tupledArg.Item1;
            return j != this.i;
        }
    }

    [Serializable]
    internal sealed class IndexCond : FSharpFunc<int, Cond>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IndexCond() { }

        public override Cond Invoke(int i)
        {
            return new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Empty), Comparator.LTE);
        }

        internal static readonly IndexCond Instance = new IndexCond();
    }

    [Serializable]
    internal sealed class ConsumptionDescriber : FSharpFunc<Tuple<int, Tuple<long, long, Count>>, string>
    {
        public FSharpList<Tuple<int, Tuple<long, long, Count>>> consumptionAmounts;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ConsumptionDescriber(FSharpList<Tuple<int, Tuple<long, long, Count>>> consumptionAmounts) {
            this.consumptionAmounts = consumptionAmounts;
        }

        public override string Invoke(Tuple<int, Tuple<long, long, Count>> entry)
        {
            long consumed = entry.Item2.Item1;
            int species = entry.Item1;
            // For species 1 among consumed species 0, 1 and 3, the filter leaves 0 and 3, which
            // gives two conditions.
            FSharpList<Cond> conds = ListModule.Map(ConsumptionCond.Instance, ListModule.Filter(new OtherIndex(species), this.consumptionAmounts));
            // The range runs from 0 to consumed inclusive, so it has consumed + 1 entries. For
            // example, a reactant amount of 2 gives indices 0, 1 and 2, which is three conditions.
            FSharpList<Cond> countConds = ListModule.Map(IndexCond.Instance, SeqModule.ToList(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, (int)consumed))));
            return "";
        }
    }

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static FSharpList<string> applyReaction(Reaction reaction, FSharpList<Count> state)
    {
        // Zip3 needs reactants, products and state of equal length and throws otherwise. Indexed
        // numbers the species from 0 before the filter runs, so the kept indices still point to
        // positions in the full state.
        FSharpList<Tuple<int, Tuple<long, long, Count>>> consumed = ListModule.Filter(IsConsumed.Instance, ListModule.Indexed(ListModule.Zip3(reaction.reactants, reaction.products, state)));
        // The same consumed list is both mapped over and captured by the describer, so the result
        // has one string per net-consumed species, in species order.
        return ListModule.Map(new ConsumptionDescriber(consumed), consumed);
    }
}

namespace Startup
{
    /// <summary>
    /// Holds the shared Random; its fixed seed makes the sequence of draws repeat on every run.
    /// </summary>
    internal static class SinkPathFinderData
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Random Random = new Random(69);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int init = 0;
    }
}
