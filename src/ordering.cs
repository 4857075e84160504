/*
 * Generates per-molecule case proofs relating two components. For each index i below
 * mol_num(comp0), the proofs show two things: if comp1 depends on i, comp0 is monotonically
 * increasing in i, and if comp1 affects i, comp0 does not depend on it. orderingCases emits the
 * facts c0, c1 and so on, and orderingCaseNames lists the same names, since both count from
 * Start.mol_num(comp0).
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

static partial class Ordering {

    public static FSharpList<string> orderingCaseNamesList<a>(Components.Component comp0, a comp1) 
        => ListModule.Map<int, string>((FSharpFunc<int, string>.FromConverter(i => $"c{i}")), SeqModule.ToList<int>(
                        Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, Start.mol_num(comp0) - 1)))); 

    public static string orderingCaseNames<a>(Components.Component comp0, a comp1) 
        => Helper.buildString<string>(orderingCaseNamesList(comp0, comp1), " ", 
                                      (FSharpFunc<string, string>.FromConverter(x => x))); 

    public static string orderCompletion<a,b>(a comp0, b comp1, int i) 
        => i == 0 ? "zero_neq_numeral by metis" : "by fastforce"; 

    /// <summary>
    /// Completes jd{i}: the rest of its statement and the proof step, which orderCompletion ends.
    /// </summary>
    public static string orderJustDep(int i, Components.Component comp0, Components.Component comp1)
        => $"(depends i {comp1.name}.rxns ⟶ mono_incr {comp0.name}.rxns i)\"" +
           $"\r\n             using {comp1.name}.dependencies {comp0.name}.monotonic {orderCompletion(comp0, comp1, i)}";

    /// <summary>
    /// Completes je{i} but for its method, which orderingCases adds.
    /// </summary>
    public static string orderJustEff(int i, Components.Component comp0, Components.Component comp1)
        => $"(effects i {comp1.name}.rxns ⟶ ¬depends i {comp0.name}.rxns)\"" +
           $"\r\n             using {comp1.name}.effected {comp0.name}.dependencies_contra";

    public static string orderingCases(Components.Component comp0, Components.Component comp1)
    {
        var num = Start.mol_num(comp0);
        // Each jd and je statement opens a quote that orderJustDep or orderJustEff closes. For
        // each i, jd{i} and je{i} are combined into c{i}; with num = 2 this yields jd0, je0, c0,
        // jd1, je1 and c1. An empty separator is enough because every block begins with a line
        // break.
        return Helper.buildString(SeqModule.ToList(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, num - 1))), "",
                                                         FSharpFunc<int, string>.FromConverter(i =>
            $"\r\n        have jd{i}: \"∀i<{num}. i={i} ⟶ {Ordering.orderJustDep(i, comp0, comp1)}" +
            $"\r\n        have je{i}: \"∀i<{num}. i={i} ⟶ {Ordering.orderJustEff(i, comp0, comp1)}" +
            "\r\n             by fastforce" +
            $"\r\n        have c{i}: \"∀i<{num}. i={i} ⟶ (depends i {comp1.name}.rxns ⟶ mono_incr {comp0.name}.rxns i)" +
            $"\r\n ∧ (effects i {comp1.name}.rxns ⟶ ¬depends i {comp0.name}.rxns)\"" +
            $"\r\n            using jd{i} je{i} by blast" +
            "\r\n        "));
    }
}
