/*
 * Produces text fragments about one component's reaction set: disjunctions over its reactions, a
 * space-separated list of their definition names, and a conjunction built from each reaction's
 * reactant conditions on a named state. Every public method hands comp.reactions, or one
 * reaction's indexed reactant counts, to Helper.buildString together with a separator and one of
 * the nested formatter closures. The generic methods pass the state name through to the closure
 * that prints it.
 */
using System;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;


public static class Start {
    /// <summary>
    /// The species count: the length of the reactant vector of the component's reactions.
    /// </summary>
    public static int mol_num(Components.Component comp) {
        // Only the smallest reaction is read, so the count holds when all reactant vectors have
        // one length. An empty reaction set makes MinimumElement throw.
        return comp.reactions.MinimumElement.reactants.Length;
    }

    public static string sinkConds<a>(Reactions.Reaction rxn, a stateName) {
        // Pairs each reactant count with its species index and keeps only positive counts, so
        // species a reaction does not consume add no term. For example, reactants [0; 2; 1] with
        // state s give the terms s!1<2 and s!2<1.
        return Helper.buildString<Tuple<int, long>>(ListModule.Filter<Tuple<int, long>>(Start.PositiveCountFilter.Instance, ListModule.Indexed<long>(rxn.reactants)), "∨", new Start.SinkConditionFormatter<a>(stateName));
    }

    public static string react_options(Components.Component comp) {
        return Helper.buildString<Reactions.Reaction>(comp.reactions, "∨", Start.ReactOptionFormatter.Instance);
    }

    public static string rpval_options(Components.Component comp) {
        // The text for each option comes from Reactions.rpVal with the fixed variable names rs and
        // ps.
        return Helper.buildString<Reactions.Reaction>(comp.reactions, "∨", Start.RpValFormatter.Instance);
    }

    public static string rp_options(Components.Component comp) {
        return Helper.buildString<Reactions.Reaction>(comp.reactions, "∨", Start.RpOptionFormatter.Instance);
    }

    public static string reaction_defs(Components.Component comp) {
        return Helper.buildString<Reactions.Reaction>(comp.reactions, " ", Start.ReactionDefFormatter.Instance);
    }

    public static string sink_states<a>(Components.Component comp, a stateName) {
        // SinkStateFormatter wraps each reaction's sink conditions in parentheses, and the groups
        // are given to buildString with the ∧ separator, so one term from every reaction's group
        // is required.
        return Helper.buildString<Reactions.Reaction>(comp.reactions, "∧", new Start.SinkStateFormatter<a>(stateName));
    }

    [Serializable]
    internal sealed class PositiveCountFilter : FSharpFunc<Tuple<int, long>, bool> {
        internal static readonly PositiveCountFilter Instance = new PositiveCountFilter();
        public override bool Invoke(Tuple<int, long> tupledArg) {
            long count = tupledArg.Item2;
            return count > 0L;
        }
    }

    [Serializable]
    internal sealed class SinkConditionFormatter<a> : FSharpFunc<Tuple<int, long>, string> {
        public a stateName;
        internal SinkConditionFormatter(a stateName){this.stateName=stateName;}
        public override string Invoke(Tuple<int, long> tupledArg) {
            int index = tupledArg.Item1;
            long count = tupledArg.Item2;
            // The state name, species index and count fill the three holes in order, so s, 1 and 2
            // give s!1<2.
            return PrintfModule.PrintFormatToStringThen<string>(new Microsoft.FSharp.Core.PrintfFormat<string, Unit, string, string, Tuple<a, int, long>>("%P()!%P()<%P()", new object[]{ stateName, index, count }, null));
        }
    }

    [Serializable]
    internal sealed class ReactOptionFormatter : FSharpFunc<Reactions.Reaction, string> {
        internal static readonly ReactOptionFormatter Instance = new ReactOptionFormatter();
        public override string Invoke(Reactions.Reaction rxn) {
            return PrintfModule.PrintFormatToStringThen<string>(new Microsoft.FSharp.Core.PrintfFormat<string, Unit, string, string, int>("x=rxn%P()", new object[]{ rxn.id }, null));
        }
    }

    [Serializable]
    internal sealed class RpValFormatter : FSharpFunc<Reactions.Reaction, string> {
        internal static readonly RpValFormatter Instance = new RpValFormatter();
        public override string Invoke(Reactions.Reaction rxn) {
            return Reactions.rpVal<string, string>("rs", "ps", rxn);
        }
    }

    [Serializable]
    internal sealed class RpOptionFormatter : FSharpFunc<Reactions.Reaction, string> {
        internal static readonly RpOptionFormatter Instance = new RpOptionFormatter();
        public override string Invoke(Reactions.Reaction rxn) {
            // Uses the same rs and ps names as rpval_options, giving for example Rxn rs ps=rxn4
            // for id 4.
            return PrintfModule.PrintFormatToStringThen<string>(new Microsoft.FSharp.Core.PrintfFormat<string, Unit, string, string, int>("Rxn rs ps=rxn%P()", new object[]{ rxn.id }, null));
        }
    }

    [Serializable]
    internal sealed class ReactionDefFormatter : FSharpFunc<Reactions.Reaction, string> {
        internal static readonly ReactionDefFormatter Instance = new ReactionDefFormatter();
        public override string Invoke(Reactions.Reaction rxn) {
            return PrintfModule.PrintFormatToStringThen<string>(new Microsoft.FSharp.Core.PrintfFormat<string, Unit, string, string, int>("rxn%P()_def", new object[]{ rxn.id }, null));
        }
    }

    [Serializable]
    internal sealed class SinkStateFormatter<a> : FSharpFunc<Reactions.Reaction, string> {
        public a stateName;
        internal SinkStateFormatter(a stateName){this.stateName=stateName;}
        public override string Invoke(Reactions.Reaction rxn) {
            return PrintfModule.PrintFormatToStringThen<string>(new Microsoft.FSharp.Core.PrintfFormat<string, Unit, string, string, string>("(%P())", new object[]{ Start.sinkConds<a>(rxn, stateName) }, null));
        }
    }
}
