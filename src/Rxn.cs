/*
 * Renders a set of reactions as definition text: each reaction becomes a named constant rxnN built
 * from its reactant and product strings, and the whole set becomes a constant rxns listing those
 * names. rxnsText is the entry point. It folds rxnText over the set through RxnTextFolder, then
 * appends the set definition, whose member list comes from rxnList and RxnNameFormatter.
 */
using System;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;


public static class Rxn {
    public static string rxnText(Reactions.Reaction reaction) {
        string rs = Reactions.speciesToString(reaction.reactants);
        string ps = Reactions.speciesToString(reaction.products);
        string rs_ps = rs + " " + ps;

        int num = reaction.id;
        // The id fills both the name and the left side of the equation. For example, id 3 with
        // reactants text R and products text P yields rxn3 :: "rxn" and "rxn3 = Rxn R P".
        return PrintfModule.PrintFormatToStringThen<string>(new Microsoft.FSharp.Core.PrintfFormat<string, Unit, string, string, Tuple<int, int, string>>("\r\n    definition rxn%P() :: \"rxn\"\r\n      where\r\n        \"rxn%P() = Rxn %P()\"\r\n\r\n    ", new object[]{ num, num, rs_ps }, null));
    }

    public static string rxnList(FSharpSet<Reactions.Reaction> reactions) {
        return Helper.buildString<Reactions.Reaction>(reactions, ", ", Rxn.RxnNameFormatter.Instance);
    }

    public static string rxnsText(FSharpSet<Reactions.Reaction> reactions) {
        // Folding from the empty string appends one definition per reaction in the set's sorted
        // order, so an empty set gives no definitions.
        string rxnDefs = SetModule.Fold<Reactions.Reaction, string>(Rxn.RxnTextFolder.Instance, "", reactions);
        string rxnNames = Rxn.rxnList(reactions);
        return PrintfModule.PrintFormatToStringThen<string>(new Microsoft.FSharp.Core.PrintfFormat<string, Unit, string, string, Tuple<string, string>>("\r\n    %P()\r\n    definition rxns :: \"rxn set\"\r\n      where\r\n        \"rxns = {%P()}\"\r\n    ", new object[]{ rxnDefs, rxnNames }, null));
    }

    [Serializable]
    internal sealed class RxnNameFormatter : FSharpFunc<Reactions.Reaction, string> {
        internal static readonly RxnNameFormatter Instance = new RxnNameFormatter();
        public override string Invoke(Reactions.Reaction rxn) {
            return PrintfModule.PrintFormatToStringThen<string>(new Microsoft.FSharp.Core.PrintfFormat<string, Unit, string, string, int>("rxn%P()", new object[]{ rxn.id }, null));
        }
    }

    [Serializable]
    internal sealed class RxnTextFolder : OptimizedClosures.FSharpFunc<string, Reactions.Reaction, string> {
        internal static readonly RxnTextFolder Instance = new RxnTextFolder();
        public override string Invoke(string acc, Reactions.Reaction x) {
            return acc + Rxn.rxnText(x);
        }
    }
}
