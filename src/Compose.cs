/*
 * Builds the text of an Isabelle theory which proves that a component made by joining two
 * sub-components keeps their properties. proofText fills one large format template with component
 * names, the composite's molecule count and proposition fragments rendered by helper functions.
 * The small function objects below are passed to those helpers to render goals, join names or test
 * one molecule index. None of them holds state, so each exposes a single shared Instance. In the
 * generated proof, comp0's reactions take the start state ms to an intermediate state qs, then
 * comp1's reactions take qs to the final state ns.
 */
using Microsoft.FSharp.Core;
using static Components;
using Microsoft.FSharp.Collections;
using System;
using System.Diagnostics;
using System.Numerics;
using static Helper;
using static Compose;
using static Rxn;
using static Reactions;
using static Start;
using static Intersect;
using static ComposeResult;
using static Ordering;
using static Result;
using static stochLang.Direct;
using static Components.Finite;

public static class Compose
{
    /// <summary>
    /// comp names the generated theory, and its goals and molecule count drive the combined lemmas.
    /// comp0 and comp1 are the imported theories whose reaction sets are unioned into rxns.
    /// initialCounts is used only by zeros and compUnaffectedAndKnown, which describe the start
    /// state ms and what comp0 leaves unchanged in qs.
    /// </summary>
    public static string proofText(FSharpList<int> initialCounts, Component comp0, Component comp1, Component comp)
    {
        // m is the length required of every state list in the hypotheses. It is also the suffix of
        // the exported lemma mol_m, so a later composition that imports this theory can cite it as
        // name.mol_m, just as this text cites comp0.mol_m and comp1.mol_m.
        int m = mol_num(comp);
        // Used only in the ordering lemma. For m = 3 the bound is 2, so "i < 3 ∨ i > 2" holds for
        // every natural number, which lets metis join the gt fact (indexes above 2) with the
        // per-case facts (indexes below 3).
        int m2 = m - 1;
        // Arguments are matched by index, so adding a placeholder means renumbering every later
        // index and shifting the argument list to match. A doubled brace prints a single brace:
        // "{{{5}}}" wraps the reaction list in a set literal, and "{{}}" prints the empty set used
        // in no_intersect.
        return string.Format("\r\ntheory {0}\r\n    imports {1} {2} head helper\r\nbegin\r\n\r\ndefinition rxns:: \"rxn set\"\r\n  where\r\n    \"rxns = {3}.rxns∪{4}.rxns\"\r\n\r\nlemma rxns_val: \"rxns = {{{5}}}\"\r\n    using {6}.rxns_val {7}.rxns_val rxns_def by auto\r\n\r\nlemma no_intersect: \"{8}.rxns∩{9}.rxns = {{}}\" \r\nproof\r\n  show \"{{}} ⊆ {10}.rxns∩{11}.rxns\" by auto\r\n  {12}\r\n  {13}\r\n  have \"∀x∈{14}.rxns. {15}\"\r\n    using {16}.rxns_val\r\n    by auto\r\n  hence \"∀x∈{17}.rxns. x∉{18}.rxns\"\r\n    using none_in by auto\r\n  thus \"{19}.rxns∩{20}.rxns ⊆ {{}}\" by blast\r\nqed\r\n\r\nlemma ordering: \"True ⟶ set_follows {21}.rxns {22}.rxns\"\r\nproof\r\n    have gt: \"∀i>{23}. (depends i {24}.rxns ⟶ mono_incr {25}.rxns i)\r\n ∧ (effects i {26}.rxns ⟶ ¬depends i {27}.rxns)\"\r\n    using {28}.mol_{29} {30}.mol_{31} {32}.dependencies_contra {33}.effected\r\n    by simp\r\n    {34}\r\n\r\n    have \"∀(i::nat). i < {35} ∨ i > {36}\" by auto\r\n    hence \"∀i. (depends i {37}.rxns ⟶ mono_incr {38}.rxns i)\r\n ∧ (effects i {39}.rxns ⟶ ¬depends i {40}.rxns)\"\r\n        using gt {41} i_poss_{42} \r\n        by metis\r\n    \r\n    thus \"set_follows {43}.rxns {44}.rxns\" \r\n        using set_follows_def by simp\r\nqed\r\n\r\nlemma composable: \"rxns_univ rxns xs ∧ length ms = {45} ∧ reacts xs (Valid ms) = Valid ns ⟶\r\n(∃ys. ys = (filter (in_rxns_set {46}.rxns) ys)@(filter (in_rxns_set {47}.rxns) ys)\r\n ∧ reacts ys (Valid ms) = Valid ns ∧ rxns_univ rxns ys)\"\r\n  using ordering no_intersect {48}.mol_{49} {50}.mol_{51} rxns_def reorder by metis\r\n\r\nlemma result: \"rxns_univ rxns xs ∧ length ms = {52} ∧ reacts xs (Valid ms) = Valid ns\r\n ∧ sink rxns (Valid ns) ∧ (Valid ms)∈start_states\r\n⟶ {53}\"\r\nproof\r\n  assume hyp: \"rxns_univ rxns xs ∧ length ms = {54} ∧ reacts xs (Valid ms) = Valid ns\r\n ∧ sink rxns (Valid ns) ∧ (Valid ms)∈start_states\"\r\n  hence mzro: \"{55}\" using start_states_def by auto\r\n  then obtain ys where ys_init: \"ys = (filter (in_rxns_set {56}.rxns) ys)@(filter (in_rxns_set {57}.rxns) ys)\r\n ∧ reacts ys (Valid ms) = Valid ns ∧ rxns_univ rxns ys\" using composable hyp by blast\r\n  then obtain as bs where ab_init: \"as = (filter (in_rxns_set {58}.rxns) ys)\r\n ∧ bs = (filter (in_rxns_set {59}.rxns) ys) ∧ reacts (bs@as) (Valid ms) = Valid ns\" by metis\r\n  hence ab_univ: \"rxns_univ {60}.rxns as ∧ rxns_univ {61}.rxns bs\" using rxns_univ_def filter_univ by blast\r\n\r\n  obtain qs where qs_init: \"reacts as (Valid ms) = Valid qs\" using ab_init prev_somes by blast\r\n  hence qs_sink: \"sink {62}.rxns (Valid qs)\" using ab_univ ab_init hyp sink_compose ordering rxns_def\r\n    by (metis {63}.mol_{64} {65}.mol_{66})\r\n  hence qsv: \"{67}\"\r\n    using {68}.result hyp qs_init ab_univ mzro by fastforce\r\n  \r\n  have \"{69}\" using {70}.effected lt_{71} by simp\r\n  hence \"{72}\" \r\n    using qs_init ab_univ hyp qs_init no_effect_action {73}.mol_{74} by blast\r\n  hence qsv0: \"{75}\" using mzro by auto\r\n\r\n  from hyp have qs_len: \"length qs = {76}\" using mol_counts qs_init by auto\r\n\r\n  have bs_act: \"reacts bs (Valid qs) = Valid ns\" using qs_init hyp ab_init reacts_seq_unfold by metis\r\n  have ns_sink: \"sink {77}.rxns (Valid ns)\" \r\n    using hyp sink_compose {78}.rxns_def by (simp add: rxns_def)\r\n  hence nsv: \"{79}\" \r\n    using bs_act {80}.result qs_len ab_univ qsv0 by fastforce\r\n\r\n  have \"{81}\" using {82}.effected lt_{83} by simp\r\n  hence nochange: \"{84}\"\r\n    using bs_act {85}.mol_{86} lt_{87} qs_len ab_univ no_effect_action by blast\r\n  {88}\r\n  show \"{89}\" \r\n    using {90}\r\n    by auto\r\nqed\r\n\r\nlemma mol_{91}: \"rxns_lens {92} rxns\"\r\n  using {93}.mol_{94} {95}.mol_{96} rxns_def rxns_lens_union by metis\r\n\r\nlemma effected: \"{97} ⟶ ¬effects i rxns\"\r\n  using {98}.effected rxns_def {99}.effected effects_def by fastforce\r\n\r\nlemma dependencies: \"depends i rxns ⟶ {100}\"\r\n  using {101}.dependencies rxns_def {102}.dependencies depends_def by fastforce\r\n\r\nlemma dependencies_contra: \"{103} ⟶ ¬depends i rxns\"\r\n    using dependencies by blast\r\n\r\nlemma monotonic: \"i < {104} ∧ {105} ⟶ mono_incr rxns i\"\r\n  using {106}.monotonic {107}.monotonic mono_union by (simp add: rxns_def)\r\n\r\nlemma finite_states: \"bounded {108} rxns\"\r\n  using rxns_def {109}.finite_states {110}.finite_states bounded_compose no_intersect \r\n  {111}.mol_{112} {113}.mol_{114}\r\n  by (metis ordering)\r\n\r\nlemma terminates: \"length us = {115} ∧ rxns_univ rxns xs ∧ reacts xs (Valid us) = Valid ms\r\n ⟶ (∃ys ns. rxns_univ rxns ys ∧ reacts ys (Valid ms) = Valid ns ∧ sink rxns (Valid ns))\"\r\nproof\r\n  assume hyp: \"length us = {116} ∧ rxns_univ rxns xs ∧ reacts xs (Valid us) = Valid ms\"\r\n  hence mlen: \"length ms = {117}\" using mol_counts by auto\r\n  have \"reacts [] (Valid ms) = Valid ms ∧ rxns_univ {118}.rxns []\" \r\n    using reacts_empty rxns_univ_def by simp\r\n  then obtain ys ns where ys_init: \"rxns_univ {119}.rxns ys ∧ reacts ys (Valid ms) = Valid ns\r\n ∧ sink {120}.rxns (Valid ns)\" using {121}.terminates mlen by blast\r\n  hence nlen: \"length ns = {122}\" using mol_counts mlen by force\r\n\r\n  have \"reacts [] (Valid ns) = Valid ns ∧ rxns_univ {123}.rxns []\"\r\n    using reacts_empty rxns_univ_def by simp\r\n  then obtain zs vs where zs_init: \"rxns_univ {124}.rxns zs ∧ reacts zs (Valid ns) = Valid vs\r\n∧ sink {125}.rxns (Valid vs)\" using {126}.terminates nlen ys_init by blast\r\n  hence \"sink {127}.rxns (Valid vs)\"\r\n    using ys_init {128}.terminates stay_sink\r\n    by (metis {129}.mol_{130} {131}.mol_{132} nlen ordering)\r\n  hence vsink: \"sink rxns (Valid vs)\" using rxns_def sink_compose zs_init by auto\r\n  have reachv: \"reacts (zs@ys) (Valid ms) = Valid vs\" \r\n    using ys_init zs_init by (simp add: reacts_seq_unfold)\r\n  have \"rxns_univ rxns (zs@ys)\" \r\n    using rxns_univ_def zs_init ys_init rxns_def by (metis univ_union)\r\n  thus \"(∃ys ns. rxns_univ rxns ys ∧ reacts ys (Valid ms) = Valid ns ∧ sink rxns (Valid ns))\"\r\n    using zs_init vsink reachv by blast\r\nqed\r\n\r\n\r\n\r\n\r\nend", comp.name, comp0.name, comp1.name, comp0.name, comp1.name, rxnList(comp0.reactions + comp1.reactions), comp0.name, comp1.name, comp0.name, comp1.name, comp0.name, comp1.name, rxnsNotEq(comp1, comp0), rxnsNotIn(comp1, comp0), comp0.name, rxnPoss<string>(comp0, "x"), comp0.name, comp0.name, comp1.name, comp0.name, comp1.name, comp0.name, comp1.name, m2, comp1.name, comp0.name, comp1.name, comp0.name, comp0.name, m, comp1.name, m, comp1.name, comp1.name, orderingCases(comp0, comp1), m, m2, comp1.name, comp0.name, comp1.name, comp0.name, buildString<string>(orderingCaseNamesList<Component>(comp0, comp1), " ", IdentityFormat.Instance), m, comp0.name, comp1.name, m, comp1.name, comp0.name, comp0.name, m, comp1.name, m, m, buildString<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(comp.goals, "∧", GoalNsMs.Instance), m, zeros<string>(initialCounts, "ms"), comp1.name, comp0.name, comp0.name, comp1.name, comp0.name, comp1.name, comp0.name, comp1.name, m, comp0.name, m, buildString<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(comp0.goals, "∧", GoalQsMs.Instance), comp0.name, noEffectLt(comp0, comp0.name), comp0.name, m, compUnaffected<string, string>(comp0, "qs", "ms"), comp0.name, m, compUnaffectedAndKnown<string>(initialCounts, comp0, "qs"), m, comp1.name, comp1.name, buildString<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(comp1.goals, "∧", GoalNsQs.Instance), comp1.name, noEffectLt(comp1, comp1.name), comp1.name, m, compUnaffected<string, string>(comp1, "ns", "qs"), comp1.name, m, m, resultsByCase<string>(comp, "ns", "ms"), buildString<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(comp.goals, "∧", GoalResultNsMs.Instance), resultsByCaseNames(comp), m, m, comp0.name, m, comp1.name, m, include_cond<string>("∧", "≠", EffectsCond.Instance, comp), comp0.name, comp1.name, include_cond<string>("∨", "=", DependsCond.Instance, comp), comp0.name, comp1.name, include_cond<string>("∧", "≠", DependsContraCond.Instance, comp), m, mono_opt(comp), comp0.name, comp1.name, m, comp0.name, comp1.name, comp0.name, m, comp1.name, m, m, m, m, comp0.name, comp0.name, comp0.name, comp0.name, m, comp1.name, comp1.name, comp1.name, comp1.name, comp0.name, comp0.name, comp0.name, m, comp1.name, m);
    }

