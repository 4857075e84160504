/*
 * Generates proof-script text in Isar syntax showing that each terminal case of a component
 * reaches a sink state. terminatesCases names every entry of comp.terminal c0, c1, … and hands
 * each to terminatesCase, which wraps a case-specific body in a have/proof/qed block whose
 * hypothesis is named sub_hyp. For a non-empty reaction sequence the body comes from
 * terminatesCaseRec, which walks the sequence one reaction per depth, splits on each consumed
 * species, and nests the proof for the rest of the sequence inside each split. The remaining
 * helpers build the arithmetic facts used in those steps: firing counts a{n}, successor states
 * ns{n} and per-species equations. Facts are linked only by the names written into the text
 * (ns{d}, a_init{d}, exy{d}, ilt…), so a helper that emits a name and one that cites it must stay
 * in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Reactions;
using static Components;
using static Helper;


    public static partial class Terminates {

        /// <summary>
        /// Builds the guard for species the reaction needs but does not use up: each index whose
        /// reactant count r is positive and not above its product count yields "{init}!i≥r", passed
        /// to buildString with " ∧ " between the pieces. Example: reactants [2,1,0] and products
        /// [0,1,3] keep only index 1, giving "ns0!1≥1". Callers compare the result with "" to
        /// detect that no such species exists.
        /// </summary>
        public static string preconds<a>(Reaction rxn, a init) {
            Func<Tuple<int, Tuple<long, long>>, bool> neededNotUsedUp = ((Tuple<int, Tuple<long, long>> tuple) => {
                // r ≤ p excludes net-consumed species; r > 0 excludes species that are not
                // reactants at all.
                return tuple.Item2.Item1 <= tuple.Item2.Item2 && tuple.Item2.Item1 > 0;
            });
            Func<Tuple<int, Tuple<long, long>>, string> printGte = ((Tuple<int, Tuple<long, long>> tuple) => {
                return $"{init}!{tuple.Item1}≥{tuple.Item2.Item1}";
            });

            return buildString(
                ListModule.Filter(FuncConvert.FromFunc(neededNotUsedUp), ListModule.Indexed(ListModule.Zip(rxn.reactants, rxn.products))),
                " ∧ ", FuncConvert.FromFunc(printGte));
        }

        //proofs for terminal cases for c_N_idx = 0 and N_idx mod k = 0 or N_idx mod k = 1 etc

        public static string a_terminal_count<a, b>(Reaction rxn, a init, b idx, int i) {
            // Counts are narrowed from long to int. The result lists the possible remainders of
            // species i after a{idx} firings, with net loss v-p per firing: one alternative per
            // sub in 0..v-p-1, joined by ∨. Example v=3, p=1, init ns0, idx 1, i=2:
            // "a1*2+0=ns0!2-1∨a1*2+1=ns0!2-1". When v ≤ p, Math.Max makes the range empty.
            int v = (int)rxn.reactants[i];
            int p = (int)rxn.products[i];
  
            Func<int, string> subproof = (int sub) => {
                string precondsRes = preconds(rxn, init);
                // With no guard the plain equation is stated; otherwise it holds only under the
                // guard, and the negated guard forces a{idx}=0.
                if(precondsRes == "") {
                    return $"a{idx}*{v-p}+{sub}={init}!{i}-{p}";
                } else {
                    return $"({precondsRes}⟶a{idx}*{v}+{sub}={init}!{i}) ∧ (¬({precondsRes})⟶a{idx}=0)";
                }
            };

            return buildString(SeqModule.ToList(SeqModule.Initialize(Math.Max(0, v - p), FuncConvert.FromFunc((int x) => x))), "∨", FuncConvert.FromFunc(subproof));
        } 

        /// <summary>
        /// Recognises a two-term condition on species i of the form ±x_i plus a constant (species
        /// -1 marks a constant term, as in thisLeastConditions), with modulo above 1 and
        /// StartEnd.Init. The constant must be zero or of the opposite sign to x_i's coefficient,
        /// so x_i-1 passes while x_i+1 does not. Argument order matters: t1 must be the species
        /// term.
        /// </summary>
        internal static bool compWithinK(int i, CondTerm t1, CondTerm t2) {
            if(t1.scale.species == i && t2.scale.species == -1 && BigInteger.Abs(t1.scale.mul) == 1) {
                bool signOk = t2.scale.mul == 0 || (t2.scale.mul < 0) != (t1.scale.mul < 0);
                return signOk && t1.modulo > 1 && t1.startEnd.Equals(StartEnd.Init);
            }
            return false;
        }

        /// <summary>
        /// Keeps the accumulated (modulus, remainder) when it is set and strictly smaller;
        /// otherwise adopts t1's modulus with the constant's magnitude as remainder. Example: acc
        /// (2,1) against a modulo-4 term stays (2,1); acc (0,0) against modulo 2 with constant -1
        /// becomes (2,1). Equal moduli take the new term.
        /// </summary>
        internal static Tuple<int, BigInteger> nextModulus(BigInteger v, int m, CondTerm t1, CondTerm t2) {
            if(m != 0 && m < t1.modulo) {
                return new Tuple<int, BigInteger>(m, v);
            }
            return new Tuple<int, BigInteger>(t1.modulo, BigInteger.Abs(t2.scale.mul));
        }

        /// <summary>
        /// Tries to fix species i's remainder exactly from modulus facts in the case's conditions,
        /// instead of the disjunction a_terminal_count gives. It falls back to a_terminal_count
        /// when net consumption is below 2 or when the smallest modulus found differs from the net
        /// consumption.
        /// </summary>
        public static string aTerminalModReduct<a, b>(FSharpSet<Cond> conds, Reaction rxn, a init, b idx, int i) {

            int consumption = (int)rxn.reactants[i];
            int production = (int)rxn.products[i];

            // A net loss of 0 or 1 leaves at most one alternative, so no modulus can narrow the
            // choice.
            if(consumption - production < 2) {
                return a_terminal_count<a, b>(rxn, init, idx, i);
            }

            // The accumulator is (modulus, remainder), starting at (0, 0) where modulus 0 means
            // none found yet; conditions unrelated to species i leave it unchanged. Since ties
            // adopt the later term, the outcome can depend on the set's iteration order when
            // several conditions share a modulus.
            Func<Tuple<int, BigInteger>, Cond, Tuple<int, BigInteger>> foldCond = (Tuple<int, BigInteger> acc, Cond cond) => {
                int accModulo = acc.Item1;
                BigInteger accFactor = acc.Item2;

                if(cond.terms.Count == 1) {
                    CondTerm cTerm = cond.terms.MinimumElement;
                    // A lone ±x_i term with modulo above 1 records remainder 0; a strictly smaller
                    // modulus already held is kept.
                    if(cTerm.scale.species == i && BigInteger.Abs(cTerm.scale.mul) == 1 && cTerm.modulo > 1
                        && cTerm.startEnd.Equals(StartEnd.Init)) {
                        if(accModulo == 0) {
                            return new Tuple<int, BigInteger>(cTerm.modulo, new BigInteger(0));
                        } else if(accModulo < cTerm.modulo) {
                            return acc;
                        } else {
                            return new Tuple<int, BigInteger>(cTerm.modulo, new BigInteger(0));
                        }
                                       
                    }

                } else if(cond.terms.Count == 2) {
                    // Set order does not tell which term is the species one, so both orders are
                    // tried.
                    List<CondTerm> condL = cond.terms.ToList();
                    CondTerm cTerm1 = condL[0];
                    CondTerm cTerm2 = condL[1];
                    if(compWithinK(i, cTerm1, cTerm2)) {
                        return nextModulus(accFactor, accModulo, cTerm1, cTerm2);
                    } else if(compWithinK(i, cTerm2, cTerm1)) {
                        return nextModulus(accFactor, accModulo, cTerm2, cTerm1);
                    }
                }
                return acc;
            };

            Tuple<int, BigInteger> subProducts = SetModule.Fold(FuncConvert.FromFunc(foldCond), new Tuple<int, BigInteger>(0, new BigInteger(0)), conds);

            BigInteger v = subProducts.Item2;
            int m = subProducts.Item1;

            //for all other cases, at these products we don't know what terminal case we're in
            //so we can't prove that it will eventually stop 

            if(m != consumption - production) {
                return a_terminal_count<a, b>(rxn, init, idx, i);
            }

            // Example: consumption 3 and production 1 need m = 2; a condition on x_i with modulo 2
            // and constant -1 gives v = 1 and the single equation "a1*2+1=ns0!i-1".
            string precondsRes = preconds(rxn, init);
            if(precondsRes == "") {
                return $"a{idx}*{consumption-production}+{v}={init}!{i}-{production}";
            } else {
                return $"({precondsRes}⟶a{idx}*{consumption}+{v}={init}!{i}) ∧ (¬({precondsRes})⟶a{idx}=0)";
            }
        }

        /// <summary>
        /// Produces the names name1 … nameN, one per reaction in rxns, separated by spaces; only
        /// the list's length is read, so order is irrelevant. Example: ("a_init", two reactions)
        /// gives "a_init1 a_init2".
        /// </summary>
        public static string someDefs<a, b>(a name, FSharpList<b> rxns) {
            return buildString(SeqModule.ToList(SeqModule.Initialize(rxns.Length, FuncConvert.FromFunc((int x) => x + 1))), " ", FuncConvert.FromFunc((int i) => $"{name}{i}"));
        }

        /// <summary>
        /// States the species vector after the reaction fires aName times: each entry is init!idx
        /// shifted by the net change (products minus reactants) times aName, and unchanged species
        /// stay bare. Example: reactants [2,0,1], products [0,1,1], aName a1 give
        /// "ns1=[ns0!0-2*a1,ns0!1+1*a1,ns0!2]".
        /// </summary>
        public static string terminal_state<a, b, c>(Reaction rxn, a reach, b init, c aName) {
            string elements = buildString(ListModule.Indexed(ListModule.Zip(rxn.reactants, rxn.products)), ",", FuncConvert.FromFunc((Tuple<int, Tuple<long, long>> tuple ) => {
                int idx = tuple.Item1;
                long reactant = tuple.Item2.Item1;
                long product = tuple.Item2.Item2;
                long change = product-reactant;
                string multString;
                if(change == 0) {
                    multString = "";
                }
                else if(change < 0) {
                    // The negative number already carries its minus sign, so only the positive
                    // branch adds "+".
                    multString = $"{change}*{aName}"; 
                } else {
                    multString = $"+{change}*{aName}";
                }
                return $"{init}!{idx}{multString}";
            }));
            
            return $"{reach}=[{elements}]";

        }

        /// <summary>
        /// Emits one fact ilt{i}_{rxnIdx} per species index i below num, each stating the firing
        /// bound and balance of reaction rxnIdx+1 at that single i. The text cites
        /// ns{rxnIdx}lt{width}_hyp, so width must be the species whose subproof is open, as
        /// terminatesCaseRec passes it.
        /// </summary>
        public static string reachedCases<a>(int rxnIdx, int num, a width) {
            return buildString(SeqModule.ToList(SeqModule.Initialize(Math.Max(0, num), FuncConvert.FromFunc((int x) => x))), "\n", FuncConvert.FromFunc((int i) =>
    
                    $@"
        have ilt{i}_{rxnIdx}: ""∀i. i={i}⟶(a{rxnIdx+1}=0 ∨ ns{rxnIdx}!i ≥ rs{rxnIdx+1}!i+(rs{rxnIdx+1}!i-ps{rxnIdx+1}!i)*(a{rxnIdx+1}-1)) 
        ∧ ns{rxnIdx+1}!i+rs{rxnIdx+1}!i*a{rxnIdx+1} = ns{rxnIdx}!i+ps{rxnIdx+1}!i*a{rxnIdx+1}""
            using no_out_equiv a_init{rxnIdx+1} rp_val{rxnIdx+1} ns_init{rxnIdx+1} sub_hyp notsink ns{rxnIdx}lt{width}_hyp by force"));
        }

        /// <summary>
        /// Lists the same ilt{i}_{rxnIdx} names reachedCases emits, so they can be cited together;
        /// both calls must use the same rxnIdx and num.
        /// </summary>
        public static string reachedCasesIdentifiers<a>(a rxnIdx, int num) {
            return buildString(SeqModule.ToList(SeqModule.Initialize(Math.Max(0, num), FuncConvert.FromFunc((int x) => x))), " ", FuncConvert.FromFunc((int i) =>
    
                    $@"ilt{i}_{rxnIdx}"));
        }

        /// <summary>
        /// Prepends the reaction's per-species net change (product minus reactant) to prevIncr, so
        /// the newest reaction's vector comes first. Example: reactants [2,0], products [0,1] add
        /// [-2,1].
        /// </summary>
        public static FSharpList<FSharpList<long>> appendIncr(FSharpList<FSharpList<long>> prevIncr, Reaction rxn){


            return FSharpList<FSharpList<long>>.Cons(ListModule.Map(FuncConvert.FromFunc((Tuple<long, long> tuple) => {
                return tuple.Item2 - tuple.Item1;
            }), ListModule.Zip(rxn.reactants, rxn.products)), prevIncr);
        }

        /// <summary>
        /// For species i, consuming r and producing p per firing, builds one LTE condition against
        /// every other entry of consumptionAmounts, skipping i itself. With r', p' of the other
        /// species j, the four terms are (r'-p')·x_i, constant (r-p)·r, -(r-p)·x_j and constant
        /// -(r'-p')·r'. Example: i with (3,1) against j with (2,1) gives 1·x_i + 6 - 2·x_j - 2.
        /// </summary>
        public static FSharpList<Cond> thisLeastConditions(FSharpList<Tuple<int, Tuple<long, long>>> consumptionAmounts, int i, Tuple<long, long> amounts) {
            long r = amounts.Item1;
            long p = amounts.Item2;


            return ListModule.Map(FuncConvert.FromFunc((Tuple<int, Tuple<long, long>> other) => {
                long r_ = other.Item2.Item1;
                long p_ = other.Item2.Item2;
                int species = other.Item1;

                return new Cond(new FSharpSet<CondTerm>(
                        FSharpList<CondTerm>.Cons(
                            new CondTerm( new SpeciesScale(r_ - p_, i), StartEnd.Init, 0),
                        FSharpList<CondTerm>.Cons(
                            new CondTerm( new SpeciesScale((r - p)*r, -1), StartEnd.Init, 0), 
                        FSharpList<CondTerm>.Cons(
                            new CondTerm( new SpeciesScale(-(r - p), species), StartEnd.Init, 0),
                        FSharpList<CondTerm>.Cons(
                            new CondTerm( new SpeciesScale(-(r_ - p_)*r_, -1), StartEnd.Init, 0),
                        FSharpList<CondTerm>.Empty))))), Comparator.LTE);
                }), ListModule.Filter(FuncConvert.FromFunc((Tuple<int, Tuple<long, long>> other) => {
                    int species = other.Item1;
                    return species != i;
                }),
            consumptionAmounts));
        }

        //preconds: starting conditions for enabled reaction
        //depth: what depth am I at

        public static string terminatesCaseRec(FSharpSet<Cond> preconds, Component comp, int depth, FSharpList<Reaction> rxns, FSharpList<Reaction> prevRxns) {

            // An empty F# list has a null tail, so this is the base case after every reaction of
            // the sequence is handled. The emitted text proves ns{depth} is a sink from the a_init
            // and ns_init facts of all earlier reactions and names the result exy{depth}, which
            // the enclosing level cites.
            if(rxns.TailOrNull == null) {
                string nsName = $"ns{depth}";
                string aInits = someDefs("a_init", prevRxns);
                string nsInits = someDefs("ns_init", prevRxns);
                return $@"
        have ""{Start.sink_states(comp, nsName)}∧length ns{depth} = {Start.mol_num(comp)}"" 
            using {aInits} {nsInits} by auto
        hence ""sink rxns (Valid ns{depth})"" using terminal by blast
    
        hence empty_sink: ""sink rxns (reacts [] (Valid ns{depth}))""
        by (simp add: reacts_empty)
        have ""rxns_univ rxns []"" using rxns_univ_def by auto
        hence exy{depth}: ""∃ys. rxns_univ rxns ys ∧ sink rxns (reacts ys (Valid ns{depth}))"" using empty_sink by auto
        ";
            }

            // Recursive case: the head reaction fires a{depth+1} times from ns{depth}, giving
            // ns{depth+1}, and the tail is proved from there; prevRxns gains rxn so the base case
            // can count the init facts.
            Reaction rxn = rxns.Head;
            FSharpList<Reaction> rxnsTail = rxns.TailOrNull;

            //All species the new rxn consumes
            FSharpList<Tuple<int, Tuple<long, long>>> consumptionAmounts = 
                ListModule.Filter(FuncConvert.FromFunc((Tuple<int, Tuple<long, long>> amount) => {
                    long r = amount.Item2.Item1;
                    long p = amount.Item2.Item2;
                    // Only net consumption counts; species with r ≤ p appear instead in the guards
                    // built by preconds.
                    return r > p;
                }), ListModule.Indexed(ListModule.Zip(rxn.reactants, rxn.products)));

            //Conditions that must be true for rxn to take effect
            FSharpList<FSharpList<Cond>> someNeededConditions =
                ListModule.Map(FuncConvert.FromFunc((Tuple<int, Tuple<long, long>> amount) => {
                    int i = amount.Item1;

                    // One condition list per consumed species i, built by thisLeastConditions
                    // against all other consumed species.
                    return thisLeastConditions(consumptionAmounts, i, amount.Item2);
                }), consumptionAmounts);

            FSharpList<Tuple<Tuple<int, Tuple<long, long>>, FSharpList<Cond>>> neededZippedCts = ListModule.Zip(consumptionAmounts, someNeededConditions);

            //String for proof so that all subcases are handled.
            string neededCondsRes = buildString(
                neededZippedCts,
                "", FuncConvert.FromFunc((Tuple<Tuple<int, Tuple<long, long>>, FSharpList<Cond>> needed) => {
                    int species = needed.Item1.Item1;
                    FSharpList<Cond> neededConds = needed.Item2;

                    string ns_d = $"ns{depth}";
                    string ns_dp = $"ns{depth+1}";
                    string a_dp = $"a{depth+1}";

                    string conds = Result.condStrings(ns_d, ns_d, new FSharpSet<Cond>(neededConds));
                    // ns_init0 … ns_init{depth} are the state facts of every level so far, cited
                    // when proving a_init{depth+1}.
                    string initNames = buildString(SeqModule.ToList(SeqModule.Initialize(depth + 1, FuncConvert.FromFunc((int x) => x))), " ", FuncConvert.FromFunc((int x) => $"ns_init{x}"));
                    // Each consumed species opens its own subproof and embeds a full copy of the
                    // tail's proof, so the output grows with the product of consumed-species
                    // counts along the sequence.
                    string nextCase = terminatesCaseRec(preconds, comp, depth + 1, rxnsTail, FSharpList<Reaction>.Cons(rxn, prevRxns));
                    return $@"
                have ns{depth}lt{species}: ""{conds} 
    ⟶ (∃xs. rxns_univ rxns xs ∧ sink rxns (reacts xs (Valid ns{depth})))""
                proof
                    assume ns{depth}lt{species}_hyp: ""{conds}""
                    obtain a{depth+1} where ""{a_terminal_count(rxn, ns_d, depth+1, species)}""
                          using Nat.add_0_right dvdE mult.commute oddE mult.right_neutral notsink Suc_eq_plus1 old.nat.exhaust zero_less_numeral
                    by metis
                    hence a_init{depth+1}: ""{aTerminalModReduct(preconds, rxn, ns_d, depth+1, species)}""
                        using sub_hyp {initNames}
                        by presburger

                    obtain ns{depth+1} where ns_init{depth+1}: ""{terminal_state(rxn, ns_dp, ns_d, a_dp)}"" 
                    by blast
                    {nextCase}
                    {reachedCases(depth, Start.mol_num(comp), species)}
                    have ivals: ""∀i<length rs{depth+1}. {HelperText.possLtNum(Start.mol_num(comp))} 
            ⟶ (a{depth+1}=0 ∨ ns{depth}!i ≥ rs{depth+1}!i+(rs{depth+1}!i-ps{depth+1}!i)*(a{depth+1}-1)) ∧ ns{depth+1}!i+rs{depth+1}!i*a{depth+1} = ns{depth}!i+ps{depth+1}!i*a{depth+1}""
                        using i_poss_{Start.mol_num(comp)} rp_len{depth+1} {reachedCasesIdentifiers(depth, Start.mol_num(comp))} 
                        by {ivalsStrat(comp)}
                    have ""∀i<length rs{depth+1}. {HelperText.possLtNum(Start.mol_num(comp))}""
                        using rp_len{depth+1} i_poss_{Start.mol_num(comp)} by auto
                    hence ilt{depth}: ""∀i<length rs{depth+1}. (a{depth+1}=0 ∨ ns{depth}!i ≥ rs{depth+1}!i+(rs{depth+1}!i-ps{depth+1}!i)*(a{depth+1}-1)) ∧ ns{depth+1}!i+rs{depth+1}!i*a{depth+1} = ns{depth}!i+ps{depth+1}!i*a{depth+1}"" 
                        using ivals by simp
                    from rp_init{depth+1} have rv{depth}: ""(Rxn rs{depth+1} ps{depth+1})∈rxns"" using rxns_def by blast
                    from rp_val{depth+1} have vr{depth}: ""valid_rxn (Rxn rs{depth+1} ps{depth+1})"" by simp
                    from ns_init{depth} ns_init{depth+1} rp_len{depth+1} have r_len{depth}: ""length rs{depth+1} = length ns{depth} ∧ length ns{depth} = length ns{depth+1}""
                        by simp
                    hence ""(∃rs ps. (Rxn rs ps)∈rxns ∧ valid_rxn (Rxn rs ps) 
                ∧ length rs = length ns{depth}
                    ∧ (∀i < length rs. (a{depth+1}=0 ∨ ns{depth}!i ≥ rs!i+(rs!i-ps!i)*(a{depth+1}-1)) ∧ ns{depth+1}!i+rs!i*a{depth+1} = ns{depth}!i+ps!i*a{depth+1}))""
                    using ilt{depth} rv{depth} vr{depth} by blast
                    hence ""(∃rs ps. (Rxn rs ps)∈rxns ∧ valid_rxn (Rxn rs ps) 
                ∧ length rs = length ns{depth}
                    ∧ (∀i < length rs. (a{depth+1}=0 ∨ ns{depth}!i ≥ rs!i+(rs!i-ps!i)*(a{depth+1}-1)) ∧ ns{depth+1}!i = ns{depth}!i+ps!i*a{depth+1}-rs!i*a{depth+1}))""
                        by (metis diff_add_inverse2)
                    thus ""∃xs. rxns_univ rxns xs ∧ sink rxns (reacts xs (Valid ns{depth}))"" 
                    using terminal_path exy{depth+1} r_len{depth} by blast
                qed
            ";
                    }));

            string rxnName = $"rxn{rxn.id}";
            string rsName = $"rs{depth+1}";
            string psName = $"ps{depth+1}";
            // ltNames gathers every per-species subproof name so the final show can combine all
            // cases; rxnName must match the rxn{id} definitions cited as {rxnName}_def.
            string ltNames = buildString(consumptionAmounts, " ", FuncConvert.FromFunc((Tuple<int, Tuple<long, long>> amount) => $"ns{depth}lt{amount.Item1}"));
        
            // The level is named exy{depth}, the name its parent's terminal_path step cites as
            // exy{depth+1}; rs and ps{depth+1} are bound to the head reaction's vectors, with
            // their length fixed to the species count.
            return $@"
        have exy{depth}: ""True ⟶ (∃xs. rxns_univ rxns xs ∧ sink rxns (reacts xs (Valid ns{depth})))""
            proof
            obtain rs{depth+1} ps{depth+1} where rp_init{depth+1}: ""Rxn rs{depth+1} ps{depth+1} = {rxnName}"" by (simp add: {Start.reaction_defs(comp)})
            hence rp_val{depth+1}: ""{Reactions.rpVal(rsName, psName, rxn)}""
            using {rxnName}_def by (metis rxn.inject)
            hence rp_len{depth+1}: ""length rs{depth+1} = {Start.mol_num(comp)}"" by auto
            {neededCondsRes}
            show ""(∃xs. rxns_univ rxns xs ∧ sink rxns (reacts xs (Valid ns{depth})))""
            using {ltNames}
            by auto
        qed
        ";
        }



        /// <summary>
        /// Proof method for the ivals step; the component is not consulted and "auto" is always
        /// returned.
        /// </summary>
        public static string ivalsStrat(Component comp) {
            return "auto";
        }

        /// <summary>
        /// An empty sequence: the case's conditions make ns0 a sink, which notsink denies.
        /// </summary>
        public static string terminatesCaseEmpty<c, a, b>(Component comp, a reach, b init) {
            return "from sub_hyp notsink show \"(∃ys ns. rxns_univ rxns ys ∧ reacts ys (Valid ns0) = Valid ns ∧ sink rxns (Valid ns))\"\r\n            by auto";
        }

        /// <summary>
        /// A non-empty sequence: the recursion ends with exy0 about ns0, from which the goal follows.
        /// </summary>
        public static string terminatesCaseNonempty<a, b>(Component comp, a reach, b init, string caseName, Tuple<FSharpSet<Cond>, FSharpList<Reaction>> terminalCase) {
            // Depth 0 and an empty prevRxns make the first reaction step from ns0, so the
            // outermost fact is exy0, cited in the closing line.
            string steps = terminatesCaseRec(terminalCase.Item1, comp, 0, terminalCase.Item2, FSharpList<Reaction>.Empty);
            return $"{steps}\r\n        from exy0 show \"(∃ys ns. rxns_univ rxns ys ∧ reacts ys (Valid ns0) = Valid ns ∧ sink rxns (Valid ns))\"\r\n            by auto";
        }

        public static string terminatesCase<a>(
            Component comp, 
            a reach, 
            a init, 
            string caseName, 
            Tuple<FSharpSet<Cond>, FSharpList<Reaction>> terminalCase) {
            
            // A terminal case pairs the conditions that select it with the reaction sequence taken
            // from there.
            FSharpSet<Cond> terminalMConds = terminalCase.Item1;
            FSharpList<Reaction> takenSequence = terminalCase.Item2;
            string details;

            //This is the "induction" on the list of reaction. 
            switch(takenSequence.Length) {
                case 0:
                    details = terminatesCaseEmpty<Component, a, a>(comp, reach, init);
                    break;
                default:
                    details = terminatesCaseNonempty<a, a>(comp, reach, init, caseName, new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>(terminalMConds, takenSequence));
                    break;
            }
           
            // The case's conditions become the assumption sub_hyp; text from aTerminalModReduct,
            // reachedCases and terminatesCaseEmpty cites it by that name, so the name must not
            // change.
            return $@"
    have {caseName}: ""{Result.condStrings(reach, init, terminalMConds)} ⟶ (∃ys ns. rxns_univ rxns ys ∧ reacts ys (Valid ns0) = Valid ns ∧ sink rxns (Valid ns))""
    proof
        assume sub_hyp: ""{Result.condStrings(reach, init, terminalMConds)}""
        {details}
    qed
";
        }

        /// <summary>
        /// Names the terminal cases c0 … c{n-1}, n being the count of comp.terminal;
        /// terminatesCases zips these with the set listed in its own order, so the i-th name goes
        /// with the i-th case.
        /// </summary>
        public static FSharpList<string> terminalCaseNameList(Component comp) {
            return ListModule.Map(FuncConvert.FromFunc((int i) => {
                return $"c{i}";
                }), SeqModule.ToList(SeqModule.Initialize(SetModule.Count(comp.terminal), FuncConvert.FromFunc((int x) => x))));
        }

        public static string terminalCaseNames(Component comp) {
            // The same names separated by spaces, for citing all cases at once.
            return buildString(Terminates.terminalCaseNameList(comp), " ", FuncConvert.FromFunc((string x) => x));
        }

        public static string terminatesCases<a>(Component comp, a reach, a init) {

            // Both lists derive from comp.terminal and so have equal length, which ListModule.Zip
            // requires; each named case becomes its own have block, concatenated with no separator
            // since the blocks carry their own line breaks.
            return buildString(ListModule.Zip(Terminates.terminalCaseNameList(comp), SetModule.ToList(comp.terminal)), "", FuncConvert.FromFunc((Tuple<string, Tuple<FSharpSet<Cond>, FSharpList<Reaction>>> namedCase) => {
                return Terminates.terminatesCase<a>(comp, reach, init, namedCase.Item1, namedCase.Item2);
            })
            );
        }



    }
