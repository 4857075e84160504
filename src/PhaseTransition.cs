/*
 * Builds a chemical reaction network in which Z0 is halved step by step down a chain of species,
 * and assembles the components and goals that Prover.prove is asked to check for it. rxnSpec
 * writes the network as text. proveFull parses that text and builds one ladderComp rung per
 * halving step plus a phase component for the last species. It folds the rungs with ladderCompose
 * into ever larger compositions, and phaseCompose then joins the full ladder with the phase
 * component. The summaries match the code if each condition compares the sum of its scaled terms
 * with zero, species index -1 stands for the constant 1, and Init and Reach mean at start and at
 * the end.
 */
using System;
using System.Linq;
using System.Numerics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Goal = System.Tuple<Microsoft.FSharp.Collections.FSharpSet<Components.Cond>, Microsoft.FSharp.Collections.FSharpSet<Components.Cond>, bool>;
using StartCase = System.Tuple<Microsoft.FSharp.Collections.FSharpSet<Components.Cond>, Microsoft.FSharp.Collections.FSharpList<Reactions.Reaction>>;

public static partial class PhaseTransition
{
    /// <summary>
    /// Wraps one scaled species in a condition term; depth is passed through untouched, and this
    /// code only ever uses 0 or 2 for it.
    /// </summary>
    private static Components.CondTerm term(BigInteger scale, int species, Components.StartEnd at, int depth) =>
        new Components.CondTerm(new Components.SpeciesScale(scale, species), at, depth);

    /// <summary>
    /// The terms go into an F# set, so two identical terms given in one call would collapse into
    /// one.
    /// </summary>
    private static Components.Cond cond(Components.Comparator comparator, params Components.CondTerm[] terms) =>
        new Components.Cond(new FSharpSet<Components.CondTerm>(terms), comparator);

    private static FSharpSet<T> setOf<T>(params T[] items) => new FSharpSet<T>(items);

    /// <summary>
    /// Inclusive range from..to, empty when to &lt; from: rangeList(2, 4) gives [2; 3; 4] and
    /// rangeList(0, -1) gives an empty list, which is how m = 0 yields no blue rungs.
    /// </summary>
    private static FSharpList<int> rangeList(int from, int to) =>
        SeqModule.ToList(Enumerable.Range(from, Math.Max(0, to - from + 1)));

    public static string rxnSpec(int m, int n)
    {
        // Worked case m = 1, n = 2: the text holds Z0 + Z0 -> Z1 + B, then Z1 + Z1 -> Z2 + R, then
        // B + R -> R + R, Z2 + Z2 -> Z2 + R and R + Z2 -> B + Z2.
        return "Z0 = 4\r\n\r\n" +
            Helper.buildString(rangeList(0, m - 1), "\n", FSharpFunc<int, string>.FromConverter(i => $"Z{i} + Z{i} -> Z{i + 1} + B")) + "\r\n\r\n" +
            Helper.buildString(rangeList(m, n - 1), "\n", FSharpFunc<int, string>.FromConverter(i => $"Z{i} + Z{i} -> Z{i + 1} + R")) + "\r\n\r\n" +
            "B + R -> R + R\r\n" +
            $"Z{n} + Z{n} -> Z{n} + R\r\nR + Z{n} -> B + Z{n}";
    }

