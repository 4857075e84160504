/*
 * Generates the complete text of an Isabelle theory from a Components.Component: definitions of
 * its reactions plus lemmas, each with its proof script, about reaction validity, sink states,
 * invariants, results, termination, reaction lengths, dependencies, effects, monotonicity and
 * boundedness. The one method fills a fixed template by splicing in fragments returned by helper
 * classes such as Start, Rxn, Reactions, Result, Invar, Terminates, Direct, Monotonic and Finite.
 * Each helper receives the component, and some also receive the names of proof variables. No state
 * is kept between calls. The result is only a string, so whether its proofs hold is decided when
 * Isabelle checks it.
 */
using static Components;
using stochLang;

/// <summary>
/// The order of lemmas in the template matters because later proofs cite earlier facts by name. For
/// example, terminates uses terminal, invar0 uses invar0_pres, finite_states uses invar0, and
/// dependencies_contra and effected use mol_{molNum}. Moving a lemma below one that cites it, or
/// renaming it in one place only, stops the generated theory from checking.
/// </summary>
public static class ComponentProof{
    /// <summary>
    /// Returns the theory named after comp.name, so that name has to be valid as an Isabelle theory
    /// name. Variable names are passed to helpers as C# strings, such as "ms", "ns", "ns0" and
    /// "cs". They must match the names bound by the nearby assume, fix and obtain steps in the
    /// template. If the two differ, the spliced fragment talks about a variable the surrounding
    /// proof never introduced.
    /// </summary>
    public static string proofText(Components.Component comp)
    {
        // Computed once and reused in three roles: as the required list length in hypotheses like
        // length ms = molNum, as the index bound in i < molNum, and inside lemma names. With
        // molNum 3 the lemma is called mol_3, and the proofs that follow cite mol_3. Name and
        // citations stay in step only because both come from this one value.
        var molNum = Start.mol_num(comp);
        // A verbatim interpolated string: doubled quotes become the single quotes around Isabelle
        // terms, and doubled braces become literal braces. So {{{Rxn.rxnList(...)}}} yields an
        // opening brace, the interpolated list and a closing brace, which together form a set
        // literal. Line breaks and indentation are copied as written. The invariant conjunction
        // comes from the same Helper.buildString call in invar0_cond, invar0 and finite_states,
        // and the goal conjunction appears twice in result. This keeps statements and conclusions
        // textually the same term, and editing only one copy would make them differ.
        return $@"
theory {comp.name}
    imports Main ""./head"" ""./helper""
begin

{Rxn.rxnsText(comp.reactions)}

lemma rxns_val: ""rxns = {{{Rxn.rxnList(comp.reactions)}}}""
    using rxns_def by auto

lemma rxns_valid_h: ""x∈rxns ⟶ valid_rxn x""
proof
    assume hyp: ""x∈rxns""
    hence x_v: ""{Start.react_options(comp)}"" using rxns_def by blast
    then obtain rs ps where rp_init: ""Rxn rs ps = x"" by (metis rxn.exhaust)
    hence rp_val: ""{Helper.buildString(comp.reactions, "∨", (Reactions.Reaction rxn) => Reactions.rpVal("rs", "ps", rxn))}""
    using {Start.reaction_defs(comp)} x_v by (metis rxn.inject)
    hence ""length rs = length ps"" by auto
    thus ""valid_rxn x"" using rp_init x_v
    by (metis valid_rxn.simps)
qed
lemma rxns_valid: ""valid_rxns rxns""
    using rxns_valid_h by (simp add: valid_rxns_def)

lemma terminal: ""length ms = {molNum} ⟶ (sink rxns (Valid ms) ⟷ {Start.sink_states(comp, "ms")})""
proof
    assume hyp: ""length ms = {molNum}""

    have forward: ""¬({Start.sink_states(comp, "ms")}) ⟶ ¬sink rxns (Valid ms)""
    proof
    assume sub_hyp: ""¬({Start.sink_states(comp, "ms")})""
    {Terminal.terminal_forward(comp)}
    qed

    have backward: ""{Start.sink_states(comp, "ms")} ⟶ sink rxns (Valid ms)""
    proof
    assume sub_hyp: ""{Start.sink_states(comp, "ms")}""
    {Terminal.terminal_backward(comp)}
    qed
    from forward backward show ""(sink rxns (Valid ms) ⟷ {Start.sink_states(comp, "ms")})"" by auto
qed

fun invar0_cond:: ""state ⇒ nat ⇒ state ⇒ bool""
    where
    ""invar0_cond (Valid ms) i (Valid ns) = (
        length ns = {molNum} 
        ∧ {Helper.buildString(comp.invariants, "\n\t\t\t∧", inv => Result.goalString("ns", "ms", inv.Item1, inv.Item2, inv.Item3))}
    )""
    | ""invar0_cond _ _ _ = False""

lemma invar0_pres: ""¬(not_in rxns x) ∧ invar0_cond (Valid ms) n (Valid as)
    ∧ (∃bs. react x (Valid as) = Valid bs)
    ⟶ invar0_cond (Valid ms) (n+1) (react x (Valid as))""
proof
    assume hyp: ""¬(not_in rxns x) ∧ invar0_cond (Valid ms) n (Valid as)
    ∧ (∃bs. react x (Valid as) = Valid bs)""
    hence x_cases: ""{Start.react_options(comp)}"" by (simp add: not_in_def rxns_def)

    {Invar.invarCaseProofs(comp)}
    from {Invar.invarCaseProofNames(comp)} show ""invar0_cond (Valid ms) (n+1) (react x (Valid as))""
        using x_cases by auto
qed

lemma invar0: ""length ms = {molNum} ∧ rxns_univ rxns xs ∧ reacts xs (Valid ms) = Valid ns
    ⟶ {Helper.buildString(comp.invariants, "\n\t\t\t∧", inv => Result.goalString("ns", "ms", inv.Item1, inv.Item2, inv.Item3))}""
proof
    assume hyp: ""length ms = {molNum} ∧ rxns_univ rxns xs ∧ reacts xs (Valid ms) = Valid ns""
    hence base: ""invar0_cond (Valid ms) 0 (Valid ms)"" by auto
    from hyp have constr: ""find (not_in rxns) xs = None"" by (simp add: rxns_univ_def)
    from hyp have exist: ""∃bs. reacts xs (Valid ms) = Valid bs"" by blast
    from hyp invar0_pres have pres: ""∀as x n. ¬(not_in rxns x) ∧ invar0_cond (Valid ms) n (Valid as)
    ∧ (∃bs. react x (Valid as) = Valid bs)
    ⟶ invar0_cond (Valid ms) (n+1) (react x (Valid as))"" by blast
    from constr exist base pres hyp preservation have ""invar0_cond (Valid ms) (length xs) (Valid ns)"" 
    by metis
    thus ""{Helper.buildString(comp.invariants, "\n\t\t\t∧", inv => Result.goalString("ns", "ms", inv.Item1, inv.Item2, inv.Item3))}"" by auto
qed

lemma result: ""length ms = {molNum} ∧ sink rxns (Valid ns) ∧ rxns_univ rxns xs ∧ reacts xs (Valid ms) = Valid ns
⟶ {Helper.buildString(comp.goals, "∧", goal => Result.goalString("ns", "ms", goal.Item1, goal.Item2, goal.Item3))}""
proof
    assume hyp: ""length ms = {molNum} ∧ sink rxns (Valid ns) ∧ rxns_univ rxns xs ∧ reacts xs (Valid ms) = Valid ns""
    hence ns_len: ""length ns = {molNum}"" using mol_counts by auto
    {Result.resultCases(comp, "ns", "ms")}
    from {Result.resultCaseNames(comp)} show ""{Helper.buildString(comp.goals, "∧", goal => Result.goalString("ns", "ms", goal.Item1, goal.Item2, goal.Item3))}""
        by auto
qed

lemma terminates: ""length us = {molNum} ∧ rxns_univ rxns xs ∧ reacts xs (Valid us) = Valid ns0
    ⟶ (∃ys ns. rxns_univ rxns ys ∧ reacts ys (Valid ns0) = Valid ns ∧ sink rxns (Valid ns))""
proof
    assume ""length us = {molNum} ∧ rxns_univ rxns xs ∧ reacts xs (Valid us) = Valid ns0""
    hence ns_init0: ""length ns0 = {molNum}"" using mol_counts by auto
    have ""¬sink rxns (Valid ns0) ⟶ (∃ys ns. rxns_univ rxns ys ∧ reacts ys (Valid ns0) = Valid ns ∧ sink rxns (Valid ns))""
    proof
        assume ""¬sink rxns (Valid ns0)""
        hence notsink: ""¬({Start.sink_states(comp, "ns0")})"" using terminal ns_init0 by blast
        {Terminates.terminatesCases(comp, "ns0", "ns0")}
        from {Helper.buildString(Terminates.terminalCaseNameList(comp), " ", (string x) => x)} show ""(∃ys ns. rxns_univ rxns ys ∧ reacts ys (Valid ns0) = Valid ns ∧ sink rxns (Valid ns))""
            by auto
    qed
    thus ""(∃ys ns. rxns_univ rxns ys ∧ reacts ys (Valid ns0) = Valid ns ∧ sink rxns (Valid ns))"" using already_sink by auto
qed

lemma mol_{molNum}: ""True ⟶ rxns_lens {molNum} rxns""
proof
    have ""∀rs ps. (Rxn rs ps)∈rxns ⟶ {Start.rp_options(comp)}""
        using rxns_def by auto
    hence ""∀rs ps. (Rxn rs ps)∈rxns ⟶ {Helper.buildString(comp.reactions, "∨", (Reactions.Reaction rxn) => Reactions.rpVal("rs", "ps", rxn))}""
        by (simp add: {Start.reaction_defs(comp)})
    hence rp_len: ""∀rs ps. (Rxn rs ps)∈rxns ⟶ length rs = {molNum} ∧ length ps = {molNum}""
        by fastforce
    thus ""rxns_lens {molNum} rxns""
      using rxns_lens_def by auto
qed

lemma dependencies_contra: ""{Direct.include_cond("∧", "≠", Direct.depends, comp)} ⟶ ¬depends i rxns""
proof
    assume hyp: ""{Direct.include_cond("∧", "≠", Direct.depends, comp)}""
    have ""∀rs ps. (Rxn rs ps)∈rxns ⟶ {Start.rp_options(comp)}""
        using rxns_def by auto
    hence rp_val: ""∀rs ps. (Rxn rs ps)∈rxns ⟶ {Helper.buildString(comp.reactions, "∨", (Reactions.Reaction rxn) => Reactions.rpVal("rs", "ps", rxn))}""
        by (simp add: {Start.reaction_defs(comp)})

    have ""i < {molNum} ⟶ {Direct.exclude_cond("∨", "=", Direct.depends, comp)}""
        using hyp by presburger
    hence ""∀rs ps. (Rxn rs ps)∈rxns ∧ i < {molNum} ⟶ rs!i = 0"" using rp_val by force
    thus ""¬depends i rxns"" using depends_def
    by (metis mol_{molNum} not_gr_zero rxns_lens_def)
qed
lemma dependencies: ""depends i rxns ⟶ {Direct.include_cond("∨", "=", Direct.depends, comp)}""
    using dependencies_contra by blast

lemma effected: ""{Direct.include_cond("∧", "≠", Direct.effects, comp)} ⟶ ¬effects i rxns""
proof
    assume hyp: ""{Direct.include_cond("∧", "≠", Direct.effects, comp)}""
    have ""∀rs ps. (Rxn rs ps)∈rxns ⟶ {Start.rp_options(comp)}""
        using rxns_def by auto
    hence rp_val: ""∀rs ps. (Rxn rs ps)∈rxns ⟶ {Helper.buildString(comp.reactions, "∨", (Reactions.Reaction rxn) => Reactions.rpVal("rs", "ps", rxn))}""
        by (simp add: {Start.reaction_defs(comp)})

    have ""i < {molNum} ⟶ {Direct.exclude_cond("∨", "=", Direct.effects, comp)}""
        using hyp by presburger
    hence ""∀rs ps. (Rxn rs ps)∈rxns ∧ i < {molNum} ⟶ rs!i = ps!i"" using rp_val by force
    thus ""¬effects i rxns"" using effects_def
    using mol_{molNum} rxns_lens_def by force
qed

lemma monotonic: ""{Direct.exclude_cond("∧", "≠", Direct.monoIncr, comp)} ∧ i < {molNum} ⟶ mono_incr rxns i""
{Monotonic.monoProof(comp)}

lemma finite_states: ""True ⟶ bounded {molNum} rxns""
proof
  have ""∀ms. length ms = {molNum} ⟶ (∃cs. length cs = {molNum}
 ∧ (∀xs ns. rxns_univ rxns xs ∧ reacts xs (Valid ms) = (Valid ns)
⟶ (∀i<{molNum}. ns!i≤cs!i)))""
  proof
    fix ms
    show ""length ms = {molNum} ⟶ (∃cs. length cs = {molNum}
 ∧ (∀xs ns. rxns_univ rxns xs ∧ reacts xs (Valid ms) = (Valid ns)
⟶ (∀i<{molNum}. ns!i≤cs!i)))""
    proof
      assume ms_len: ""length ms = {molNum}""
      then obtain cs where cs_init: ""cs = [{Finite.upperBoundState(comp, "ms")}]""
        by auto
      hence cs_len: ""length cs = {molNum}"" by auto
      have ""∀xs ns. rxns_univ rxns xs ∧ reacts xs (Valid ms) = (Valid ns)
⟶ (∀i<{molNum}. ns!i≤cs!i)""
      proof
        fix xs
        show ""∀ns. rxns_univ rxns xs ∧ reacts xs (Valid ms) = (Valid ns)
⟶ (∀i<{molNum}. ns!i≤cs!i)""
        proof
          fix ns
          show ""rxns_univ rxns xs ∧ reacts xs (Valid ms) = (Valid ns)
⟶ (∀i<{molNum}. ns!i≤cs!i)""
          proof
            assume hyp: ""rxns_univ rxns xs ∧ reacts xs (Valid ms) = (Valid ns)""
            hence ""{Helper.buildString(comp.invariants, "\n\t\t\t∧", inv => Result.goalString("ns", "ms", inv.Item1, inv.Item2, inv.Item3))}""
                using invar0 ms_len by force
            hence ""{Finite.upperBoundInvar(comp, "ns", "ms")}"" 
              by auto
            hence invared: ""{Finite.upperBoundInvarDirect(comp, "ns", "cs")}"" 
              using cs_init by fastforce

            {Finite.noEffectBounds(comp, "ns", "ms", "cs")}

            have ""∀(i::nat)<{molNum}. {HelperText.possLtNum(molNum)}""
                by presburger
            thus ""(∀i<{molNum}. ns!i≤cs!i)"" 
                using invared i_poss_{molNum} cs_init 
                {Finite.noEffectBoundNames(comp)} 
                by metis
          qed
        qed
      qed
      thus ""(∃cs. length cs = {molNum}
 ∧ (∀xs ns. rxns_univ rxns xs ∧ reacts xs (Valid ms) = (Valid ns)
⟶ (∀i<{molNum}. ns!i≤cs!i)))"" using cs_len by blast
    qed
  qed
  thus ""bounded {molNum} rxns"" by (simp add: bounded_def)
qed



end";
    }
}
