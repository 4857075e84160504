/*
 * Renders a component's goals as formula text. Each Cond becomes a linear relation over species
 * counts, named through the reach or init value. Sets of conditions become conjunctions, and each
 * goal becomes a PRE ⟶ POST implication. resultCases emits one labelled "have" step per goal,
 * choosing the proof method by whether any term carries a modulus. reach and init are generic and
 * are only interpolated into the strings.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Components;
using static Helper;
using System.Numerics;

public static partial class Result
{
    internal static string modSuffix(CondTerm term)
    {
        int modulo = term.modulo;
        // A modulo of 0 means the term has no modulus and gets no suffix. Any other value, such as
        // 3, appends " mod 3".
        switch (modulo)
        {
            case 0:
                return "";
            default:
                return $" mod {modulo}";
        }
    }

    /// <summary>
    /// Picks the list a term reads its count from: Reach reads from reach, Init from init.
    /// A negative species index marks a constant term and renders as "1".
    /// </summary>
    internal static string termValue<a>(a reach, a init, CondTerm term)
    {
        int species = term.scale.species;
        if (species < 0)
        {
            return "1";
        }
        else
        {

            a state;
            if (term.startEnd == StartEnd.Reach)
            {
                state = reach;
            }
            else
            {
                state = init;
            }
            // For example, a Reach term for species 2 with reach rendering as "ys" gives "ys!2".
            return $"{state}!{species}";
        }

    }
    /// <summary>
    /// Terms are split by the sign of their coefficient. Negative ones move to the right side with
    /// the coefficient negated, so no subtraction appears. Terms with coefficient 0 fall into
    /// neither set and vanish. For {species 0 × 2, species 1 × -3} under LTE, read from reach "r",
    /// the result is "r!0*2≤r!1*3". A modulus suffix follows the coefficient, as in "r!0*2 mod 5".
    /// </summary>
    public static string condString<a>(a reach, a init, Cond cond)
    {
        FSharpSet<CondTerm> positive = SetModule.Filter<CondTerm>(FuncConvert.FromFunc<CondTerm, bool>((term) => (term.scale.mul > 0)), cond.terms);
        FSharpSet<CondTerm> negative = SetModule.Filter<CondTerm>(FuncConvert.FromFunc<CondTerm, bool>((term) => (term.scale.mul < 0)), cond.terms);
        string lhs = buildString<CondTerm>(positive, "+", FuncConvert.FromFunc<CondTerm, string>((term) => $"{termValue(reach, init, term)}*{term.scale.mul}{modSuffix(term)}"));
        string rhs = buildString<CondTerm>(negative, "+", FuncConvert.FromFunc<CondTerm, string>((term) => $"{termValue(reach, init, term)}*{term.scale.mul * -1}{modSuffix(term)}"));
        string relation = ((cond.comp == Comparator.LTE) ? "≤" : "=");
        // An empty side is written as 0, and when both sides are empty the condition reads True.
        // Only the two-sided form is written without spaces around the relation.
        if (string.Equals(lhs, ""))
        {
            if (string.Equals(rhs, ""))
            {
                return "True";
            }

            return $"0 {relation} {rhs}";
        }

        if (string.Equals(rhs, ""))
        {
            return $"{lhs} {relation} 0";
        }

        return $"{lhs}{relation}{rhs}";
    }

    /// <summary>
    /// One goal as "(PRE ⟶ POST)"; each side is a conjunction, and an empty side reads True.
    /// </summary>
    public static string goalString<a, b>(a reach, a init, FSharpSet<Cond> pre, FSharpSet<Cond> post, b flag)
    {
        return $"({condStrings(reach, init, pre)} ⟶ {condStrings(reach, init, post)})";
    }

    /// <summary>
    /// A goal with a term taken modulo something needs presburger; the others close by fastforce.
    /// </summary>
    public static string proofMethod(Component comp, FSharpSet<Cond> pre, FSharpSet<Cond> post, bool flag)
    {
        // pre + post is the set union. One term with a nonzero modulo anywhere in either set is
        // enough to select presburger.
        bool modular = (pre + post).Any(cond => cond.terms.Any(term => term.modulo != 0));
        return modular ? "by presburger" : "by fastforce";
    }

    public static string condStrings<a>(a reach, a init, FSharpSet<Cond> conds)
    {
        // An empty set of conditions is the empty conjunction, so it renders as True.
        int num = SetModule.Count<Cond>(conds);

        if (num == 0)
            return "True";
        else
            return buildString<Cond>(conds, " ∧ ", FuncConvert.FromFunc<Cond, string>((cond) => (condString(reach, init, cond))));
    }

    public static string results<a>(Component comp, a reach, a init)
    {
        // Each goal tuple is (pre, post, flag). The rendered implications are joined with "∧".
        return buildString<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(comp.goals, "∧", FuncConvert.FromFunc<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>, string>((tupledArg) => (goalString(reach, init, tupledArg.Item1, tupledArg.Item2, tupledArg.Item3))));
    }


    public static string resultCaseNames(Component comp)
    {
        // Produces one label per goal, c0 through c(n-1) separated by spaces. For three goals this
        // gives "c0 c1 c2", the same labels resultCases assigns.
        return buildString<int>(Enumerable.ToList(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, SetModule.Count(comp.goals) - 1))), " ", FuncConvert.FromFunc<int, string>((i) => $"c{i}"));
    }

    public static string resultCases<a>(Component comp, a reach, a init)
    {
        // The set is listed so it can be zipped with the range 0..count-1. Both have count
        // elements, so every goal gets exactly one label.
        FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>> list = SetModule.ToList(comp.goals);
        // Each goal yields a "have cN:" line stating its implication, followed by a "using" line
        // that names the shared facts and ends with the chosen proof method.
        return buildString(ListModule.Zip(ListModule.OfSeq(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, SetModule.Count(comp.goals) - 1))), list), "", FuncConvert.FromFunc<Tuple<int, Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>, string>((tupledArg) => $"\r\n    have {$"c{tupledArg.Item1}"}: \"{goalString(reach, init, tupledArg.Item2.Item1, tupledArg.Item2.Item2, tupledArg.Item2.Item3)}\"\r\n        using hyp ns_len terminal invar0 mod_less nat_mult_1_right {proofMethod(comp, tupledArg.Item2.Item1, tupledArg.Item2.Item2, tupledArg.Item2.Item3)}\r\n        "));
    }
}