    /// <summary>
    /// Component for rung i when composing a ladder.
    /// </summary>
    public static Components.Component ladderComp(string color, Reactions.Network network, FSharpFunc<string, int> mol, int i)
    {
        // A rung only keeps reactions with exactly two Zi reactants; in the rxnSpec network that
        // is the single Zi + Zi -> Z{i+1} + color, where color is B or R as passed.
        var zi = mol.Invoke($"Z{i}");
        var zNext = mol.Invoke($"Z{i + 1}");
        var c = mol.Invoke(color);
        // The first two invariants say the Zi used up equals twice the gain in Z{i+1} and twice
        // the gain in color, since each firing takes two Zi and gives one of each; the last says
        // Zi never grows.
        var init = Components.StartEnd.Init;
        var reach = Components.StartEnd.Reach;

        // The goals split on the depth-2 Zi term being 0 or 1; in the second, -Zi + 1 + 2·ΔZ{i+1}
        // = 0, so a start of 5 Zi ends with 2 more Z{i+1} and 2 more color. Terminal lists the
        // rung's reaction again. Bounds pair color, and also Z{i+1}, with Zi, and leave every
        // other species alone.
        return new Components.Component(

        /*name : */$"component_{i}",

        /*reactions : */SetModule.Filter(FSharpFunc<Reactions.Reaction, bool>.FromConverter(x => ListModule.Item(zi, x.reactants) == 2L), network.reactions),

        /*invariants : */setOf(
            new Goal(setOf<Components.Cond>(), setOf(cond(Components.Comparator.Eq,
                term(1, zi, init, 0), term(-2, zNext, reach, 0), term(-1, zi, reach, 0), term(2, zNext, init, 0))), false),
            new Goal(setOf<Components.Cond>(), setOf(cond(Components.Comparator.Eq,
                term(1, zi, init, 0), term(-2, c, reach, 0), term(-1, zi, reach, 0), term(2, c, init, 0))), false),
            new Goal(setOf<Components.Cond>(), setOf(cond(Components.Comparator.Eq,
                term(1, zi, init, 2), term(-1, zi, reach, 2))), false),
            new Goal(setOf<Components.Cond>(), setOf(cond(Components.Comparator.LTE,
                term(1, zi, reach, 0), term(-1, zi, init, 0))), false)),

        /*goals : */setOf(
            new Goal(
                setOf(cond(Components.Comparator.Eq, term(1, zi, init, 2))),
                setOf(
                    cond(Components.Comparator.Eq, term(-1, zi, init, 0), term(2, zNext, reach, 0), term(-2, zNext, init, 0)),
                    cond(Components.Comparator.Eq, term(-1, zi, init, 0), term(2, c, reach, 0), term(-2, c, init, 0))),
                false),
            new Goal(
                setOf(cond(Components.Comparator.Eq, term(1, zi, init, 2), term(-1, -1, init, 0))),
                setOf(
                    cond(Components.Comparator.Eq, term(-1, zi, init, 0), term(1, -1, init, 0), term(2, zNext, reach, 0), term(-2, zNext, init, 0)),
                    cond(Components.Comparator.Eq, term(-1, zi, init, 0), term(1, -1, init, 0), term(2, c, reach, 0), term(-2, c, init, 0))),
                false)),

        /*terminal : */setOf(new StartCase(SetModule.Empty<Components.Cond>(),
            SetModule.ToList(SetModule.Filter(FSharpFunc<Reactions.Reaction, bool>.FromConverter(x => ListModule.Item(zi, x.reactants) == 2L), network.reactions)))),

        /*bounds : */ListModule.Map(FSharpFunc<int, FSharpSet<Components.SpeciesScale>>.FromConverter(idx =>
            idx == c ? setOf(new Components.SpeciesScale(1, c), new Components.SpeciesScale(1, zi))
            : idx == zNext ? setOf(new Components.SpeciesScale(1, zNext), new Components.SpeciesScale(1, zi))
            : setOf(new Components.SpeciesScale(1, idx))),
            rangeList(0, network.names.Length - 1)),

        FSharpOption<Tuple<Components.Component, Components.Component>>.None);
    }