    /// <summary>
    /// Passed to buildString with a space separator, so the ordering case names are printed
    /// unchanged and separated by spaces in the metis "using" list.
    /// </summary>
    [Serializable]
    internal sealed class IdentityFormat : FSharpFunc<string, string>
    {
        [DebuggerNonUserCode]
        internal IdentityFormat()
        {
        }

        public override string Invoke(string x)
        {
            return x;
        }

        internal static readonly IdentityFormat Instance = new IdentityFormat();
    }

    /// <summary>
    /// Renders one composite goal as a relation between the final state ns and the start state ms.
    /// buildString joins the rendered goals with ∧ to form the conclusion of the result lemma.
    /// </summary>
    [Serializable]
    internal sealed class GoalNsMs : FSharpFunc<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>, string>
    {
        [DebuggerNonUserCode]
        internal GoalNsMs()
        {
        }

        public override string Invoke(Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool> tupledArg)
        {
            // The tuple supplies two Cond sets and a flag, passed in that order after the two
            // state names.
            return Result.goalString<string, bool>("ns", "ms", tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
        }

        internal static readonly GoalNsMs Instance = new GoalNsMs();
    }

    /// <summary>
    /// Renders comp0's goals as relations between the intermediate state qs and ms. These make up
    /// the qsv fact, which comp0.result proves once qs is known to be a sink for comp0's reactions.
    /// </summary>
    [Serializable]
    internal sealed class GoalQsMs : FSharpFunc<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>, string>
    {
        [DebuggerNonUserCode]
        internal GoalQsMs()
        {
        }

