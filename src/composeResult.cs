/*
 * Builds proof-script text about a component's molecule counts and goals, each string assembled by
 * Helper.buildString from a list, a separator and a per-item formatter. zeros, compUnaffected and
 * compUnaffectedAndKnown produce conjunctions of equalities over molecule indices, skipping counts
 * marked -1 or indices that Direct.effects reports as touched. resultsByCase emits one numbered
 * step g{i} per goal, and resultsByCaseNames lists the matching names, so both must number
 * comp.goals the same way.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using stochLang;

static class ComposeResult {

    /// <summary>
    /// Pairs each count with its index and drops entries equal to -1. For initialCounts [3; -1; 0]
    /// the kept pairs are (0, 3) and (2, 0), formatted as init!0 = 3 and init!2 = 0 with " ∧ " as
    /// the separator.
    /// </summary>
    public static string zeros<a>(FSharpList<int> initialCounts, a init) 
        => Helper.buildString<Tuple<int, int>>(
            ListModule.Filter<Tuple<int, int>>(FSharpFunc<Tuple<int, int>, bool>.FromConverter((count) => {
                var i = count.Item1;
                var v = count.Item2;

                return v != -1;
            }), ListModule.Indexed<int>(initialCounts)), " ∧ ", FSharpFunc<Tuple<int, int>, string>.FromConverter(count => { var i = count.Item1; var v = count.Item2; return $"{init}!{i} = {v}"; }));

    /// <summary>
    /// Covers indices 0 to mol_num(comp) - 1 that comp does not affect, stating each keeps its
    /// initial value. When no index qualifies, including when mol_num is 0 and the range is empty,
    /// the built text is empty and True is returned instead, so the result can still be used as a
    /// formula.
    /// </summary>
    public static string compUnaffected<a, b>(Components.Component comp, a reach, b init) {
        var str = Helper.buildString<int>(
        ListModule.Filter<int>((FSharpFunc<int, bool>.FromConverter(i => !Direct.effects(comp, i))), SeqModule.ToList<int>(
                                   Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, Start.mol_num(comp) - 1)))), "∧", FSharpFunc<int, string>.FromConverter(i => $"{reach}!{i}={init}!{i}"));
        if (str.Equals(""))
        {
          return "True";
        }
        return str;
    }

    /// <summary>
    /// Like compUnaffected, but equates reach!i to the known starting count, so indices whose count
    /// is -1 are also skipped. Seq.zip stops at the shorter input, so counts past mol_num(comp) are
    /// ignored.
    /// </summary>
    public static string compUnaffectedAndKnown<a>(FSharpList<int> initialCounts, Components.Component comp, a reach) {
        var str = Helper.buildString<Tuple<int, int>>(
          SeqModule.Filter<Tuple<int, int>>((FSharpFunc<Tuple<int, int>, bool>.FromConverter(count => 
          {

            int i = count.Item1, v0 = count.Item2;

            return  !Direct.effects(comp, i) && v0 != -1;
          })), SeqModule.Zip<int, int>(SeqModule.ToList<int>(
                                   Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, Start.mol_num(comp) - 1))), initialCounts)), "∧", FSharpFunc<Tuple<int, int>, string>.FromConverter(count => 
                                                               {
                                                                int i = count.Item1, v0 = count.Item2;


                                                                       return $"{reach}!{i}={v0}";}));
        if (str.Equals(""))
        {
          return "True";
        }
        return str;
    }

    public static string resultsByCaseNames(Components.Component comp) 
        => Helper.buildString<int>(SeqModule.ToList<int>(
                        Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, SetModule.Count<System.Tuple<Microsoft.FSharp.Collections.FSharpSet<Components.Cond>, Microsoft.FSharp.Collections.FSharpSet<Components.Cond>, bool>>(comp.goals) - 1))), " ", FSharpFunc<int, string>.FromConverter(i => $"g{i}")); 

    public static string resultByCase<a, b, c>(a reach, a init, b i,
        Tuple<FSharpSet<Components.Cond>, FSharpSet<Components.Cond>, c> goal) 
        => $"\r\n    have g{i}: \"{Result.goalString(reach, init, goal.Item1, goal.Item2, goal.Item3)}\"" +
           "\r\n        using qsv qsv0 mzro nsv nochange by fastforce";
    
    public static string resultsByCase<a>(Components.Component comp, a reach, a init) {
        // SetModule.ToList yields the goals in the set's sorted order, and zipping with 0 to count
        // - 1 numbers them the same way resultsByCaseNames does. The separator is empty because
        // each step from resultByCase starts with its own line break.
        var goals = SetModule.ToList(comp.goals);
        return Helper.buildString<Tuple<int, Tuple<FSharpSet<Components.Cond>, FSharpSet<Components.Cond>, bool>>>(
                                ListModule.Zip<int, Tuple<FSharpSet<Components.Cond>, FSharpSet<Components.Cond>, bool>>(SeqModule.ToList<int>(
                        Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, SetModule.Count<System.Tuple<Microsoft.FSharp.Collections.FSharpSet<Components.Cond>, Microsoft.FSharp.Collections.FSharpSet<Components.Cond>, bool>>(comp.goals) - 1))), goals), "", FSharpFunc<Tuple<int, Tuple<FSharpSet<Components.Cond>, FSharpSet<Components.Cond>, bool>>, string>.FromConverter((indexed) =>
        {
            int goal = indexed.Item1; 
            var item = indexed.Item2;
            return ComposeResult.resultByCase(reach, init, goal, item);
        }));
    }
}