    /// <summary>
    /// The phase component keeps reactions with exactly one R reactant or two Zn reactants: from
    /// rxnSpec these are B + R -&gt; R + R, Zn + Zn -&gt; Zn + R and R + Zn -&gt; B + Zn. The
    /// Z{n-1} pair reaction has neither, so it stays in the ladder. The type T only shapes the Zn
    /// and component names.
    /// </summary>
    public static Components.Component phase<T>(T n, Reactions.Network network, FSharpFunc<string, int> mol)
    {
        var zn = mol.Invoke($"Z{n}");
        var r = mol.Invoke("R");
        var b = mol.Invoke("B");
        // Invariants below: Zn stays at least 1 once it is, R + B never drops, with no Zn R never
        // grows, and Zn never grows. R + B + Zn is conserved, as each of the three reactions keeps
        // that sum; for example, Zn + Zn -> Zn + R trades one Zn for one R.
        var init = Components.StartEnd.Init;
        var reach = Components.StartEnd.Reach;

        // Goals: with no Zn and both B and R present, B is driven to 0 and R stays at least 1;
        // with no Zn and no R, R stays 0 and B at least 1 (the only goal flagged true); with Zn
        // and B present, the end has R = 0 and B at least 1. Terminal lists Zn-pair reactions,
        // then single-B ones, then single-Zn ones.
        return new Components.Component(

        /*name : */$"component_{n}",

        /*reactions : */SetModule.Filter(FSharpFunc<Reactions.Reaction, bool>.FromConverter(x =>
            ListModule.Item(r, x.reactants) == 1L || ListModule.Item(zn, x.reactants) == 2L), network.reactions),

        /*invariants : */setOf(
            new Goal(
                setOf(cond(Components.Comparator.LTE, term(-1, zn, init, 0), term(1, -1, reach, 0))),
                setOf(cond(Components.Comparator.LTE, term(-1, zn, reach, 0), term(1, -1, reach, 0))),
                false),
            new Goal(setOf<Components.Cond>(),
                setOf(cond(Components.Comparator.LTE, term(-1, r, reach, 0), term(1, r, init, 0), term(-1, b, reach, 0), term(1, b, init, 0))),
                false),
            new Goal(
                setOf(cond(Components.Comparator.Eq, term(1, zn, init, 0))),
                setOf(cond(Components.Comparator.LTE, term(-1, r, reach, 0), term(1, r, init, 0))),
                false),
            new Goal(setOf<Components.Cond>(),
                setOf(cond(Components.Comparator.LTE, term(-1, zn, init, 0), term(1, zn, reach, 0))),
                false),
            new Goal(setOf<Components.Cond>(),
                setOf(cond(Components.Comparator.Eq,
                    term(1, r, reach, 0), term(1, b, reach, 0), term(1, zn, reach, 0),
                    term(-1, r, init, 0), term(-1, b, init, 0), term(-1, zn, init, 0))),
                false)),

        /*goals : */setOf(
            new Goal(
                setOf(
                    cond(Components.Comparator.Eq, term(1, zn, init, 0)),
                    cond(Components.Comparator.LTE, term(-1, b, init, 0), term(1, -1, init, 0)),
                    cond(Components.Comparator.LTE, term(-1, r, init, 0), term(1, -1, init, 0))),
                setOf(
                    cond(Components.Comparator.Eq, term(1, b, reach, 0)),
                    cond(Components.Comparator.LTE, term(-1, r, reach, 0), term(1, -1, init, 0))),
                false),
            new Goal(
                setOf(
                    cond(Components.Comparator.Eq, term(1, zn, init, 0)),
                    cond(Components.Comparator.LTE, term(-1, b, init, 0), term(1, -1, init, 0)),
                    cond(Components.Comparator.Eq, term(-1, r, init, 0))),
                setOf(
                    cond(Components.Comparator.Eq, term(1, r, reach, 0)),
                    cond(Components.Comparator.LTE, term(-1, b, reach, 0), term(1, -1, init, 0))),
                true),
            new Goal(
                setOf(
                    cond(Components.Comparator.LTE, term(-1, zn, init, 0), term(1, -1, init, 0)),
                    cond(Components.Comparator.LTE, term(-1, b, init, 0), term(1, -1, init, 0))),
                setOf(
                    cond(Components.Comparator.Eq, term(1, r, reach, 0)),
                    cond(Components.Comparator.LTE, term(-1, b, reach, 0), term(1, -1, init, 0))),
                false)),

        /*terminal : */setOf(new StartCase(SetModule.Empty<Components.Cond>(),
            ListModule.Append(
                SetModule.ToList(SetModule.Filter(FSharpFunc<Reactions.Reaction, bool>.FromConverter(x => ListModule.Item(zn, x.reactants) == 2L), network.reactions)),
                ListModule.Append(
                    SetModule.ToList(SetModule.Filter(FSharpFunc<Reactions.Reaction, bool>.FromConverter(x => ListModule.Item(b, x.reactants) == 1L), network.reactions)),
                    SetModule.ToList(SetModule.Filter(FSharpFunc<Reactions.Reaction, bool>.FromConverter(x => ListModule.Item(zn, x.reactants) == 1L), network.reactions)))))),

        /*bounds : */ListModule.Map(FSharpFunc<int, FSharpSet<Components.SpeciesScale>>.FromConverter(i =>
            (i == b || i == r) ? setOf(new Components.SpeciesScale(1, r), new Components.SpeciesScale(1, b), new Components.SpeciesScale(1, zn))
            : setOf(new Components.SpeciesScale(1, i))),
            rangeList(0, network.names.Length - 1)),

        FSharpOption<Tuple<Components.Component, Components.Component>>.None);
    }

