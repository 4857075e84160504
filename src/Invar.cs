using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Reactions;
using static Components;
using System;
using System.Linq;

/// <summary>
/// Emits Isabelle-style proof text for a reaction network, one case per reaction; proof step names
/// such as c{i}, bs_v and a_val_floor are shared across methods and must stay in step.
/// </summary>
public static class Invar{

    //all of the invariants in comp
    public static string invariants<a>(Component comp, a reach, a init) =>

        Helper.buildString(comp.invariants, "\n\t\t\t∧", FuncConvert.FromFunc((Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool> tupledArg) =>  {
            FSharpSet<Cond> X = tupledArg.Item1;
            FSharpSet<Cond> Y = tupledArg.Item2;
            bool isAnd = tupledArg.Item3;

            // The same builder is reused inside invarCaseProof with "as"/"ms" and "bs"/"ms", so a
            // change here changes what av1 and the final goal claim.
            return Result.goalString(reach, init, X, Y, isAnd);
            })
        );
    
    //finds all relevent invariant indices for the component
    public static FSharpList<int> invarRelevant(Component comp) =>

        ListModule.Filter(
            FuncConvert.FromFunc((int idx) => comp.invariants.Any(invariant => SetModule.Exists(FuncConvert.FromFunc((Cond cond) => SetModule.Exists(FuncConvert.FromFunc((CondTerm term) => term.scale.species==idx), cond.terms)), invariant.Item2))),
            SeqModule.ToList(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, Start.mol_num(comp)-1))));
    

    //output is the proof of the effect of each reaction on all molecule types
    public static string effected_change_gen<a,b>(Component comp, a reach, b init) =>

        Helper.buildString(invarRelevant(comp), "∧", FuncConvert.FromFunc((int i) =>

            $"{reach}!{i}+rs!{i}={init}!{i}+ps!{i}"
        ));

    //the invariants specification to be added to specParse for each invariant
    public static string rxnEffect<a,b>(a reach, b init, System.Collections.Generic.IEnumerable<int> relevant, Reaction rxn) =>

        Helper.buildString(relevant, "∧", FuncConvert.FromFunc((int i) =>  {

            // Both arrays are indexed by molecule type, so every relevant index must be below the
            // reactant and product array lengths, which are expected to equal the molecule count.
            var r_i = rxn.reactants[i];
            var p_i = rxn.products[i];

            // Zero terms are dropped so the simplifier sees bs!i=as!i rather than bs!i+0=as!i+0,
            // e.g. reactants 2 and products 0 give "bs!3+2=as!3".
            return p_i==0 && r_i==0 ? $"{reach}!{i}={init}!{i}"
            : p_i==0 ? $"{reach}!{i}+{r_i}={init}!{i}"
            : r_i==0 ? $"{reach}!{i}={init}!{i}+{p_i}"
            : $"{reach}!{i}+{r_i}={init}!{i}+{p_i}";
        }));
    
    //the invariants specification to be added to specParse for each invariant
    public static string rxnEffectSub<a,b>(a reach, b init, System.Collections.Generic.IEnumerable<int> relevant, Reaction rxn) =>

        Helper.buildString(relevant, "∧", FuncConvert.FromFunc((int i) => 

            $"{reach}!{i}={init}!{i}{((rxn.products[i]-rxn.reactants[i])==0 ? "" : (rxn.products[i]-rxn.reactants[i])>=0 ? $"+{rxn.products[i]-rxn.reactants[i]}" : $"{rxn.products[i]-rxn.reactants[i]}")}"
        ));


    //list of proof case label names
    public static string invarCaseProofNames(Component comp) =>

        Helper.buildString(SeqModule.ToList(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, SetModule.Count(comp.reactions)-1))), " ", FuncConvert.FromFunc((int i) => $"c{i}"));

    
    //creates list of invariant clauses based on atom floor values
    public static string aValFloor(Reaction rxn) =>

        //pair reactants values by their indices
        ListModule.Filter(FuncConvert.FromFunc((Tuple<int, long> x) => x.Item2>0), ListModule.Zip(SeqModule.ToList(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, rxn.reactants.Length-1))), rxn.reactants))
        switch {
            //if there are no clauses  
            //(ex. rxn produces and does not consume any molecules, therefore has no constraints)
            //then anything is valid
            { IsEmpty: true } => "True",
            //else we need to make a goal out of the non-trivial clauses
            var effected_clauses => Helper.buildString(effected_clauses, " ∧ ", FuncConvert.FromFunc((Tuple<int, long> x) => $"as!{x.Item1}≥{x.Item2}"))
        };

    //invariant0 specification ("term sheet") that executes each reaction
    //demonstrates that, given an intial value for each reactant atom and that a 
    //reaction is being excuted, then all resulting molecule atoms will also have a 
    //valid value, Bakes in the proof ordering data in each invariants lemma creation order
    public static string invarCaseProof(Component comp, int i, Reaction rxn) =>

        $@"
    have c{i}: ""x=rxn{rxn.id} ⟶ invar0_cond (Valid ms) (n+1) (react x (Valid as))""
    proof
        assume x_val: ""x=rxn{rxn.id}""
        obtain rs ps where rp_init: ""Rxn rs ps = x"" by (metis rxn.exhaust)
        from rp_init have rp_val: 
        ""{Reactions.rpVal("rs","ps",rxn)}""
            using {Start.reaction_defs(comp)} x_val by (metis rxn.inject)
        hence rs_len: ""length rs = {Start.mol_num(comp)}"" by auto
        from hyp rp_init obtain bs where bs_init: ""react (Rxn rs ps) (Valid as) = Valid bs"" by blast
        hence ""∀i<{Start.mol_num(comp)}. as!i ≥ rs!i""
            using react_val_floor rs_len by metis
        hence a_val_floor: ""{aValFloor(rxn)}"" 
        using lt_{Start.mol_num(comp)} rp_val by fastforce
        have a_len: ""length as = {Start.mol_num(comp)}"" using hyp by auto
        hence b_len: ""length bs = {Start.mol_num(comp)}"" using mol_count bs_init rp_init by metis

        hence bs_expan: ""{effected_change_gen(comp, "bs", "as")}""
        using react_action bs_init rp_init b_len lt_{Start.mol_num(comp)} by presburger
        hence bs_v0: ""{rxnEffect("bs","as", invarRelevant(comp), rxn)}"" using rp_val by simp
        hence bs_v: ""{rxnEffectSub("bs","as", invarRelevant(comp), rxn)}"" by auto
    
        from hyp have av1: ""{Helper.buildString(comp.invariants,"\n\t\t\t∧", FuncConvert.FromFunc((Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool> tupledArg) =>  {
              FSharpSet<Cond> X = tupledArg.Item1;
              FSharpSet<Cond> Y = tupledArg.Item2;
              bool isAnd = tupledArg.Item3;
              return Result.goalString("as", "ms" , X, Y, isAnd);
            }))}"" by auto

        hence ""{Helper.buildString(comp.invariants,"\n\t\t\t∧", FuncConvert.FromFunc((Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool> tupledArg) =>  {
              FSharpSet<Cond> X = tupledArg.Item1;
              FSharpSet<Cond> Y = tupledArg.Item2;
              bool isAnd = tupledArg.Item3;
              return Result.goalString("bs", "ms" , X, Y, isAnd);
            }))}""
        using bs_v bs_v0 discrete le_mod_geq one_add_one a_val_floor by auto

        hence ""invar0_cond (Valid ms) (n+1) (Valid bs)""
        using b_len by auto
        thus ""invar0_cond (Valid ms) (n+1) (react x (Valid as))"" using bs_init rp_init by auto
    qed
";

    //all the proof cases for the specific case of proving a specific reaction
    public static string invarCaseProofs(Component comp) =>
        
        Helper.buildString(
            ListModule.Zip(
                SeqModule.ToList(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, SetModule.Count(comp.reactions)-1))),
                SetModule.ToList(comp.reactions)
            ),
            "",
            FuncConvert.FromFunc((Tuple<int, Reaction> tupledArg) =>  {
                // The index i comes from zipping 0..count-1 with the reactions in set order, so
                // case labels c0, c1, ... line up with invarCaseProofNames only while both
                // enumerate the same reaction count.
                int i = tupledArg.Item1;
                Reaction rxn = tupledArg.Item2;

                // Each case proof assumes hyp, n, ms and as are already bound by the enclosing
                // lemma; the text produced here is not standalone.
                return invarCaseProof(comp, i, rxn);
            })
        );

}