        public override string Invoke(Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool> tupledArg)
        {
            return Result.goalString<string, bool>("qs", "ms", tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
        }

        internal static readonly GoalQsMs Instance = new GoalQsMs();
    }

    /// <summary>
    /// Renders comp1's goals as relations between ns and the intermediate state qs, forming the nsv
    /// fact proved from comp1.result.
    /// </summary>
    [Serializable]
    internal sealed class GoalNsQs : FSharpFunc<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>, string>
    {
        [DebuggerNonUserCode]
        internal GoalNsQs()
        {
        }

        public override string Invoke(Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool> tupledArg)
        {
            return Result.goalString<string, bool>("ns", "qs", tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
        }

        internal static readonly GoalNsQs Instance = new GoalNsQs();
    }

    /// <summary>
    /// Uses the same state names as GoalNsMs, so the "show" line it fills matches the result
    /// lemma's conclusion word for word. The proof only closes if the shown proposition is the
    /// pending goal.
    /// </summary>
    [Serializable]
    internal sealed class GoalResultNsMs : FSharpFunc<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>, string>
    {
        [DebuggerNonUserCode]
        internal GoalResultNsMs()
        {
        }

        public override string Invoke(Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool> tupledArg)
        {
            return Result.goalString<string, bool>("ns", "ms", tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
        }

        internal static readonly GoalResultNsMs Instance = new GoalResultNsMs();
    }