    /// <summary>
    /// One fold step over the rungs; the head of compositions is the latest entry. An empty list
    /// becomes the rung alone. Otherwise the head and rung i are composed, carrying goals and the
    /// halving goal of rung i: 2^(i+1)·Z{i+1} at reach ≤ Z0 at start ≤ 2^(i+1)·Z{i+1} + 2^(i+1) - 1.
    /// </summary>
    public static FSharpList<Components.Component> ladderCompose<T>(T network, FSharpFunc<string, int> mol, FSharpSet<Goal> goals, FSharpList<Components.Component> compositions, int i, Components.Component rung)
    {
        // An empty list means this is the first rung folded in, which enters alone and gets no
        // halving goal.
        if (compositions.IsEmpty)
        {
            return FSharpList<Components.Component>.Cons(rung, compositions);
        }
        var z0 = mol.Invoke("Z0");
        var zNext = mol.Invoke($"Z{i + 1}");
        // For i = 1, scale is 4 and the goal reads 4·Z2 ≤ Z0 ≤ 4·Z2 + 3, so Z0 = 13 at start
        // forces Z2 = 3 at the end.
        var scale = BigInteger.Pow(2, i + 1);
        var init = Components.StartEnd.Init;
        var reach = Components.StartEnd.Reach;
        var halving = new Goal(setOf<Components.Cond>(), setOf(
            cond(Components.Comparator.LTE, term(scale, zNext, reach, 0), term(-1, z0, init, 0)),
            cond(Components.Comparator.LTE, term(-scale, zNext, reach, 0), term(1, z0, init, 0), term(1 - scale, -1, reach, 0))),
            false);
        // The head is the composition built last and covers rungs 0..i-1. The new node takes the
        // union of its reactions with rung i's, adds no invariants, terminal cases or bounds, and
        // keeps (head, rung) as its pair, so the tree nests to the left.
        var head = compositions.Head;

        // For i = 2 the name is "composition_012". The new node is consed onto the list, so every
        // earlier composition stays in it.
        return FSharpList<Components.Component>.Cons(new Components.Component(
            $"composition_{string.Concat(rangeList(0, i))}",
            head.reactions + rung.reactions,
            setOf<Goal>(),
            goals + setOf(halving),
            setOf<StartCase>(),
            FSharpList<FSharpSet<Components.SpeciesScale>>.Empty,
            FSharpOption<Tuple<Components.Component, Components.Component>>.Some(Tuple.Create(head, rung))), compositions);
    }

    /// <summary>
    /// The goals of every composition from the first R rung on: Z0 at start ≤ 2^(m+1) - 1 leaves
    /// no R, and 2^(m+1) ≤ Z0 at start gives at least one R.
    /// </summary>
    public static FSharpSet<Goal> redGoals(int m, FSharpFunc<string, int> mol)
    {
        var z0 = mol.Invoke("Z0");
        var r = mol.Invoke("R");
        // For m = 1 the threshold is 4: a Z0 of 4 or more at start must leave at least one R,
        // while a Z0 of 3 or less must leave none; only that second goal carries true.
        var threshold = BigInteger.Pow(2, m + 1);
        var init = Components.StartEnd.Init;
        var reach = Components.StartEnd.Reach;

        return setOf(
            new Goal(
                setOf(cond(Components.Comparator.LTE, term(-1, z0, init, 0), term(threshold, -1, init, 0))),
                setOf(cond(Components.Comparator.LTE, term(-1, r, reach, 0), term(1, -1, init, 0))),
                false),
            new Goal(
                setOf(cond(Components.Comparator.LTE, term(1, z0, init, 0), term(1 - threshold, -1, init, 0))),
                setOf(cond(Components.Comparator.Eq, term(1, r, reach, 0))),
                true));
    }

