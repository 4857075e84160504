/*
 * Parses a reaction network from a text file and turns it into seven hand-built proof units, which
 * are handed to Prover.prove each time the returned function is invoked. Data flows one way: file
 * text, then the parsed network, then species indices found by name, then four stage components.
 * Each stage component keeps the network reactions that pass a reactant filter, and carries its
 * own condition sets. The three compositions then fold these stages together from the left: each
 * one takes the union of the previous result's reactions and the next stage's reactions, and
 * records that pair as its parts. Construction order matters because every composition reads the
 * reactions property of objects built before it.
 */
using System;
using System.Linq;
using System.Numerics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using static Reactions;
using static Components;

public static partial class PhaseTransitionSmall {

    /// <summary>
    /// Builds four stage components and three nested compositions over one parsed network, and
    /// returns a routine that runs the proof over all seven. The file is read and every component
    /// is built once, when this method is called. Each call of the returned routine only proves
    /// those prebuilt parts into ./proof_small_simple.
    /// </summary>
    public static FSharpFunc<string, Unit> proveSmallTheHardWay() {
		// The input path here and the output directory used later are both relative, so they
		// resolve against the working directory. They do so at different moments: this read
		// happens once, when the method runs, but the proof is written at each invocation of the
		// returned function. Changing the working directory between the two therefore moves only
		// the output. File.ReadAllText throws if the file is missing, and in that case no function
		// is returned. Every idxByName lookup below searches the names this parse produces, so
		// each species name used in this method must appear in the input.
		Network network = CrnParse.evaluate(System.IO.File.ReadAllText("./input_small_simple.txt"));
		// The species count sizes everything built per species below. RangeInt32(0, 1, nSpecies -
		// 1) is the inclusive range from 0 to nSpecies - 1. For example, with 5 names it yields
		// [0; 1; 2; 3; 4]. With no names it yields an empty list, which leaves the per-index set
		// lists and the initial state empty.
		int nSpecies = network.names.Length;

		// The reactions of this stage are the network reactions whose reactant set does not
		// contain SpeciesScale(0, 0); Filter returns a new set and leaves network.reactions
		// unchanged. The first tuple set holds four entries, each with an empty first Cond set,
		// one Cond in the second, and the flag false. The second tuple set holds two entries whose
		// first sets are not empty. The reaction-list entry pairs an empty Cond set with the
		// reactions containing SpeciesScale(1, 0), in the set's own order. The last argument maps
		// each index i to {SpeciesScale(0, 0), SpeciesScale(0, i)}; for i = 0 both are built from
		// the same arguments.
		var component_0 = new Component(
			"component_0",
			SetModule.Filter(FSharpFunc<Reaction, bool>.FromConverter(r => !r.reactants.Contains(new SpeciesScale(0, 0))),
			                 network.reactions),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
					new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
						new FSharpSet<Cond>(FSharpList<Cond>.Empty),
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
								FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "Z1")), StartEnd.Reach, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z0")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
											FSharpList<CondTerm>.Empty))))), Comparator.Eq),
							FSharpList<Cond>.Empty)),
						false),
					FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
						new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
							new FSharpSet<Cond>(FSharpList<Cond>.Empty),
							new FSharpSet<Cond>(FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z0")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "B")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Empty))))), Comparator.Eq),
								FSharpList<Cond>.Empty)),
							false),
						FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
							new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
								new FSharpSet<Cond>(FSharpList<Cond>.Empty),
								new FSharpSet<Cond>(FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 2),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z0")), StartEnd.Reach, 2),
											FSharpList<CondTerm>.Empty))), Comparator.Eq),
									FSharpList<Cond>.Empty)),
								false),
							FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
								new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
									new FSharpSet<Cond>(FSharpList<Cond>.Empty),
									new FSharpSet<Cond>(FSharpList<Cond>.Cons(
										new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z0")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Empty))), Comparator.LTE),
										FSharpList<Cond>.Empty)),
									false),
								FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty))))),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
					new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 2),
								FSharpList<CondTerm>.Empty)), Comparator.Eq),
							FSharpList<Cond>.Empty)),
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
								FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "Z1")), StartEnd.Reach, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
										FSharpList<CondTerm>.Empty)))), Comparator.Eq),
							FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "B")), StartEnd.Init, 0),
											FSharpList<CondTerm>.Empty)))), Comparator.Eq),
								FSharpList<Cond>.Empty))),
						false),
					FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
						new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
							new FSharpSet<Cond>(FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 2),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-1, -1), StartEnd.Init, 0),
										FSharpList<CondTerm>.Empty))), Comparator.Eq),
								FSharpList<Cond>.Empty)),
							new FSharpSet<Cond>(FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(1, -1), StartEnd.Init, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "Z1")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Empty))))), Comparator.Eq),
								FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(1, -1), StartEnd.Init, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
												FSharpList<CondTerm>.Cons(
													new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "B")), StartEnd.Init, 0),
													FSharpList<CondTerm>.Empty))))), Comparator.Eq),
									FSharpList<Cond>.Empty))),
							false),
						FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty))),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Cons(
					new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>(SetModule.Empty<Cond>(),
						SetModule.ToList<Reaction>(SetModule.Filter(FSharpFunc<Reaction, bool>.FromConverter(r => r.reactants.Contains(new SpeciesScale(1, 0))), network.reactions))),
					FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Empty)),
			ListModule.Map<int, FSharpSet<SpeciesScale>>(
				FSharpFunc<int, FSharpSet<SpeciesScale>>.FromConverter(i => new FSharpSet<SpeciesScale>(
					FSharpList<SpeciesScale>.Cons(new SpeciesScale(0, 0),
						FSharpList<SpeciesScale>.Cons(new SpeciesScale(0, i), FSharpList<SpeciesScale>.Empty)))),
				SeqModule.ToList<int>(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, nSpecies - 1)))),
			null);

		// This stage has the same layout and term pattern as component_0, with Z1 and Z2 in place
		// of Z0 and Z1, and B kept in the second Cond of each entry. The exclusion filter tests
		// SpeciesScale(0, 1), and the reaction-list entry keeps the reactions whose reactants
		// contain SpeciesScale(2, 1). Each per-index set is {SpeciesScale(0, 1), SpeciesScale(1,
		// i)}. Because Conds and CondTerms are kept in FSharpSet, the order of the Cons calls does
		// not fix their stored order. Entries that compare equal are held only once, so listing a
		// term twice does not add it twice.
		var component_1 = new Component(
			"component_1",
			SetModule.Filter(FSharpFunc<Reaction, bool>.FromConverter(r => !r.reactants.Contains(new SpeciesScale(0, 1))),
			                 network.reactions),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
					new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
						new FSharpSet<Cond>(FSharpList<Cond>.Empty),
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
								FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z1")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
											FSharpList<CondTerm>.Empty))))), Comparator.Eq),
							FSharpList<Cond>.Empty)),
						false),
					FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
						new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
							new FSharpSet<Cond>(FSharpList<Cond>.Empty),
							new FSharpSet<Cond>(FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z1")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "B")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Empty))))), Comparator.Eq),
								FSharpList<Cond>.Empty)),
							false),
						FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
							new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
								new FSharpSet<Cond>(FSharpList<Cond>.Empty),
								new FSharpSet<Cond>(FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z1")), StartEnd.Init, 2),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z1")), StartEnd.Reach, 2),
											FSharpList<CondTerm>.Empty))), Comparator.Eq),
									FSharpList<Cond>.Empty)),
								false),
							FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
								new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
									new FSharpSet<Cond>(FSharpList<Cond>.Empty),
									new FSharpSet<Cond>(FSharpList<Cond>.Cons(
										new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z1")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Empty))), Comparator.LTE),
										FSharpList<Cond>.Empty)),
									false),
								FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty))))),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
					new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z1")), StartEnd.Init, 2),
								FSharpList<CondTerm>.Empty)), Comparator.Eq),
							FSharpList<Cond>.Empty)),
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
								FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
										FSharpList<CondTerm>.Empty)))), Comparator.Eq),
							FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "B")), StartEnd.Init, 0),
											FSharpList<CondTerm>.Empty)))), Comparator.Eq),
								FSharpList<Cond>.Empty))),
						false),
					FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
						new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
							new FSharpSet<Cond>(FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z1")), StartEnd.Init, 2),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-1, -1), StartEnd.Init, 0),
										FSharpList<CondTerm>.Empty))), Comparator.Eq),
								FSharpList<Cond>.Empty)),
							new FSharpSet<Cond>(FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(1, -1), StartEnd.Init, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Empty))))), Comparator.Eq),
								FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(1, -1), StartEnd.Init, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
												FSharpList<CondTerm>.Cons(
													new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "B")), StartEnd.Init, 0),
													FSharpList<CondTerm>.Empty))))), Comparator.Eq),
									FSharpList<Cond>.Empty))),
							false),
						FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty))),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Cons(
					new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>(
						SetModule.Empty<Cond>(),
						SetModule.ToList<Reaction>(
							SetModule.Filter(FSharpFunc<Reaction, bool>.FromConverter(r => r.reactants.Contains(new SpeciesScale(2, 1))), network.reactions))),
					FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Empty)),
			ListModule.Map<int, FSharpSet<SpeciesScale>>(
				FSharpFunc<int, FSharpSet<SpeciesScale>>.FromConverter(i => new FSharpSet<SpeciesScale>(
					FSharpList<SpeciesScale>.Cons(new SpeciesScale(0, 1),
						FSharpList<SpeciesScale>.Cons(new SpeciesScale(1, i), FSharpList<SpeciesScale>.Empty)))),
				SeqModule.ToList<int>(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, nSpecies - 1)))),
			null);

		// This stage follows the component_1 pattern again, now over Z2 and Z3, with R taking the
		// place that B held in the earlier two stages. Reactions whose reactants contain
		// SpeciesScale(1, 0) are excluded. The reaction-list entry is built from the reactions
		// containing SpeciesScale(0, 2). The per-index sets pair SpeciesScale(1, 0) with
		// SpeciesScale(2, i). As in the earlier stages, every CondTerm here has 0 or 2 as its
		// third argument, and every tuple carries the flag false.
		var component_2 = new Component("component_2",
			SetModule.Filter(FSharpFunc<Reaction, bool>.FromConverter(r => !r.reactants.Contains(new SpeciesScale(1, 0))), network.reactions),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
					new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
						new FSharpSet<Cond>(FSharpList<Cond>.Empty),
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
								FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "Z3")), StartEnd.Init, 0),
											FSharpList<CondTerm>.Empty))))), Comparator.Eq),
							FSharpList<Cond>.Empty)),
						false),
					FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
						new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
							new FSharpSet<Cond>(FSharpList<Cond>.Empty),
							new FSharpSet<Cond>(FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "R")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Empty))))), Comparator.Eq),
								FSharpList<Cond>.Empty)),
							false),
						FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
							new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
								new FSharpSet<Cond>(FSharpList<Cond>.Empty),
								new FSharpSet<Cond>(FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z2")), StartEnd.Init, 2),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z2")), StartEnd.Reach, 2),
											FSharpList<CondTerm>.Empty))), Comparator.Eq),
									FSharpList<Cond>.Empty)),
								false),
							FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
								new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
									new FSharpSet<Cond>(FSharpList<Cond>.Empty),
									new FSharpSet<Cond>(FSharpList<Cond>.Cons(
										new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Empty))), Comparator.LTE),
										FSharpList<Cond>.Empty)),
									false),
								FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty))))),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
					new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z2")), StartEnd.Init, 2),
								FSharpList<CondTerm>.Empty)), Comparator.Eq),
							FSharpList<Cond>.Empty)),
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
								FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "Z3")), StartEnd.Init, 0),
										FSharpList<CondTerm>.Empty)))), Comparator.Eq),
							FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "R")), StartEnd.Init, 0),
											FSharpList<CondTerm>.Empty)))), Comparator.Eq),
								FSharpList<Cond>.Empty))),
						false),
					FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
						new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
							new FSharpSet<Cond>(FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z2")), StartEnd.Init, 2),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-1, -1), StartEnd.Init, 0),
										FSharpList<CondTerm>.Empty))), Comparator.Eq),
								FSharpList<Cond>.Empty)),
							new FSharpSet<Cond>(FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(1, -1), StartEnd.Init, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "Z3")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Empty))))), Comparator.Eq),
								FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(1, -1), StartEnd.Init, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
												FSharpList<CondTerm>.Cons(
													new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "R")), StartEnd.Init, 0),
													FSharpList<CondTerm>.Empty))))), Comparator.Eq),
									FSharpList<Cond>.Empty))),
							false),
						FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty))),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Cons(
					new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>(SetModule.Empty<Cond>(),
						SetModule.ToList<Reaction>(
							SetModule.Filter(FSharpFunc<Reaction, bool>.FromConverter(r => r.reactants.Contains(new SpeciesScale(0, 2))), network.reactions))),
					FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Empty)),
			ListModule.Map<int, FSharpSet<SpeciesScale>>(
				FSharpFunc<int, FSharpSet<SpeciesScale>>.FromConverter(i => new FSharpSet<SpeciesScale>(
					FSharpList<SpeciesScale>.Cons(new SpeciesScale(1, 0), FSharpList<SpeciesScale>.Cons(new SpeciesScale(2, i),
						FSharpList<SpeciesScale>.Empty)))), SeqModule.ToList<int>(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, nSpecies - 1)))),
			null);

		// This stage breaks the pattern of the first three. Its first tuple set has five entries:
		// two Eq Conds with six and eight terms over Z3, Z4, Z5, R and B, one LTE Cond on Z5, and
		// two entries whose first Cond sets are not empty. Its second tuple set has three entries,
		// each requiring Z4 at Init and bounding R or B together with a SpeciesScale(1, -1) term.
		// The reaction list appends four filtered lists in the order (3,0), (4,0), (3,1), (4,1).
		// Appending does not remove duplicates, so a reaction matching two filters appears twice.
		// Each per-index set has six members; for i = 1, (3,i) and (4,i) equal (3,1) and (4,1).
		var component_3 = new Component("component_3",
			SetModule.Filter(FSharpFunc<Reaction, bool>.FromConverter(r => !r.reactants.Contains(new SpeciesScale(2, 0))), network.reactions),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
					new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
						new FSharpSet<Cond>(FSharpList<Cond>.Empty),
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
								FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z3")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "Z4")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "Z4")), StartEnd.Init, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(-4, Reactions.idxByName(network, "Z5")), StartEnd.Reach, 0),
												FSharpList<CondTerm>.Cons(
													new CondTerm(new SpeciesScale(4, Reactions.idxByName(network, "Z5")), StartEnd.Init, 0),
													FSharpList<CondTerm>.Empty))))))), Comparator.Eq),
							FSharpList<Cond>.Empty)),
						false),
					FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
						new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
							new FSharpSet<Cond>(FSharpList<Cond>.Empty),
							new FSharpSet<Cond>(FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-4, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(4, Reactions.idxByName(network, "R")), StartEnd.Init, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-4, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(4, Reactions.idxByName(network, "B")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Cons(
													new CondTerm(new SpeciesScale(-3, Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
													FSharpList<CondTerm>.Cons(
														new CondTerm(new SpeciesScale(3, Reactions.idxByName(network, "Z3")), StartEnd.Init, 0),
														FSharpList<CondTerm>.Cons(
															new CondTerm(new SpeciesScale(-2, Reactions.idxByName(network, "Z4")), StartEnd.Reach, 0),
															FSharpList<CondTerm>.Cons(
																new CondTerm(new SpeciesScale(2, Reactions.idxByName(network, "Z4")), StartEnd.Init, 0),
																FSharpList<CondTerm>.Empty))))))))), Comparator.Eq),
								FSharpList<Cond>.Empty)),
							false),
						FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
							new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
								new FSharpSet<Cond>(FSharpList<Cond>.Empty),
								new FSharpSet<Cond>(FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z5")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z5")), StartEnd.Init, 0),
											FSharpList<CondTerm>.Empty))), Comparator.LTE),
									FSharpList<Cond>.Empty)),
								false),
							FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
								new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
									new FSharpSet<Cond>(FSharpList<Cond>.Cons(
										new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z5")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Empty)), Comparator.Eq),
										FSharpList<Cond>.Empty)),
									new FSharpSet<Cond>(FSharpList<Cond>.Cons(
										new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "R")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Empty))), Comparator.LTE),
										FSharpList<Cond>.Empty)),
									false),
								FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
									new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
										new FSharpSet<Cond>(FSharpList<Cond>.Cons(
											new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z3")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Empty)), Comparator.Eq),
											FSharpList<Cond>.Cons(
												new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
													new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z4")), StartEnd.Init, 0),
													FSharpList<CondTerm>.Empty)), Comparator.Eq),
												FSharpList<Cond>.Cons(
													new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
														new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "R")), StartEnd.Init, 0),
														FSharpList<CondTerm>.Empty)), Comparator.Eq),
													FSharpList<Cond>.Cons(
														new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
															new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "B")), StartEnd.Init, 0),
															FSharpList<CondTerm>.Cons(
																new CondTerm(new SpeciesScale(1, -1), StartEnd.Init, 0),
																FSharpList<CondTerm>.Empty))), Comparator.LTE),
														FSharpList<Cond>.Empty))))),
										new FSharpSet<Cond>(FSharpList<Cond>.Cons(
											new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
												FSharpList<CondTerm>.Empty)), Comparator.Eq),
											FSharpList<Cond>.Cons(
												new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
													new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z4")), StartEnd.Reach, 0),
													FSharpList<CondTerm>.Empty)), Comparator.Eq),
												FSharpList<Cond>.Cons(
													new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
														new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
														FSharpList<CondTerm>.Empty)), Comparator.Eq),
													FSharpList<Cond>.Cons(
														new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
															new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
															FSharpList<CondTerm>.Cons(
																new CondTerm(new SpeciesScale(1, -1), StartEnd.Init, 0),
																FSharpList<CondTerm>.Empty))), Comparator.LTE),
														FSharpList<Cond>.Empty))))),
										false),
									FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty)))))),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
					new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z3")), StartEnd.Init, 0),
								FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(4, -1), StartEnd.Init, 0),
									FSharpList<CondTerm>.Empty))), Comparator.LTE),
							FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z4")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Empty)), Comparator.Eq),
								FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z5")), StartEnd.Init, 0),
										FSharpList<CondTerm>.Empty)), Comparator.Eq),
									FSharpList<Cond>.Cons(
										new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "R")), StartEnd.Init, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(1, -1), StartEnd.Init, 0),
												FSharpList<CondTerm>.Empty))), Comparator.LTE),
										FSharpList<Cond>.Empty))))),
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
								FSharpList<CondTerm>.Empty)), Comparator.Eq),
							FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(1, -1), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Empty))), Comparator.LTE),
								FSharpList<Cond>.Empty))),
						false),
					FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
						new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
							new FSharpSet<Cond>(FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z3")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-3, -1), StartEnd.Init, 0),
										FSharpList<CondTerm>.Empty))), Comparator.LTE),
								FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z4")), StartEnd.Init, 0),
										FSharpList<CondTerm>.Empty)), Comparator.Eq),
									FSharpList<Cond>.Cons(
										new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z5")), StartEnd.Init, 0),
											FSharpList<CondTerm>.Empty)), Comparator.Eq),
										FSharpList<Cond>.Cons(
											new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "R")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Cons(
													new CondTerm(new SpeciesScale(1, -1), StartEnd.Init, 0),
													FSharpList<CondTerm>.Empty))), Comparator.LTE),
											FSharpList<Cond>.Empty))))),
							new FSharpSet<Cond>(FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
									FSharpList<CondTerm>.Empty)), Comparator.Eq),
								FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(1, -1), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Empty))), Comparator.LTE),
									FSharpList<Cond>.Empty))),
							false),
						FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
							new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
								new FSharpSet<Cond>(FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z3")), StartEnd.Init, 0),
										FSharpList<CondTerm>.Empty)), Comparator.Eq),
									FSharpList<Cond>.Cons(
										new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z4")), StartEnd.Init, 0),
											FSharpList<CondTerm>.Empty)), Comparator.Eq),
										FSharpList<Cond>.Cons(
											new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "R")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Empty)), Comparator.Eq),
											FSharpList<Cond>.Cons(
												new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
													new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "B")), StartEnd.Init, 0),
													FSharpList<CondTerm>.Cons(
														new CondTerm(new SpeciesScale(1, -1), StartEnd.Init, 0),
														FSharpList<CondTerm>.Empty))), Comparator.LTE),
												FSharpList<Cond>.Empty))))),
								new FSharpSet<Cond>(FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Empty)), Comparator.Eq),
									FSharpList<Cond>.Cons(
										new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(1, -1), StartEnd.Reach, 0),
												FSharpList<CondTerm>.Empty))), Comparator.LTE),
										FSharpList<Cond>.Empty))),
								false),
							FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty)))),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Cons(
					new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>(
						SetModule.Empty<Cond>(),
						ListModule.Append(SetModule.ToList<Reaction>(SetModule.Filter(FSharpFunc<Reaction, bool>.FromConverter(r => r.reactants.Contains(new SpeciesScale(3, 0))), network.reactions)),
							ListModule.Append(SetModule.ToList<Reaction>(
								SetModule.Filter(FSharpFunc<Reaction, bool>.FromConverter(r => r.reactants.Contains(new SpeciesScale(4, 0))), network.reactions)),
								ListModule.Append(SetModule.ToList<Reaction>(
									SetModule.Filter(FSharpFunc<Reaction, bool>.FromConverter(r => r.reactants.Contains(new SpeciesScale(3, 1))), network.reactions)),
									SetModule.ToList<Reaction>(
										SetModule.Filter(FSharpFunc<Reaction, bool>.FromConverter(r => r.reactants.Contains(new SpeciesScale(4, 1))), network.reactions)))))),
					FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Empty)),
			ListModule.Map<int, FSharpSet<SpeciesScale>>(
				FSharpFunc<int, FSharpSet<SpeciesScale>>.FromConverter(i => new FSharpSet<SpeciesScale>(
					FSharpList<SpeciesScale>.Cons(new SpeciesScale(2, 0),
						FSharpList<SpeciesScale>.Cons(new SpeciesScale(3, i),
							FSharpList<SpeciesScale>.Cons(new SpeciesScale(2, 1),
								FSharpList<SpeciesScale>.Cons(new SpeciesScale(3, 1),
									FSharpList<SpeciesScale>.Cons(new SpeciesScale(4, i),
										FSharpList<SpeciesScale>.Cons(new SpeciesScale(4, 1),
											FSharpList<SpeciesScale>.Empty)))))))), SeqModule.ToList<int>(
				Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, nSpecies - 1)))),
			null);

		// The lambda ignores its index, so this list holds one 0 per species and has length
		// nSpecies. For example, 4 names give [0; 0; 0; 0]. The same list object is captured by
		// the returned function and passed to every prove call.
		FSharpList<int> initialState =
			ListModule.Map<int, int>(FSharpFunc<int, int>.FromConverter(i => 0), SeqModule.ToList<int>(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, nSpecies - 1))));

		// F# Set + is union, so the reactions of this composition are the two stages' reaction
		// sets merged into one. For example, stage sets {r1, r2} and {r2, r3} give {r1, r2, r3},
		// and the shared r2 is kept once. The first tuple set, the reaction-list set and the
		// per-index list are empty here. Only the single second-set entry carries conditions: four
		// LTE Conds that bound B and Z2 at Reach against Z0 at Init, two of them with a
		// SpeciesScale(-k, -1) term. Some(pair) records both parts, while stage components pass
		// null, which is how F# represents None at runtime.
		var composition_01 = new Component("composition_01", component_0.reactions + component_1.reactions,
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
					new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
						new FSharpSet<Cond>(FSharpList<Cond>.Empty),
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(4, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
								FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-3, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Empty))), Comparator.LTE),
							FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-4, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(3, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-5, -1), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Empty)))), Comparator.LTE),
								FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(4, Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
											FSharpList<CondTerm>.Empty))), Comparator.LTE),
									FSharpList<Cond>.Cons(
										new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-4, Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Cons(
													new CondTerm(new SpeciesScale(-3, -1), StartEnd.Reach, 0),
													FSharpList<CondTerm>.Empty)))), Comparator.LTE),
										FSharpList<Cond>.Empty))))),
						false),
					FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty)),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Empty),
			FSharpList<FSharpSet<SpeciesScale>>.Empty,
			FSharpOption<Tuple<Component, Component>>.Some(new Tuple<Component, Component>(component_0, component_1)));

		// This step nests composition_01 rather than rebuilding from the stages, so its reaction
		// set is the union of all three stage sets. Its single entry keeps the two B bounds from
		// composition_01 unchanged. It then replaces the Z2 bounds with two pairs on Z3 and R,
		// each with coefficient 8 or -8 against Z0 at Init and a SpeciesScale(-7, -1) term, giving
		// six LTE Conds in all. As before, only the second tuple set is filled. The recorded pair
		// is (composition_01, component_2), so the structure stays a left-deep chain of
		// compositions.
		var composition_012 = new Component("composition_012", composition_01.reactions + component_2.reactions,
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
					new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
						new FSharpSet<Cond>(FSharpList<Cond>.Empty),
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(4, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
								FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-3, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Empty))), Comparator.LTE),
							FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-4, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(3, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-5, -1), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Empty)))), Comparator.LTE),
								FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(8, Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
											FSharpList<CondTerm>.Empty))), Comparator.LTE),
									FSharpList<Cond>.Cons(
										new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-8, Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
												FSharpList<CondTerm>.Cons(
													new CondTerm(new SpeciesScale(-7, -1), StartEnd.Reach, 0),
													FSharpList<CondTerm>.Empty)))), Comparator.LTE),
										FSharpList<Cond>.Cons(
											new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
												new CondTerm(new SpeciesScale(8, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
												FSharpList<CondTerm>.Cons(
													new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
													FSharpList<CondTerm>.Empty))), Comparator.LTE),
											FSharpList<Cond>.Cons(
												new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
													new CondTerm(new SpeciesScale(-8, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
													FSharpList<CondTerm>.Cons(
														new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
														FSharpList<CondTerm>.Cons(
															new CondTerm(new SpeciesScale(-7, -1), StartEnd.Reach, 0),
															FSharpList<CondTerm>.Empty)))), Comparator.LTE),
												FSharpList<Cond>.Empty))))))),
						false),
					FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty)),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Empty),
			FSharpList<FSharpSet<SpeciesScale>>.Empty,
			FSharpOption<Tuple<Component, Component>>.Some(new Tuple<Component, Component>(composition_01, component_2)));

		// This step closes the chain with component_3, and its reaction set is the union of all
		// four stage sets. Unlike the two compositions before it, each of its three entries has a
		// non-empty first Cond set, built from LTE bounds that relate Z0 at Init to
		// SpeciesScale(k, -1) terms with k among -1, 2, -7, 8, -31 and 32. Each second Cond set
		// requires one of R or B to be Eq at Reach and bounds the other together with a
		// SpeciesScale(1, -1) term.
		var composition_0123 = new Component("composition_0123", composition_012.reactions + component_3.reactions,
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
					new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
								FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(2, -1), StartEnd.Init, 0),
									FSharpList<CondTerm>.Empty))), Comparator.LTE),
							FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-7, -1), StartEnd.Init, 0),
										FSharpList<CondTerm>.Empty))), Comparator.LTE),
								FSharpList<Cond>.Empty))),
						new FSharpSet<Cond>(FSharpList<Cond>.Cons(
							new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
								new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
								FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(1, -1), StartEnd.Reach, 0),
									FSharpList<CondTerm>.Empty))), Comparator.LTE),
							FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
									FSharpList<CondTerm>.Empty)), Comparator.Eq),
								FSharpList<Cond>.Empty))),
						false),
					FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
						new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
							new FSharpSet<Cond>(FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(8, -1), StartEnd.Init, 0),
										FSharpList<CondTerm>.Empty))), Comparator.LTE),
								FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(-31, -1), StartEnd.Init, 0),
											FSharpList<CondTerm>.Empty))), Comparator.LTE),
									FSharpList<Cond>.Empty))),
							new FSharpSet<Cond>(FSharpList<Cond>.Cons(
								new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
									new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
									FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(1, -1), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Empty))), Comparator.LTE),
								FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Empty)), Comparator.Eq),
									FSharpList<Cond>.Empty))),
							false),
						FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Cons(
							new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(
								new FSharpSet<Cond>(FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(32, -1), StartEnd.Init, 0),
											FSharpList<CondTerm>.Empty))), Comparator.LTE),
									FSharpList<Cond>.Empty)),
								new FSharpSet<Cond>(FSharpList<Cond>.Cons(
									new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
										new CondTerm(new SpeciesScale(-1, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
										FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(1, -1), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Empty))), Comparator.LTE),
									FSharpList<Cond>.Cons(
										new Cond(new FSharpSet<CondTerm>(FSharpList<CondTerm>.Cons(
											new CondTerm(new SpeciesScale(1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
											FSharpList<CondTerm>.Empty)), Comparator.Eq),
										FSharpList<Cond>.Empty))),
								false),
							FSharpList<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>.Empty)))),
			new FSharpSet<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(
				FSharpList<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>.Empty),
			FSharpList<FSharpSet<SpeciesScale>>.Empty,
			FSharpOption<Tuple<Component, Component>>.Some(new Tuple<Component, Component>(composition_012, component_3)));

		// The list keeps construction order: the four stages first, then composition_01,
		// composition_012 and composition_0123. This way every composition comes after each part
		// it records. All seven objects are built once, so each call of the returned function sees
		// the same instances.
		FSharpList<Component> components = FSharpList<Component>.Cons(component_0, FSharpList<Component>.Cons(component_1,
			FSharpList<Component>.Cons(component_2, FSharpList<Component>.Cons(component_3,
				FSharpList<Component>.Cons(composition_01, FSharpList<Component>.Cons(composition_012,
					FSharpList<Component>.Cons(composition_0123, FSharpList<Component>.Empty)))))));

		// The string argument is the head theory's path. The returned function writes the theories
		// of the same initialState and component list on every call, and returns Unit.
		return FuncConvert.FromAction<string>(headPath => {
			// The output directory is fixed, and the caller supplies only the head path. Because
			// the directory is relative, each call resolves it against the working directory
			// current at that moment. A call repeats the same work on the same captured list and
			// initial state; nothing is recomputed from the input file.
			Prover.prove("./proof_small_simple", initialState, components, headPath);
		});
    }
}