    /// <summary>
    /// Adapts effects(comp, i) to a two-argument function for include_cond. With "∧" and "≠" it
    /// forms the premise of the effected lemma.
    /// </summary>
    [Serializable]
    internal sealed class EffectsCond : OptimizedClosures.FSharpFunc<Component, int, bool>
    {
        [DebuggerNonUserCode]
        internal EffectsCond()
        {
        }

        public override bool Invoke(Component comp, int i)
        {
            return effects(comp, i);
        }

        internal static readonly EffectsCond Instance = new EffectsCond();
    }

    /// <summary>
    /// Adapts depends(comp, i) for include_cond. With "∨" and "=" it forms the conclusion of the
    /// dependencies lemma.
    /// </summary>
    [Serializable]
    internal sealed class DependsCond : OptimizedClosures.FSharpFunc<Component, int, bool>
    {
        [DebuggerNonUserCode]
        internal DependsCond()
        {
        }

        public override bool Invoke(Component comp, int i)
        {
            return depends(comp, i);
        }

        internal static readonly DependsCond Instance = new DependsCond();
    }

    /// <summary>
    /// Runs the same depends test as DependsCond but is paired with "∧" and "≠". It renders the
    /// premise of dependencies_contra, which the generated text derives from dependencies by blast.
    /// </summary>
    [Serializable]
    internal sealed class DependsContraCond : OptimizedClosures.FSharpFunc<Component, int, bool>
    {
        [DebuggerNonUserCode]
        internal DependsContraCond()
        {
        }

        public override bool Invoke(Component comp, int i)
        {
            return depends(comp, i);
        }

        internal static readonly DependsContraCond Instance = new DependsContraCond();
    }
}