    /// <summary>
    /// The last composition, of the ladder and the phase component: with Z0 at start between
    /// 2^(m+1) and 2^n - 1 the network ends red, between 2 and 2^(m+1) - 1 or from 2^n on it ends blue.
    /// </summary>
    public static Components.Component phaseCompose<T>(int m, int n, T network, FSharpFunc<string, int> mol, Components.Component ladder, Components.Component phase)
    {
        var z0 = mol.Invoke("Z0");
        var r = mol.Invoke("R");
        var b = mol.Invoke("B");
        // For m = 1 and n = 3, red = 4 and top = 8. A Z0 from 4 to 7 must end with B = 0 and R at
        // least 1. A Z0 of 2 or 3, or of 8 and up, must end blue. Only the middle goal is flagged
        // true, and Z0 of 0 or 1 falls under no goal.
        var red = BigInteger.Pow(2, m + 1);
        var top = BigInteger.Pow(2, n);
        var init = Components.StartEnd.Init;
        var reach = Components.StartEnd.Reach;
        // Blue: no R at the end and at least one B.
        var blue = setOf(
            cond(Components.Comparator.Eq, term(1, r, reach, 0)),
            cond(Components.Comparator.LTE, term(-1, b, reach, 0), term(1, -1, init, 0)));

        // As in ladderCompose, the result carries only goals and keeps (ladder, phase) as its
        // pair; its name runs to n, one index past the ladder's last composition.
        return new Components.Component(
            $"composition_{string.Concat(rangeList(0, n))}",
            ladder.reactions + phase.reactions,
            setOf<Goal>(),
            setOf(
                new Goal(
                    setOf(
                        cond(Components.Comparator.LTE, term(-1, z0, init, 0), term(red, -1, init, 0)),
                        cond(Components.Comparator.LTE, term(1, z0, init, 0), term(1 - top, -1, init, 0))),
                    setOf(
                        cond(Components.Comparator.Eq, term(1, b, reach, 0)),
                        cond(Components.Comparator.LTE, term(-1, r, reach, 0), term(1, -1, init, 0))),
                    false),
                new Goal(
                    setOf(
                        cond(Components.Comparator.LTE, term(1, z0, init, 0), term(1 - red, -1, init, 0)),
                        cond(Components.Comparator.LTE, term(-1, z0, init, 0), term(2, -1, init, 0))),
                    blue,
                    true),
                new Goal(
                    setOf(cond(Components.Comparator.LTE, term(-1, z0, init, 0), term(top, -1, init, 0))),
                    blue,
                    false)),
            setOf<StartCase>(),
            FSharpList<FSharpSet<Components.SpeciesScale>>.Empty,
            FSharpOption<Tuple<Components.Component, Components.Component>>.Some(Tuple.Create(ladder, phase)));
    }

    public static FSharpFunc<string, Unit> proveFull(string dir, int m, int n)
    {
        var network = CrnParse.evaluate(rxnSpec(m, n));
        var mol = FSharpFunc<string, int>.FromConverter(name => Reactions.idxByName(network, name));
        // One entry per species index, -1 at Z0 and 0 everywhere else.
        var initial = ListModule.Map(FSharpFunc<int, int>.FromConverter(i => i == Reactions.idxByName(network, "Z0") ? -1 : 0), rangeList(0, network.names.Length - 1));
        var lhsComps = ListModule.Map(FSharpFunc<int, Components.Component>.FromConverter(i => ladderComp("B", network, mol, i)), rangeList(0, m - 1));
        var rhsComps = ListModule.Map(FSharpFunc<int, Components.Component>.FromConverter(i => ladderComp("R", network, mol, i)), rangeList(m, n - 1));
        var middleComp = phase(n, network, mol);

        // Blue compositions get only their halving goal; from the first R rung on, each
        // composition also carries redGoals.
        var extraGoals = SetModule.Empty<Goal>();
        var lhsLadder =
            rangeList(0, m - 1).Zip(lhsComps).Aggregate(FSharpList<Components.Component>.Empty, (compositions, x) =>
                ladderCompose<Reactions.Network>(network, mol, extraGoals, compositions, x.First, x.Second));

        var goals = redGoals(m, mol);
        // The folds leave the newest composition first, and Reverse puts rung 0 first with the
        // full ladder last. For m = 1 and n = 2 the ladder is [rung 0, composition_01], and Head
        // of its reverse below picks composition_01.
        var ladder = ListModule.Reverse(
            rangeList(m, n - 1).Zip(rhsComps).Aggregate(lhsLadder, (compositions, x) =>
                ladderCompose<Reactions.Network>(network, mol, goals, compositions, x.First, x.Second)));

        // For m = 1 and n = 2, comps comes out as rung 0, rung 1, the phase component,
        // composition_01 and composition_012.
        var phaseComp = phaseCompose<Reactions.Network>(m, n, network, mol, ListModule.Head(ListModule.Reverse(ladder)), middleComp);
        // Order is left rungs, right rungs, the phase component, the composed ladder, then the
        // phase composition, with one entry per species index in each rung filter. The ladder's
        // first entry is rung 0 alone, already among the rungs, so its tail is taken.
        var comps = ListModule.OfSeq(lhsComps.Concat(rhsComps).Append(middleComp).Concat(ListModule.Tail(ladder)).Append(phaseComp));

        // The network and every component are built once here, while each call of the returned
        // function runs the proof again for its head path; null stands for F#'s unit result.
        return FSharpFunc<string, Unit>.FromConverter(headPath =>
        {
            Prover.prove(dir, initial, comps, headPath);
            return null;
        });
    }
}
