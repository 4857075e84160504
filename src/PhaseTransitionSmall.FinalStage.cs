/*
 * Supplies three F# function values for the small phase-transition proof. FinalComponents maps a
 * species index to the set of scaled species it is grouped with. StartCount gives each species its
 * starting count. ProveSmallFromHead is built with the start counts and the component list, and
 * when handed the path of a head theory it writes the whole proof into ./proof_small. Species are
 * found by name in the network on every call, so these maps follow whatever indices that network
 * assigns.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Prover;
using SpeciesScale = Components.SpeciesScale;
using Component = Components.Component;


public static partial class PhaseTransitionSmall
{

    [Serializable]
    internal sealed partial class FinalComponents : FSharpFunc<int, FSharpSet<SpeciesScale>>
    {
        /// <summary>
        /// Name lookups tested in order decide the result. B and R both yield the three-member set
        /// {R, B, Z5}, each of Z0 through Z5 yields only itself, and any other index yields the
        /// empty set. Because the branches run in sequence, if two names resolved to the same index
        /// the earlier branch would win. For example, Z5 gets its singleton only when its index
        /// differs from B's.
        /// </summary>
        public override FSharpSet<SpeciesScale> Invoke(int i)
        {
            FSharpSet<SpeciesScale> result;
            if (i == Reactions.idxByName(network, "B"))
            {
                var rI = Reactions.idxByName(network, "R");
                // Every entry pairs the value 1 with a species index looked up by name.
                var rSpecies = new SpeciesScale(1, rI);
                var bI = Reactions.idxByName(network, "B");
                var bSpecies = new SpeciesScale(1, bI);
                var z5I = Reactions.idxByName(network, "Z5");
                var z5Species = new SpeciesScale(1, z5I);
                // The list is built from nested Cons calls. The set sorts it and drops duplicates,
                // so the listing order has no effect on the result.
                result = new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(rSpecies, FSharpList<SpeciesScale>.Cons(bSpecies, FSharpList<SpeciesScale>.Cons(z5Species, FSharpList<SpeciesScale>.Empty))));
            }
            else if (i == Reactions.idxByName(network, "Z0"))
            {
                var z0I = Reactions.idxByName(network, "Z0");
                var z0Species = new SpeciesScale(1, z0I);
                result = new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(z0Species, FSharpList<SpeciesScale>.Empty));
            }
            else if (i == Reactions.idxByName(network, "Z1"))
            {
                var z1I = Reactions.idxByName(network, "Z1");
                var z1Species = new SpeciesScale(1, z1I);
                result = new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(z1Species, FSharpList<SpeciesScale>.Empty));
            }
            else if (i == Reactions.idxByName(network, "Z2"))
            {
                var z2I = Reactions.idxByName(network, "Z2");
                var z2Species = new SpeciesScale(1, z2I);
                
                result = new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(z2Species, FSharpList<SpeciesScale>.Empty));
            }
            else if (i == Reactions.idxByName(network, "Z3"))
            {
                var z3I = Reactions.idxByName(network, "Z3");
                var z3Species = new SpeciesScale(1, z3I);
                
                result = new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(z3Species, FSharpList<SpeciesScale>.Empty));
            }
            else if (i == Reactions.idxByName(network, "Z4"))
            {
                var z4I = Reactions.idxByName(network, "Z4");
                var z4Species = new SpeciesScale(1, z4I);
                
                result = new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(z4Species, FSharpList<SpeciesScale>.Empty));
            }
            else if (i == Reactions.idxByName(network, "Z5"))
            {
                var z5I = Reactions.idxByName(network, "Z5");
                var z5Species = new SpeciesScale(1, z5I);
                
                result = new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(z5Species, FSharpList<SpeciesScale>.Empty));
            }
            else if (i == Reactions.idxByName(network, "R"))
            {
                // The lookups are repeated here rather than shared with the B branch, and the
                // result is the same three-member set.
                var rI = Reactions.idxByName(network, "R");
                var rSpecies = new SpeciesScale(1, rI);
                var bI = Reactions.idxByName(network, "B");
                var bSpecies = new SpeciesScale(1, bI);
                var z5I = Reactions.idxByName(network, "Z5");
                var z5Species = new SpeciesScale(1, z5I);
                result = new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(rSpecies, FSharpList<SpeciesScale>.Cons(bSpecies, FSharpList<SpeciesScale>.Cons(z5Species, FSharpList<SpeciesScale>.Empty))));
            }
            else
            {
                // Every index not matched above gets an empty set rather than an error.
                result = new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Empty);
            }
            return result;
        }
    }

    [Serializable]
    internal sealed class StartCount : FSharpFunc<int, int>
    {
        /// <summary>
        /// Kept so that Invoke can look up Z0's index again on each call.
        /// </summary>
        public Reactions.Network network;

        [DebuggerNonUserCode]
        internal StartCount(Reactions.Network network)
        {
            this.network = network;
        }

        /// <summary>
        /// Start count per species: Z0 gets -1, an unknown count, and every other index, known or
        /// not, gets 0.
        /// </summary>
        public override int Invoke(int i)
        {
            int result;
            if (i == Reactions.idxByName(network, "Z0"))
            {
                result = -1;
            }
            else
            {
                result = 0;
            }
            return result;
        }
    }

    [Serializable]
    internal sealed class ProveSmallFromHead : FSharpFunc<string, Unit>
    {
        /// <summary>
        /// Passed unchanged to prove, which formats these counts into helper.thy and also hands
        /// them to each composition proof.
        /// </summary>
        public FSharpList<int> initial;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<Component> comps;

        [DebuggerNonUserCode]
        internal ProveSmallFromHead(FSharpList<int> initial, FSharpList<Component> comps)
        {
            this.initial = initial;
            this.comps = comps;
        }

        public override Unit Invoke(string headPath)
        {
            // The path is relative, so output lands in proof_small under the current working
            // directory and is created if absent. Unit is returned as null, the runtime form of
            // F#'s unit.
            prove("./proof_small", initial, comps, headPath);
            return null;
        }
    }
}
