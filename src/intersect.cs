/*
 * Generates proof text showing that no reaction of one component equals a reaction of another or
 * lies in its reaction set. rxnsNotEq emits a named inequality fact for every pair of reactions
 * from comp0 and comp1, and rxnNotIn cites those same names. Its output must therefore appear
 * earlier in the proof, with the components in the same order. rxnsNotIn gathers the per-reaction
 * results into one none_in fact.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Component = Components.Component;
using Reaction = Reactions.Reaction;

static class Intersect {
    /// <summary>
    /// Each pair's block splits both reactions into reactant and product lists, shows that the
    /// lists differ, and concludes ne{r1.id}a{r2.id}. Components with m and n reactions yield m·n
    /// blocks.
    /// </summary>
    public static string rxnsNotEq(Component comp0, Component comp1)
        => Helper.buildString<Tuple<Reaction, Reaction>>(
            Helper.cartesianProduct<Reaction, Reaction>(comp0.reactions,
                                                        comp1.reactions), 
            "", FSharpFunc<Tuple<Reaction, Reaction>, string>.FromConverter 
                ((Tuple<Reaction, Reaction> pair) => {
                    Reaction r1 = pair.Item1, r2 = pair.Item2;


                    return $"\r\n    obtain rs0 ps0 rs1 ps1 where rp_init: \"(Rxn rs0 ps0) = rxn{r1.id} ∧ (Rxn rs1 ps1) = rxn{r2.id}\"" +
                           "\r\n        by (metis rxn.exhaust)" +
                           $"\r\n    hence \"{Reactions.rpVal<string, string>("rs0", "ps0", r1)} ∧ {Reactions.rpVal<string, string>("rs1", "ps1", r2)}\"" +
                           $"\r\n        using rxn{r1.id}_def rxn{r2.id}_def by (metis rxn.inject)" +
                           "\r\n    hence \"rs0 ≠ rs1 ∨ ps0 ≠ ps1\"" +
                           "\r\n        by auto" +
                           $"\r\n    hence ne{r1.id}a{r2.id}: \"rxn{r1.id}≠rxn{r2.id}\"" +
                           "\r\n        using rp_init by (metis rxn.inject)" +
                           "\r\n        ";
            }));

    /// <summary>
    /// Walks the component tree in pre-order and collects each node's rxns_def fact. A null
    /// children value, which is how an F# None appears, marks a leaf. For A with leaf children B
    /// and C, the result is "A.rxns_def B.rxns_def   C.rxns_def  ", where the extra spaces come
    /// from the empty leaf parts.
    /// </summary>
    public static string recRxnsDef(Component comp){
        string leftDefs;
        var children = comp.children;

        string rightDefs;
        if (children != null) {
                    leftDefs = Intersect.recRxnsDef(children.Value.Item1);
                    rightDefs = Intersect.recRxnsDef(children.Value.Item2);
                } else {
                    leftDefs = "";
                    rightDefs = "";
                }
        return $"{comp.name}.rxns_def {leftDefs} {rightDefs}";
    }

    public static string rxnNotIn(Component comp0, Reaction rxn) {
        // Pairs every reaction of comp0 with rxn so that the cited names ne{r.id}a{rxn.id} match
        // the facts rxnsNotEq(comp0, ...) produced. It then proves that rxn is not in comp0.rxns
        // from the definitions collected by recRxnsDef.
        var facts = Helper.buildString(
                                SetModule.Map((FSharpFunc<Reaction, Tuple<Reaction, Reaction>>.FromConverter((Reaction r) => new Tuple<Reaction, Reaction>(r, rxn))), 
                                comp0.reactions), " ", 
            FSharpFunc<Tuple<Reaction, Reaction>, string>.FromConverter 
                        (pair => { Reaction r = pair.Item1, r0 = pair.Item2;
                                   return $"ne{r.id}a{r0.id}"; }));
        return $"from {facts} have rxn{rxn.id}_notin: \"rxn{rxn.id}∉{comp0.name}.rxns\" using {recRxnsDef(comp0)} by force";
    }

    public static string rxnsNotIn(Component comp0, Component comp1) {
        var notInProofs = Helper.buildString(comp1.reactions, "\n", 
            FSharpFunc<Reaction, string>.FromConverter(rxn => Intersect.rxnNotIn(comp0, rxn)));
        var notInNames = Helper.buildString(comp1.reactions, " ", 
            FSharpFunc<Reaction, string>.FromConverter(rxn => $"rxn{rxn.id}_notin"));
        var noneIn = Helper.buildString(comp1.reactions, " ∧ ", FSharpFunc<Reaction, string>.FromConverter(r => $"rxn{r.id}∉{comp0.name}.rxns"));

        return $"{notInProofs}\r\n    from {notInNames} have none_in: \"{noneIn}\" by auto";
    }

    public static string rxnPoss<a>(Component comp0, a varName) 
        => Helper.buildString(comp0.reactions, " ∨ ", FSharpFunc<Reaction, string>.FromConverter 
            (r => $"{varName}=rxn{r.id}"));
}
