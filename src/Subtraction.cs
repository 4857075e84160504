/*
 * Builds a proof setup for a reaction network read from a file. The file's text is parsed, a
 * starting vector is derived, and three Component values are assembled from conditions over the
 * species named X, A, B and C. The first two components each take a filtered subset of the
 * reactions, together with condition tuples made of Init and Reach terms. The third component
 * joins their reactions, records the pair as its parts and states one condition linking C at Reach
 * to X at Init. No proof runs when prove is called; it returns a function that, given a path,
 * hands the vector and the three components to Prover.prove.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Components;
using static Reactions;


/// <summary>
/// Holds no state; every value is built fresh inside prove from the file it is given.
/// </summary>
static public class Subtraction
{
    /// <summary>
    /// Parsing is eager but proving is deferred. The file is read and the components are built at
    /// call time, so an unreadable file fails here. Prover.prove runs only when the returned
    /// function is invoked, once per invocation, with that invocation's headPath. The returned F#
    /// function yields Unit, which C# sees as null, hence the return null in the closure.
    /// </summary>
    static public FSharpFunc<string, Unit> prove(string inputFile)
    {
        // The whole file is read as one string and evaluated. Every later species index comes from
        // idxByName on this network value.
        var network = CrnParse.evaluate(System.IO.File.ReadAllText(inputFile));
        // n is the number of names; each grouping list below is built with one entry per index
        // from 0 to n-1.
        int n = network.names.Length;
        // The starting vector has one entry per name: -1 at X's index and 0 elsewhere.
        // RangeInt32(0, 1, len-1) is inclusive, so names [A, B, C, X] give [0, 0, 0, -1], and no
        // names give an empty list.
        var initial = ListModule.Map(FuncConvert.FromFunc<int, int>(i => i == Reactions.idxByName(network, "X") ? -1 : 0), SeqModule.ToList(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, network.names.Length - 1))));

        // First component: its reactions are those whose reactant coefficient for X is exactly 1,
        // so a reaction using 2 X or no X is left out. Its first set holds three unguarded tuples:
        // Eq conditions pairing +1 X at Init and -1 X at Reach with the same two terms for A, and
        // again for B, plus an LTE condition of -1 X at Init and +1 X at Reach. Its second set has
        // one tuple with two Eq conditions, -1 X Init and -1 A Init against +1 A Reach, and
        // likewise for B. Its grouping puts X with A and with B.
        var component0 = new Component("component_0",
            SetModule.Filter(FuncConvert.FromFunc<Reaction, bool>(x => ListModule.Item(Reactions.idxByName(network, "X"), x.reactants) == 1L), network.reactions),
            new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(Tuple.Create(new FSharpSet<Cond>(FSharpList<Cond>.Empty), new FSharpSet<Cond>(FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "X")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "X")), StartEnd.Reach, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "A")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "A")), StartEnd.Reach, 0), FSharpList<CondTerm>.Empty))))), Comparator.Eq), FSharpList<Cond>.Empty)), false),
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(Tuple.Create(new FSharpSet<Cond>(FSharpList<Cond>.Empty), new FSharpSet<Cond>(FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "X")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "X")), StartEnd.Reach, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "B")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "B")), StartEnd.Reach, 0), FSharpList<CondTerm>.Empty))))), Comparator.Eq), FSharpList<Cond>.Empty)), false),
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(Tuple.Create(new FSharpSet<Cond>(FSharpList<Cond>.Empty), new FSharpSet<Cond>(FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "X")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "X")), StartEnd.Reach, 0), FSharpList<CondTerm>.Empty))), Comparator.LTE), FSharpList<Cond>.Empty)), false),
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty)))),
            new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(Tuple.Create(new FSharpSet<Cond>(FSharpList<Cond>.Empty), new FSharpSet<Cond>(FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "X")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "A")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "A")), StartEnd.Reach, 0), FSharpList<CondTerm>.Empty)))), Comparator.Eq), FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "X")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "B")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "B")), StartEnd.Reach, 0), FSharpList<CondTerm>.Empty)))), Comparator.Eq), FSharpList<Cond>.Empty))), false),
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty)),
            new FSharpSet<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Cons(new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>(SetModule.Empty<Cond>(), SetModule.ToList(SetModule.Filter(FuncConvert.FromFunc<Reaction, bool>(x => ListModule.Item(Reactions.idxByName(network, "X"), x.reactants) == 1L), network.reactions))),
                FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Empty)),
            ListModule.Map(FuncConvert.FromFunc<int, FSharpSet<SpeciesScale>>(i => new FSharpSet<SpeciesScale>(i == Reactions.idxByName(network, "B") || i == Reactions.idxByName(network, "A") ? FSharpList<SpeciesScale>.Cons(new SpeciesScale(1, i), FSharpList<SpeciesScale>.Cons(new SpeciesScale(1, Reactions.idxByName(network, "X")), FSharpList<SpeciesScale>.Empty)) : FSharpList<SpeciesScale>.Cons(new SpeciesScale(1, i), FSharpList<SpeciesScale>.Empty))),
                SeqModule.ToList(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, n - 1)))),
            null);

        // Second component: its reactions are those whose product coefficient for C is exactly 1.
        // Its first set pairs C's Init and Reach terms with A's and with B's under Eq, and adds
        // LTE conditions of -1 Init and +1 Reach for A and for B. Its second set has two guarded
        // tuples: one guarded by A Init minus B Init under LTE, and its mirror. If a Cond reads as
        // its terms summed against 0, then A=2 and B=5 at Init meet the first guard (2-5=-3). That
        // tuple then requires C Reach = C Init + 2 and B Reach = 5-2 = 3. Its grouping maps C to
        // {C, A, B}.
        var component1 = new Component("component_1",
            SetModule.Filter(FuncConvert.FromFunc<Reaction, bool>(x => ListModule.Item(Reactions.idxByName(network, "C"), x.products) == 1L), network.reactions),
            new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(Tuple.Create(new FSharpSet<Cond>(FSharpList<Cond>.Empty), new FSharpSet<Cond>(FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "C")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "C")), StartEnd.Reach, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "A")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "A")), StartEnd.Reach, 0), FSharpList<CondTerm>.Empty))))), Comparator.Eq), FSharpList<Cond>.Empty)), false),
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(Tuple.Create(new FSharpSet<Cond>(FSharpList<Cond>.Empty), new FSharpSet<Cond>(FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "C")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "C")), StartEnd.Reach, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "B")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "B")), StartEnd.Reach, 0), FSharpList<CondTerm>.Empty))))), Comparator.Eq), FSharpList<Cond>.Empty)), false),
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(Tuple.Create(new FSharpSet<Cond>(FSharpList<Cond>.Empty), new FSharpSet<Cond>(FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "A")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "A")), StartEnd.Reach, 0), FSharpList<CondTerm>.Empty))), Comparator.LTE), FSharpList<Cond>.Empty)), false),
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(Tuple.Create(new FSharpSet<Cond>(FSharpList<Cond>.Empty), new FSharpSet<Cond>(FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "B")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "B")), StartEnd.Reach, 0), FSharpList<CondTerm>.Empty))), Comparator.LTE), FSharpList<Cond>.Empty)), false),
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty))))),
            new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(Tuple.Create(new FSharpSet<Cond>(FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "A")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "B")), StartEnd.Init, 0), FSharpList<CondTerm>.Empty))), Comparator.LTE), FSharpList<Cond>.Empty)), new FSharpSet<Cond>(FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "A")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "C")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "C")), StartEnd.Reach, 0), FSharpList<CondTerm>.Empty)))), Comparator.Eq), FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "B")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "B")), StartEnd.Reach, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "A")), StartEnd.Init, 0), FSharpList<CondTerm>.Empty)))), Comparator.Eq), FSharpList<Cond>.Empty))), false),
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(Tuple.Create(new FSharpSet<Cond>(FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "A")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "B")), StartEnd.Init, 0), FSharpList<CondTerm>.Empty))), Comparator.LTE), FSharpList<Cond>.Empty)), new FSharpSet<Cond>(FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "B")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "C")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "C")), StartEnd.Reach, 0), FSharpList<CondTerm>.Empty)))), Comparator.Eq), FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "A")), StartEnd.Init, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "A")), StartEnd.Reach, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "B")), StartEnd.Init, 0), FSharpList<CondTerm>.Empty)))), Comparator.Eq), FSharpList<Cond>.Empty))), false),
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty))),
            new FSharpSet<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Cons(new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>(SetModule.Empty<Cond>(), SetModule.ToList(SetModule.Filter(FuncConvert.FromFunc<Reaction, bool>(x => ListModule.Item(Reactions.idxByName(network, "C"), x.products) == 1L), network.reactions))),
                FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Empty)),
            ListModule.Map(FuncConvert.FromFunc<int, FSharpSet<SpeciesScale>>(i => new FSharpSet<SpeciesScale>(i == Reactions.idxByName(network, "C") ? FSharpList<SpeciesScale>.Cons(new SpeciesScale(1, Reactions.idxByName(network, "C")), FSharpList<SpeciesScale>.Cons(new SpeciesScale(1, Reactions.idxByName(network, "A")), FSharpList<SpeciesScale>.Cons(new SpeciesScale(1, Reactions.idxByName(network, "B")), FSharpList<SpeciesScale>.Empty))) : FSharpList<SpeciesScale>.Cons(new SpeciesScale(1, i), FSharpList<SpeciesScale>.Empty))),
                SeqModule.ToList(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, n - 1)))),
            null);

        // Pairs the two components in the order component0, component1 and is passed to the
        // composition as its Some value; both components pass null in that position instead.
        var parts = FSharpOption<Tuple<Component, Component>>.Some(new Tuple<Component, Component>(component0, component1));

        // Composition: its reactions combine both components' reaction sets with +. Its first and
        // third sets and its grouping list are empty. Its single tuple holds one Eq condition of
        // +1 C at Reach and -1 X at Init. It has to come after component0 and component1, since it
        // reads their reactions and names them through parts.
        var composition01 = new Component("composition_01", component0.reactions + component1.reactions,
            new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty),
            new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(Tuple.Create(new FSharpSet<Cond>(FSharpList<Cond>.Empty), new FSharpSet<Cond>(FSharpList<Cond>.Cons(new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "C")), StartEnd.Reach, 0), FSharpList<CondTerm>.Cons(new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "X")), StartEnd.Init, 0), FSharpList<CondTerm>.Empty))), Comparator.Eq), FSharpList<Cond>.Empty)), false),
                FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty)),
            new FSharpSet<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Empty),
            FSharpList<FSharpSet<SpeciesScale>>.Empty,
            parts);

        // Both parts are listed ahead of the composition that refers to them; Prover.prove
        // receives the components in this order.
        var comps = FSharpList<Component>.Cons(component0, FSharpList<Component>.Cons(component1, FSharpList<Component>.Cons(composition01, FSharpList<Component>.Empty)));
        // The closure captures initial and comps, so every invocation reuses the same parsed
        // network. The output directory ./proof_subtraction is fixed and resolved against the
        // current working directory, while headPath varies per call.
        return FuncConvert.FromFunc<string, Unit>(headPath => { Prover.prove("./proof_subtraction", initial, comps, headPath); return null; });
    }
}
