/*
 * Builds formula text over the index range 0..n-1 by passing generated pieces and a separator to
 * buildString: a disjunction of index equalities, a conjunction of natural-number bounds, and
 * equalities fixing entries of xs to initial counts.
 */
using System;
using System.Linq;
using static Helper;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

public static class HelperText
{

    public static string possLtNum(int i)
    {
        // RangeInt32(0, 1, i - 1) gives 0..i-1, so i = 3 yields the pieces "i=0", "i=1" and "i=2"
        // joined with "∨". The lambda's own i shadows the argument. When i ≤ 0 the range is empty.
        return buildString(Enumerable.ToList(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, i - 1))), "∨", FuncConvert.FromFunc<int, string>((i) => $"i={i}"));
    }

    public static string allLtNum(int num)
    {
        // For num = 2 the pieces are "(0::nat) < 2" and "(1::nat) < 2", joined with " ∧ ".
        return buildString(Enumerable.ToList(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, num - 1))), " ∧ ", FuncConvert.FromFunc<int, string>((i) => $"({i}::nat) < {num}"));
    }

    public static string startStates(FSharpList<int> inits) 
    {
        // Each position is paired with its count, and pairs whose count is negative are dropped.
        // For example, inits [5, -1, 2] gives "xs!0=5∧xs!2=2".
        return buildString(ListModule.Filter(FuncConvert.FromFunc<Tuple<int, int>, bool>((tupledArg) => (tupledArg.Item2 > -1)), ListModule.Zip(ListModule.OfSeq(Operators.CreateSequence(Operators.OperatorIntrinsics.RangeInt32(0, 1, inits.Length - 1))), inits)), "∧", FuncConvert.FromFunc<Tuple<int, int>, string>((tupledArg) => $"xs!{tupledArg.Item1}={tupledArg.Item2}"));
    }
}
