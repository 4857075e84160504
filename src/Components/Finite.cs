/*
 * Builds proof-script text for a component, as strings in an Isabelle-like syntax, from its bounds
 * and its species count. The Finite helpers split species indices by whether Direct.effects
 * reports them as changed by the reactions. Changed indices get upper-bound conjuncts. Unchanged
 * ones get equalities, per-index proof steps and the matching step names. Monotonic renders bounds
 * for indices that Direct.monoIncr reports and a proof block for the monotonic lemma.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using static Reactions;
using stochLang;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;


public static partial class Components{
    public static class Finite{
        /// <summary>
        /// Each term becomes init!species*mul, separated by "+"; for example, init "s" with species
        /// 2 and mul 3 gives "s!2*3".
        /// </summary>
        public static string termsString<a>(a init, IEnumerable<SpeciesScale> terms) =>
            Helper.buildString<SpeciesScale>(terms, "+", 
                 term => $"{init}!{term.species}*{term.mul}"
            );

        /// <summary>
        /// Renders every bound as a sum of terms, with ", " as separator, in the order of
        /// comp.bounds.
        /// </summary>
        public static string upperBoundState<a>(Component comp, a init) =>
            Helper.buildString(comp.bounds, ", ", 
                bound => termsString(init, bound)
            );

        /// <summary>
        /// Zipping with 0..n-1 pairs each bound with its index, and only affected indices are kept,
        /// giving conjuncts such as "r!1 ≤ s!0*2".
        /// </summary>
        public static string upperBoundInvar<a, b>(Component comp, a reach, b init) =>
            Helper.buildString(
                    comp.bounds.Zip(ListModule.OfSeq(Enumerable.Range(0, comp.bounds.Length))).Where(
                        tupledArg => Direct.effects(comp, tupledArg.Item2)
                    ), " ∧ ",
                tupledArg => $"{reach}!{tupledArg.Item2} ≤ {termsString(init, tupledArg.Item1)}");

        /// <summary>
        /// Same selection as upperBoundInvar, but each affected index is compared with init at that
        /// index instead of the bound's terms.
        /// </summary>
        public static string upperBoundInvarDirect<a, b>(Component comp, a reach, b init) =>
            Helper.buildString(
                    comp.bounds.Zip(ListModule.OfSeq(Enumerable.Range(0, comp.bounds.Length))).Where(
                        tupledArg => Direct.effects(comp, tupledArg.Item2)
                    ), " ∧ ",
                tupledArg => $"{reach}!{tupledArg.Item2} ≤ {init}!{tupledArg.Item2}");

        public static string noEffectLt(Component comp, string setName)
        {
            // An empty set name adds no prefix; otherwise the name and a dot qualify rxns.
            string prepend = string.Equals(setName, "") ? "" : $"{setName}.";
            string result = Helper.buildString(
                ListModule.OfSeq(Enumerable.Range(0, Start.mol_num(comp))).Where(i => !Direct.effects(comp, i)), " ∧ ",
                i => $"¬effects {i} {prepend}rxns ∧ ({i}::nat) < {Start.mol_num(comp)}");
            // When every species is affected, no conjunct is produced, so "True" stands in as a
            // neutral premise.
            return string.Equals(result, "") ? "True" : result;
        }



        /// <summary>
        /// The complement of upperBoundInvar: unaffected indices are stated equal to their initial
        /// value.
        /// </summary>
        public static string upperBoundConst<a, b>(Component comp, a reach, b init) =>
            Helper.buildString(
                    comp.bounds.Zip(ListModule.OfSeq(Enumerable.Range(0, comp.bounds.Length))).Where(
                        tupledArg => !Direct.effects(comp, tupledArg.Item2)
                    ), " ∧ ",
                tupledArg => $"{reach}!{tupledArg.Item2} = {init}!{tupledArg.Item2}");



        /// <summary>
        /// Emits, for each unaffected index, a three-step block that derives reach!i = init!i and
        /// then names the bound fact nochange_i.
        /// </summary>
        public static string noEffectBounds<a, b, c>(Component comp, a reach, b init, c bound) =>
            Helper.buildString(
                    comp.bounds.Zip(ListModule.OfSeq(Enumerable.Range(0, comp.bounds.Length))).Where(
                        tupledArg => !Direct.effects(comp, tupledArg.Item2)
                    ), "",
                tupledArg => {
                    int i = tupledArg.Item2;
                    FSharpSet<SpeciesScale> bound_i = tupledArg.Item1;
                    return
                    $@"
            have ""¬effects {i} rxns ∧ ({i}::nat) < {Start.mol_num(comp)}"" 
                using effected lt_{Start.mol_num(comp)} by simp
            hence ""{reach}!{i} = {init}!{i}"" 
                using hyp no_effect_action ms_len mol_{Start.mol_num(comp)} by fastforce
            hence nochange_{i}: ""{reach}!{i} ≤ {bound}!{i}"" 
                using cs_init by fastforce
        ";
        });



        /// <summary>
        /// Lists the nochange_i names with the same filter and index order as noEffectBounds, so
        /// the facts it defines can be cited together.
        /// </summary>
        public static string noEffectBoundNames(Component comp) =>
            Helper.buildString(
                ListModule.OfSeq(Enumerable.Range(0, comp.bounds.Length)).Where(
                    i => !Direct.effects(comp, i)),
                " ",
                i => $"nochange_{i}");


    }


    public static class Monotonic{

        /// <summary>
        /// Only indices that Direct.monoIncr reports are bounded, each cast to int.
        /// </summary>
        public static string boundForInvariant<a, b>(Component comp, a reach, b init) =>
               Helper.buildString(
                   ListModule.OfSeq(Enumerable.Range(0, comp.bounds.Length)).Where(
                       i => Direct.monoIncr(comp, i)),
                   " ∧ ",
                    i => ($"{reach}!{i} ≤ {init.ToString()}::int")
                );

        /// <summary>
        /// Proof of the monotonic lemma. Where no species increases, the premise cannot hold for
        /// any i below the species count.
        /// </summary>
        public static string monoProof(Component comp)
        {
            int molNum = Start.mol_num(comp);
            string mono = Direct.mono_rs_lte_ps(comp);
            // An empty result from mono_rs_lte_ps means no species increases, so the short closing
            // line is used instead of the full proof.
            if (string.Equals(mono, ""))
            {
                return $"    using i_poss_{molNum} by auto";
            }
            // The proof steps from the reaction options to their values, and then to the monotonic
            // condition, before concluding mono_incr.
            return
            $@"proof
    assume hyp: ""{Direct.exclude_cond("∧", "≠", Direct.monoIncr, comp)} ∧ i < {molNum}""
    have ""∀rs ps. (Rxn rs ps)∈rxns ⟶ {Start.rp_options(comp)}""
        using rxns_def by auto
    hence ""∀rs ps. (Rxn rs ps)∈rxns ⟶ {Start.rpval_options(comp)}""
        by (simp add: {Start.reaction_defs(comp)})
    hence ""∀rs ps. (Rxn rs ps)∈rxns ⟶ {mono}""
        by auto
    thus ""mono_incr rxns i"" using hyp mono_incr_def
        by fastforce
qed";
        }

    }



}
