using System;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;
using static Components;
using stochLang;

public class ProofTextTests
{
    static CondTerm Term(int mul, int species, StartEnd at, int modulo = 0) => new CondTerm(new SpeciesScale(mul, species), at, modulo);

    static Cond C(Comparator comp, params CondTerm[] terms) => new Cond(new FSharpSet<CondTerm>(terms), comp);

    static Component Comp(string network) =>
        new Component("c", CrnParse.evaluate(network).reactions, SetModule.Empty<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(),
            SetModule.Empty<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(), SetModule.Empty<Tuple<FSharpSet<Cond>, FSharpList<Reactions.Reaction>>>(),
            FSharpList<FSharpSet<SpeciesScale>>.Empty, null);

    [Fact]
    public void ConditionsSplitTermsBySign()
    {
        Assert.Equal("ns!0*2≤ms!1*3", Result.condString("ns", "ms", C(Comparator.LTE, Term(2, 0, StartEnd.Reach), Term(-3, 1, StartEnd.Init))));
        Assert.Equal("0 = ms!1*3", Result.condString("ns", "ms", C(Comparator.Eq, Term(-3, 1, StartEnd.Init))));
        Assert.Equal("ns!0*1 mod 2 = 0", Result.condString("ns", "ms", C(Comparator.Eq, Term(1, 0, StartEnd.Reach, 2))));
        Assert.Equal("True", Result.condString("ns", "ms", C(Comparator.LTE)));
        Assert.Equal("ms!0*1≤1*7", Result.condString("ns", "ms", C(Comparator.LTE, Term(1, 0, StartEnd.Init), Term(-7, -1, StartEnd.Init))));
    }

    [Fact]
    public void GoalsAreConjunctionsClosedByTheirMethod()
    {
        var pre = new FSharpSet<Cond>(new[] { C(Comparator.LTE, Term(1, 0, StartEnd.Init)), C(Comparator.Eq, Term(1, 1, StartEnd.Init)) });
        var post = new FSharpSet<Cond>(new[] { C(Comparator.Eq, Term(1, 0, StartEnd.Reach, 2)) });

        Assert.Equal("(ms!0*1 ≤ 0 ∧ ms!1*1 = 0 ⟶ ns!0*1 mod 2 = 0)", Result.goalString("ns", "ms", pre, post, false));
        Assert.Equal("(True ⟶ True)", Result.goalString("ns", "ms", SetModule.Empty<Cond>(), SetModule.Empty<Cond>(), true));
        var comp = Comp("A -> B");
        Assert.Equal("by presburger", Result.proofMethod(comp, pre, post, false));
        Assert.Equal("by fastforce", Result.proofMethod(comp, pre, pre, false));
    }

    [Fact]
    public void SpeciesAreSortedByWhatTheReactionsDoToThem()
    {
        // A is used up, B made and used up, C never lowered and raised by both reactions.
        var comp = Comp("A -> B + C\nB + C -> C + C");

        Assert.Equal("i=0∨i=1", Direct.include_cond("∨", "=", Direct.depends, comp));
        Assert.Equal("i≠2", Direct.exclude_cond("∧", "≠", Direct.depends, comp));
        Assert.Equal("i=0∨i=1", Direct.include_cond("∨", "=", Direct.effects, comp));
        Assert.Equal("i≠0∧i≠1", Direct.exclude_cond("∧", "≠", Direct.monoIncr, comp));
        Assert.Equal("rs!2≤ps!2", Direct.mono_rs_lte_ps(comp));
        Assert.Equal("False", Direct.exclude_cond("∧", "≠", (c, i) => true, comp));
        Assert.Equal("", Direct.include_cond("∨", "=", (c, i) => false, comp));
    }

    [Fact]
    public void StartStatesLeaveOutUnknownCounts()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        Prover.proveHelper(dir, ListModule.OfSeq(new[] { -1, 0, 3 }), 3);

        Assert.Contains("\"start_states = {Valid xs | xs. length xs = 3 ∧ xs!1=0∧xs!2=3}\"", File.ReadAllText($"{dir}/helper.thy"));
    }
}
