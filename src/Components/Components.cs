/*
 * Defines the value types for reaction-network components: weighted species terms, conditions
 * built from them, invariants, species records and the component itself. Comparison types define
 * CompareTo, and most also override Equals and GetHashCode on the same fields, so instances can
 * sit in FSharpSets and nested sets of conditions order consistently. A Component bundles a
 * reaction set with goal, invariant and terminal condition sets, bounds, and optionally the two
 * components it was composed from.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Reactions;

public static partial class Components
{
    // These types sit inside FSharpSets, which order their elements, so each compares field by
    // field. species -1 marks the constant term.
    public class SpeciesScale : IComparable{
        public BigInteger mul;
        public int species;

        public SpeciesScale(BigInteger mul_, int species_){
            mul = mul_;
            species = species_;
        }

        /// <summary>
        /// Orders by multiplier first and then by species, so (2,5) sorts before (3,0) because 2
        /// &lt; 3, and (2,1) before (2,5).
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = (SpeciesScale)obj;
            int c = mul.CompareTo(other.mul);
            return c != 0 ? c : species.CompareTo(other.species);
        }

        /// <summary>
        /// Equality is defined through CompareTo, so two instances are equal exactly when they sort
        /// to the same place, and a set treats them as one element.
        /// </summary>
        public override bool Equals(object obj) => obj is SpeciesScale && CompareTo(obj) == 0;

        /// <summary>
        /// Hashes the same two fields CompareTo looks at, which keeps hashing consistent with
        /// Equals.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(mul, species);

        public override string ToString()
        {
            return "(" + mul + "," + species + ")";
        }
    }

    /// <summary>
    /// Where a term reads its count: Reach (Tag 0) is the state reached, Init (Tag 1) the start.
    /// </summary>
    public sealed class StartEnd : IComparable{
        public readonly int Tag;
        /// <summary>
        /// With a private constructor, Reach and Init are the only instances, so the default
        /// reference equality already matches comparison by Tag.
        /// </summary>
        private StartEnd(int tag) { Tag = tag; }
        public static readonly StartEnd Reach = new StartEnd(0);
        public static readonly StartEnd Init = new StartEnd(1);
        public int CompareTo(object obj) => Tag.CompareTo(((StartEnd)obj).Tag);
    }

    /// <summary>
    /// Eq (Tag 0) renders as "=", LTE (Tag 1) as "≤".
    /// </summary>
    public sealed class Comparator : IComparable{
        public readonly int Tag;
        private Comparator(int tag) { Tag = tag; }
        public static readonly Comparator Eq = new Comparator(0);
        public static readonly Comparator LTE = new Comparator(1);
        public int CompareTo(object obj) => Tag.CompareTo(((Comparator)obj).Tag);
    }

    /// <summary>
    /// One weighted term of a condition; a modulo of 0 means the term is not taken modulo anything.
    /// </summary>
    public class CondTerm : IComparable{
        public SpeciesScale scale;
        public StartEnd startEnd;
        public int modulo;

        public CondTerm(SpeciesScale scale_, StartEnd startEnd_, int modulo_){
            scale = scale_;
            startEnd = startEnd_;
            modulo = modulo_;
        }

        public int CompareTo(object obj)
        {
            var other = (CondTerm)obj;
            int c = scale.CompareTo(other.scale);
            // The tie-break order is scale, then start or end, then modulo.
            if (c == 0) c = startEnd.CompareTo(other.startEnd);
            return c != 0 ? c : modulo.CompareTo(other.modulo);
        }

        public override bool Equals(object obj) => obj is CondTerm && CompareTo(obj) == 0;

        /// <summary>
        /// Hashes startEnd by its Tag because StartEnd does not override GetHashCode.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(scale, startEnd.Tag, modulo);
    }

    /// <summary>
    /// The sum of the terms compared with 0.
    /// </summary>
    public class Cond : IComparable{
        public FSharpSet<CondTerm> terms;
        public Comparator comp;

        public Cond(FSharpSet<CondTerm> terms_, Comparator comp_){
            terms = terms_;
            comp = comp_;
        }

        public int CompareTo(object obj)
        {
            var other = (Cond)obj;
            // Sets compare element by element through CondTerm.CompareTo, so condition sets order
            // structurally before the comparator breaks ties.
            int c = ((IComparable)terms).CompareTo(other.terms);
            return c != 0 ? c : comp.CompareTo(other.comp);
        }

        public override bool Equals(object obj) => obj is Cond && CompareTo(obj) == 0;

        public override int GetHashCode() => HashCode.Combine(terms, comp.Tag);
    }

    /// <summary>
    /// Holds an ordered list rather than a set and defines no comparison, so invariants are not
    /// kept in sets here.
    /// </summary>
    public class Invariant{
        public List<SpeciesScale> terms;
        public int reach;


        public Invariant(List<SpeciesScale> terms_, int reach_)
        {
            terms = terms_;
            reach = reach_;
        }

        public override string ToString()
        {
            // For terms (2,0) and (1,-1) with reach 3, this yields "Invariant.mk [(2,0); (1,-1)]
            // 3".
            return "Invariant.mk [" + stringify_util.unle_terms(terms) + "] " + reach;
        }
    }

    public class Species{
        public BigInteger count;
        public int scale;
        public bool invarExempt;
        public Species(BigInteger count_, int scale_, bool invarExempt_)
        {
            count = count_;
            scale = scale_;
            invarExempt = invarExempt_;
        }

        public override string ToString()
        {
            // Renders as a tuple such as "(5,1,False)".
            return "(" + count + "," + scale + "," + invarExempt + ")";
        }

    }



    public class Component{
        public string name;
        public FSharpSet<Reaction> reactions;
        // Each goal and invariant holds pre-conditions, post-conditions and a flag.
        public FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>> invariants, goals;
        /// <summary>
        /// Pairs a set of conditions with an ordered list of reactions.
        /// </summary>
        public FSharpSet<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>> terminal;
        /// <summary>
        /// Each bound is a set of weighted species terms, kept in list order.
        /// </summary>
        public FSharpList<FSharpSet<SpeciesScale>> bounds;
        // The two parts of a composition; null for a base component.
        public FSharpOption<Tuple<Component, Component>> children;
        public Component(string name_, FSharpSet<Reaction> reactions_, FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>> invariants_, FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>> goals_, FSharpSet<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>> terminal_, FSharpList<FSharpSet<SpeciesScale>> bounds_, FSharpOption<Tuple<Component, Component>> children_)
        {
            name = name_;
            reactions = reactions_;
            invariants = invariants_;
            goals = goals_;
            terminal = terminal_;
            bounds = bounds_;
            children = children_;
        }
    }

}

public static class stringify_util
{
    /// <summary>
    /// Joins each term's ToString with "; ", so an empty sequence gives an empty string and a
    /// single term has no separator.
    /// </summary>
    public static string unle_terms(IEnumerable<Components.SpeciesScale> terms)
    {
        return string.Join("; ", terms);
    }
}
