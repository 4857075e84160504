/*
 * Generates proof text about whether the state ms is a sink for a component's reactions.
 * forwardCases writes one labelled step per reaction: when that reaction's sink conditions fail,
 * ms has enough of every reactant, the reaction fires, and ms is not a sink. terminal_forward
 * appends a step combining those labels, and terminal_backward writes the converse chain ending in
 * "sink rxns (Valid ms)".
 */
using System.Linq;
using static Components;
using static Helper;
using static Reactions;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Start;
public static class Terminal
{
    public static string cases(Component comp)
    {
        // Produces labels c<id> separated by spaces, matching the "have c<id>" steps that
        // forwardCases writes.
        return buildString(comp.reactions, " ", FuncConvert.FromFunc<Reaction, string>((rxn) => $"c{rxn.id}"));
    }

    public static string forwardCases(Component comp) 
    {
        // molCount sets the stated lengths of rs and ps and the number of per-index comparisons.
        // For molCount 2 those comparisons read "ms!0 ≥ rs!0∧ms!1 ≥ rs!1".
        int molCount = mol_num(comp);
        return buildString(comp.reactions, "\n", FuncConvert.FromFunc<Reaction, string>((rxn) => $"\r\n            have c{rxn.id}: \"¬({sinkConds(rxn, "ms")}) ⟶ ¬sink rxns (Valid ms)\"\r\n            proof\r\n                assume f_c: \"¬({sinkConds(rxn, "ms")})\"\r\n                obtain rs ps where rp_inst: \"Rxn rs ps = rxn{rxn.id}\" using rxn{rxn.id}_def by metis\r\n                hence rp_val: \"{rpVal("rs", "ps", rxn)}\"\r\n                  using rxn{rxn.id}_def by (metis rxn.inject)\r\n                hence r_len: \"length rs = {molCount} ∧ length ps = {molCount}\" by simp\r\n                hence \"{buildString(SeqModule.ToList(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, molCount - 1))), "∧", FuncConvert.FromFunc<int, string>((i) => $"ms!{i} ≥ rs!{i}"))}\" using rp_val f_c by auto\r\n                hence \"(∀i. i < length rs ⟶ rs!i ≤ ms!i)\" using r_len i_poss_{mol_num(comp)} by auto\r\n                hence \"react (Rxn rs ps) (Valid ms) = Valid (map2 app_react (zip rs ps) ms)\" \r\n                  using hyp r_len rp_inst by (metis react.simps(2))\r\n                thus \"¬sink rxns (Valid ms)\" using rp_inst rxns_def by force\r\n            qed\r\n    "));
    }

    public static string terminal_forward(Component comp)
    {
        // The label list comes after the case proofs, so "from sub_hyp c…" refers only to facts
        // already introduced.
        return $"{forwardCases(comp)}\r\n        from sub_hyp {cases(comp)} show \"¬sink rxns (Valid ms)\" by auto";
    }

    /// <summary>
    /// The backward step: every reaction is short of a reactant in ms, so ms is a sink.
    /// </summary>
    public static string terminal_backward(Component comp)
    {
        // Three steps narrow each member of rxns: first to one of the listed reactions, then to
        // its reactant and product values through the reaction definitions, and finally, using
        // sub_hyp, to some index where ms is below rs.
        return $"\r\n        have \"∀rs ps. (Rxn rs ps)∈rxns ⟶ {rp_options(comp)}\"\r\n            using rxns_def by auto\r\n        hence \"∀rs ps. (Rxn rs ps)∈rxns ⟶ {rpval_options(comp)}\"\r\n            by (simp add: {reaction_defs(comp)})\r\n        hence \"∀rs ps. (Rxn rs ps)∈rxns ⟶ {rsSink(comp)}\"\r\n            using sub_hyp by auto\r\n        thus \"sink rxns (Valid ms)\" using hyp sink_def by auto";
    }

    public static string rsSink(Component comp) 
    {
        int mol_num = Start.mol_num(comp);
        // The local variable shadows the method name, so the call is qualified with Start. For 3
        // molecules this gives "ms!0<rs!0∨ms!1<rs!1∨ms!2<rs!2", meaning at least one reactant
        // count exceeds ms.
        return buildString(SeqModule.ToList(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, mol_num - 1))), "∨", FuncConvert.FromFunc<int, string>((i) => $"ms!{i}<rs!{i}"));
    }

    public static string rxnOpt<a>(Component comp, a name)
    {
        // For name "r" and reactions with ids 0 and 1 this gives "r=rxn0∨r=rxn1".
        return buildString(comp.reactions, "∨", FuncConvert.FromFunc<Reaction, string>((rxn) => $"{name}=rxn{rxn.id}"));
    }
}
