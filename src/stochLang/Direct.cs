/*
 * Builds text formulas over a species index written "i" from a component's reactions. Each index
 * from 0 to Start.mol_num(comp)-1 is classed by one of three predicates on the reactions: strictly
 * increasing, depended on, or affected. include_cond and exclude_cond then turn the chosen or the
 * rejected indices into "i=x" or "i≠x" clauses joined by "∧" or "∨". The public wrappers fix the
 * predicate, symbol and delimiter. An empty result is "False" from exclude_cond and "" from
 * include_cond, except that mono_opt maps "" to "False".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace stochLang
{
    public static class Direct
    {
        /// <summary>
        /// True when every reaction makes at least one more of species i than it consumes, for
        /// example 2 reactants and 3 products. A component with no reactions gives true, because
        /// All over an empty sequence is true.
        /// </summary>
        public static bool monoIncr(Components.Component comp, int i)
        {
            return comp.reactions.All((Reactions.Reaction r) => r.reactants[i] + 1 <= r.products[i]);
        }

        /// <summary>
        /// Joins an "rs!i≤ps!i" clause with "∧" for every strictly increasing species, e.g.
        /// indices 0 and 2 give "rs!0≤ps!0∧rs!2≤ps!2". Returns "" when none qualify.
        /// </summary>
        public static string mono_rs_lte_ps(Components.Component comp)
        {
            int n = Start.mol_num(comp);
            // A negative species count is clamped to 0, so the range is empty rather than
            // throwing.
            IEnumerable<int> s_range = Enumerable.Range(0, Math.Max(n, 0));
            FSharpList<int> indices = ListModule.OfSeq(s_range);
            FSharpList<int> pres = ListModule.OfSeq(indices.Where(i => monoIncr(comp, i)));

            string buildString(FSharpList<int> l)
            {
                if (l.IsEmpty)
                {
                    return "";
                }
                int x = l.Head;
                FSharpList<int> xs = l.Tail;
                if (xs.IsEmpty)
                {
                    return $"rs!{x}≤ps!{x}";
                }
                return $"rs!{x}≤ps!{x}∧{buildString(xs)}";
            }

            return buildString(pres);
        }

        /// <summary>
        /// True when some reaction consumes species i and at least one reaction lowers its count,
        /// meaning the All test fails.
        /// </summary>
        public static bool depends(Components.Component comp, int i)
        {
            return comp.reactions.Any((Reactions.Reaction r) => r.reactants[i] > 0 && !comp.reactions.All((Reactions.Reaction p) => p.products[i] >= p.reactants[i]));
        }

        /// <summary>
        /// Like depends, but the first reaction only needs to change the count of i in either
        /// direction, and it need not consume i.
        /// </summary>
        public static bool effects(Components.Component comp, int i)
        {
            return comp.reactions.Any((Reactions.Reaction r) => r.products[i] - r.reactants[i] != 0 && !comp.reactions.All((Reactions.Reaction p) => p.products[i] >= p.reactants[i]));
        }

        /// <summary>
        /// Recursive linear search that walks the F# list head by head using the default equality
        /// for T.
        /// </summary>
        internal static bool elem_exists<T>(T e, FSharpList<T> xs1)
        {
            if (xs1.IsEmpty)
            {
                return false;
            }
            if (EqualityComparer<T>.Default.Equals(e, xs1.Head))
            {
                return true;
            }
            return elem_exists(e, xs1.Tail);
        }

        /// <summary>
        /// Lists the indices that fail cond. With 3 species where only index 1 passes, symbol "≠"
        /// and delimiter "∧", opts is [0, 2] and the result is "i≠0∧i≠2".
        /// </summary>
        public static string exclude_cond<T>(string delimiter, T symbol, FSharpFunc<Components.Component, FSharpFunc<int, bool>> cond, Components.Component comp)
        {
            int n = Start.mol_num(comp);
            IEnumerable<int> s_range = Enumerable.Range(0, Math.Max(n, 0));
            FSharpList<int> indices = ListModule.OfSeq(s_range);
            // The curried predicate is applied to comp once, and the resulting one-argument
            // function is tested per index.
            FSharpFunc<int, bool> test = cond.Invoke(comp);
            FSharpList<int> pres = ListModule.OfSeq(indices.Where(i => test.Invoke(i)));
            // opts is the complement of pres, found by a membership scan for each index.
            FSharpList<int> opts = ListModule.OfSeq(indices.Where(i => !elem_exists(i, pres)));

            string ensureOptions() => "False";

            string buildString(FSharpList<int> l)
            {
                if (l.IsEmpty)
                {
                    return ensureOptions();
                }
                int x = l.Head;
                FSharpList<int> xs = l.Tail;
                if (xs.IsEmpty)
                {
                    return $"i{symbol}{x}";
                }
                return $"i{symbol}{x}{delimiter}{buildString(xs)}";
            }

            // When every index passes cond, the result is "False" instead of an empty string.
            switch (opts.Length)
            {
                case 0:
                    return ensureOptions();
                default:
                    return buildString(opts);
            }
        }

        /// <summary>
        /// Converts a two-argument .NET delegate into the curried F# function form the main
        /// overload expects.
        /// </summary>
        public static string exclude_cond<T>(string delimiter, T symbol, Func<Components.Component, int, bool> cond, Components.Component comp) => exclude_cond(delimiter, symbol, FuncConvert.FromFunc(cond), comp);

        /// <summary>
        /// Lists the indices that pass cond, for example "i=0∨i=2", and returns "" when none pass.
        /// </summary>
        public static string include_cond<T>(string delimiter, T symbol, FSharpFunc<Components.Component, FSharpFunc<int, bool>> cond, Components.Component comp)
        {
            int n = Start.mol_num(comp);
            IEnumerable<int> s_range = Enumerable.Range(0, Math.Max(n, 0));
            FSharpList<int> indices = ListModule.OfSeq(s_range);
            FSharpFunc<int, bool> test = cond.Invoke(comp);
            FSharpList<int> opts = ListModule.OfSeq(indices.Where(i => test.Invoke(i)));

            string ensureOptions() => "";

            string buildString(FSharpList<int> l)
            {
                if (l.IsEmpty)
                {
                    return ensureOptions();
                }
                int x = l.Head;
                FSharpList<int> xs = l.Tail;
                if (xs.IsEmpty)
                {
                    return $"i{symbol}{x}";
                }
                return $"i{symbol}{x}{delimiter}{buildString(xs)}";
            }

            switch (opts.Length)
            {
                case 0:
                    return ensureOptions();
                default:
                    return buildString(opts);
            }
        }

        public static string include_cond<T>(string delimiter, T symbol, Func<Components.Component, int, bool> cond, Components.Component comp) => include_cond(delimiter, symbol, FuncConvert.FromFunc(cond), comp);

        /// <summary>
        /// Excludes each species that does not strictly increase; gives "False" when every species
        /// strictly increases.
        /// </summary>
        public static string mono_cond(Components.Component comp) => exclude_cond("∧", "≠", FuncConvert.FromFunc<Components.Component, int, bool>((c, i) => monoIncr(c, i)), comp);

        public static string mono_opt(Components.Component comp)
        {
            string result = include_cond("∨", "=", FuncConvert.FromFunc<Components.Component, int, bool>((c, i) => monoIncr(c, i)), comp);
            // Turns the empty disjunction, where no species strictly increases, into "False".
            switch (result)
            {
                case "":
                    return "False";
                default:
                    return result;
            }
        }

        /// <summary>
        /// Disjunction of "i=x" over the species that depends rejects; gives "False" when every
        /// species depends.
        /// </summary>
        public static string notDependsOpt(Components.Component comp) => exclude_cond("∨", "=", FuncConvert.FromFunc<Components.Component, int, bool>((c, i) => depends(c, i)), comp);

        /// <summary>
        /// Same shape as notDependsOpt, but it uses effects.
        /// </summary>
        public static string notEffectedOpt(Components.Component comp) => exclude_cond("∨", "=", FuncConvert.FromFunc<Components.Component, int, bool>((c, i) => effects(c, i)), comp);

        /// <summary>
        /// Conjunction of "i≠x" over the dependent species; gives "" when there are none.
        /// </summary>
        public static string exclude_depends(Components.Component comp) => include_cond("∧", "≠", FuncConvert.FromFunc<Components.Component, int, bool>((c, i) => depends(c, i)), comp);

        public static string include_depends(Components.Component comp) => include_cond("∨", "=", FuncConvert.FromFunc<Components.Component, int, bool>((c, i) => depends(c, i)), comp);

        /// <summary>
        /// Conjunction of "i≠x" over the affected species; gives "" when there are none.
        /// </summary>
        public static string exclude_effected(Components.Component comp) => include_cond("∧", "≠", FuncConvert.FromFunc<Components.Component, int, bool>((c, i) => effects(c, i)), comp);
    }
}
