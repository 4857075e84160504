using System;
using Microsoft.FSharp.Core;

[CompilationMapping(SourceConstructFlags.Module)]
public static class Program
{
    const string usage = @"usage:
  subtraction NETWORK HEAD     writes ./proof_subtraction/
  phase DIR M N HEAD           writes DIR/ for B rungs 0..M-1 and R rungs M..N-1
  small NETWORK HEAD           writes ./proof_small/
  small-simple HEAD            reads ./input_small_simple.txt, writes ./proof_small_simple/
HEAD is the head theory that every generated theory imports; it is copied beside them.";

    /// <summary>
    /// Each command builds its routine, then runs it with the head theory's path, the last
    /// argument.
    /// </summary>
    [EntryPoint]
    public static int Main(string[] args)
    {
        Func<FSharpFunc<string, Unit>> job = args switch
        {
            ["subtraction", var network, _] => () => Subtraction.prove(network),
            ["phase", var dir, var m, var n, _] when int.TryParse(m, out var mi) && int.TryParse(n, out var ni) =>
                () => PhaseTransition.proveFull(dir, mi, ni),
            ["small", var network, _] => () => PhaseTransitionSmall.proveSmall(network),
            ["small-simple", _] => () => PhaseTransitionSmall.proveSmallTheHardWay(),
            _ => null
        };
        if (job == null)
        {
            Console.Error.WriteLine(usage);
            return 2;
        }
        try
        {
            job().Invoke(args[args.Length - 1]);
            return 0;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine($"error: {e.Message}");
            return 1;
        }
    }
}
