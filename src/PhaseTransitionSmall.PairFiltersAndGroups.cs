/*
 * Defines function objects, each holding a Network, that can be passed wherever an F# function
 * value is expected. One group are reaction predicates: each looks up a species index by name and
 * tests how many of that species a reaction consumes or produces, using an exact count, so 2
 * matches but 3 does not. A second group maps a species index to a set of SpeciesScale entries
 * built from indices found by name, returning an empty set for any index not listed. Z0Weight
 * gives each species an integer, and ProveFromHead forwards fixed inputs plus a head path to
 * Prover.prove. None of these keep state beyond the fields their constructor sets, so one instance
 * can be invoked any number of times.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Numerics;
using static Reactions;
using static Components;

public static partial class PhaseTransitionSmall
{
    /// <summary>
    /// Matches a reaction whose reactant list holds exactly 2 at the position of Z0. A reaction
    /// that uses Z0 once, or three times, is rejected.
    /// </summary>
    internal sealed class IsZ0PairReaction : FSharpFunc<Reaction, bool>
    {
        /// <summary>
        /// Read on every call, so the Z0 index is looked up again each time rather than cached.
        /// Because the field is public, replacing it changes what later calls see.
        /// </summary>
        public Network network;
        internal IsZ0PairReaction(Network network)
        {
            this.network = network;
        }
        public override bool Invoke(Reaction x)
        {
            // ListModule.Item takes the index first and the list second. If the index is not less
            // than the reactant list length, it throws instead of returning false. The count is
            // compared as a 64-bit value.
            return ListModule.Item(Reactions.idxByName(network, "Z0"), x.reactants) == 2L;
        }
    }
    /// <summary>
    /// Applies the same test as IsZ0PairReaction: true only when exactly two Z0 are consumed.
    /// </summary>
    internal sealed class IsZ0PairReactionAlt : FSharpFunc<Reaction, bool>
    {
        public Network network;
        internal IsZ0PairReactionAlt(Network network)
        {
            this.network = network;
        }
        public override bool Invoke(Reaction x)
        {
            return ListModule.Item(Reactions.idxByName(network, "Z0"), x.reactants) == 2L;
        }
    }
    /// <summary>
    /// Maps a species index to a set of unit-scaled entries. B and Z1 each map to themselves plus
    /// Z0, the other named species map to themselves alone, and any other index maps to the empty
    /// set. For example, with B at index 0 and Z0 at 1, Invoke(0) gives the entries (1, 0) and (1,
    /// 1).
    /// </summary>
    internal sealed class Z0Components : FSharpFunc<int, FSharpSet<SpeciesScale>>
    {
        public Network network;
        internal Z0Components(Network network)
        {
            this.network = network;
        }
        public override FSharpSet<SpeciesScale> Invoke(int i)
        {
            // Branches are tried in order and the first equal index wins, so if two names resolved
            // to the same index, only the earlier branch would be taken. Each test calls idxByName
            // again, so an index that matches nothing costs eight lookups before reaching the
            // empty set.
            if (i == Reactions.idxByName(network, "B"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "B"));
                SpeciesScale sp2 = new SpeciesScale(1, Reactions.idxByName(network, "Z0"));
                // The set is built from an F# list, so its order follows SpeciesScale comparison
                // rather than the order of the Cons calls. Equal entries collapse into one.
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Cons(sp2, FSharpList<SpeciesScale>.Empty)));
            }
            if (i == Reactions.idxByName(network, "Z0"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z0"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z1"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z1"));
                SpeciesScale sp2 = new SpeciesScale(1, Reactions.idxByName(network, "Z0"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Cons(sp2, FSharpList<SpeciesScale>.Empty)));
            }
            if (i == Reactions.idxByName(network, "Z2"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z2"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z3"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z3"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z4"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z4"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z5"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z5"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "R"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "R"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            // Indices of species not named above, including any index outside the network, end up
            // here.
            return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Empty);
        }
    }
    /// <summary>
    /// Applies the same exact-count test as the Z0 predicate, but to Z1.
    /// </summary>
    internal sealed class IsZ1PairReaction : FSharpFunc<Reaction, bool>
    {
        public Network network;
        internal IsZ1PairReaction(Network network)
        {
            this.network = network;
        }
        public override bool Invoke(Reaction x)
        {
            return ListModule.Item(Reactions.idxByName(network, "Z1"), x.reactants) == 2L;
        }
    }
    /// <summary>
    /// Applies the same Z1 test as IsZ1PairReaction.
    /// </summary>
    internal sealed class IsZ1PairReactionAlt : FSharpFunc<Reaction, bool>
    {
        public Network network;
        internal IsZ1PairReactionAlt(Network network)
        {
            this.network = network;
        }
        public override bool Invoke(Reaction x)
        {
            return ListModule.Item(Reactions.idxByName(network, "Z1"), x.reactants) == 2L;
        }
    }
    /// <summary>
    /// Works like Z0Components but pairs with Z1 instead. B and Z2 each map to themselves plus Z1,
    /// while Z0 and the remaining species map only to themselves.
    /// </summary>
    internal sealed class Z1Components : FSharpFunc<int, FSharpSet<SpeciesScale>>
    {
        public Network network;
        internal Z1Components(Network network)
        {
            this.network = network;
        }
        public override FSharpSet<SpeciesScale> Invoke(int i)
        {
            if (i == Reactions.idxByName(network, "B"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "B"));
                SpeciesScale sp2 = new SpeciesScale(1, Reactions.idxByName(network, "Z1"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Cons(sp2, FSharpList<SpeciesScale>.Empty)));
            }
            if (i == Reactions.idxByName(network, "Z0"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z0"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z1"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z1"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z2"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z2"));
                SpeciesScale sp2 = new SpeciesScale(1, Reactions.idxByName(network, "Z1"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Cons(sp2, FSharpList<SpeciesScale>.Empty)));
            }
            if (i == Reactions.idxByName(network, "Z3"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z3"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z4"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z4"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z5"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z5"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "R"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "R"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Empty);
        }
    }
    internal sealed class IsZ2PairReaction : FSharpFunc<Reaction, bool>
    {
        public Network network;
        internal IsZ2PairReaction(Network network)
        {
            this.network = network;
        }
        public override bool Invoke(Reaction x)
        {
            return ListModule.Item(Reactions.idxByName(network, "Z2"), x.reactants) == 2L;
        }
    }
    internal sealed class IsZ2PairReactionAlt : FSharpFunc<Reaction, bool>
    {
        public Network network;
        internal IsZ2PairReactionAlt(Network network)
        {
            this.network = network;
        }
        public override bool Invoke(Reaction x)
        {
            return ListModule.Item(Reactions.idxByName(network, "Z2"), x.reactants) == 2L;
        }
    }
    /// <summary>
    /// Here B maps only to itself, while Z3 and R each gain Z2 as a second entry. Across the Z0, Z1
    /// and Z2 maps, each one attaches its own species to exactly two others.
    /// </summary>
    internal sealed class Z2Components : FSharpFunc<int, FSharpSet<SpeciesScale>>
    {
        public Network network;
        internal Z2Components(Network network)
        {
            this.network = network;
        }
        public override FSharpSet<SpeciesScale> Invoke(int i)
        {
            // Unlike the Z0 and Z1 maps, B here is a singleton.
            if (i == Reactions.idxByName(network, "B"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "B"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z0"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z0"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z1"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z1"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z2"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z2"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z3"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z3"));
                SpeciesScale sp2 = new SpeciesScale(1, Reactions.idxByName(network, "Z2"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Cons(sp2, FSharpList<SpeciesScale>.Empty)));
            }
            if (i == Reactions.idxByName(network, "Z4"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z4"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z5"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z5"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            // Of the three Z maps, this is the only one that gives R a second entry.
            if (i == Reactions.idxByName(network, "R"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "R"));
                SpeciesScale sp2 = new SpeciesScale(1, Reactions.idxByName(network, "Z2"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Cons(sp2, FSharpList<SpeciesScale>.Empty)));
            }
            return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Empty);
        }
    }
    /// <summary>
    /// True when the reaction consumes exactly two Z3, exactly two Z4, or exactly one R. A reaction
    /// that consumes two R passes only if it also has a Z3 or Z4 pair.
    /// </summary>
    internal sealed class IsZ3Z4PairOrRReaction : FSharpFunc<Reaction, bool>
    {
        public Network network;
        internal IsZ3Z4PairOrRReaction(Network network)
        {
            this.network = network;
        }
        public override bool Invoke(Reaction x)
        {
            // The || short-circuits, so the Z4 lookup runs only when the Z3 count is not 2. The R
            // test runs only when both pair tests fail.
            if (ListModule.Item(Reactions.idxByName(network, "Z3"), x.reactants) == 2L || ListModule.Item(Reactions.idxByName(network, "Z4"), x.reactants) == 2L)
            {
                return true;
            }
            // The R test checks for a count of 1, not 2 as in the pair tests.
            return ListModule.Item(Reactions.idxByName(network, "R"), x.reactants) == 1L;
        }
    }
    internal sealed class IsZ3PairReaction : FSharpFunc<Reaction, bool>
    {
        public Network network;
        internal IsZ3PairReaction(Network network)
        {
            this.network = network;
        }
        public override bool Invoke(Reaction x)
        {
            return ListModule.Item(Reactions.idxByName(network, "Z3"), x.reactants) == 2L;
        }
    }
    internal sealed class IsZ4PairReaction : FSharpFunc<Reaction, bool>
    {
        public Network network;
        internal IsZ4PairReaction(Network network)
        {
            this.network = network;
        }
        public override bool Invoke(Reaction x)
        {
            return ListModule.Item(Reactions.idxByName(network, "Z4"), x.reactants) == 2L;
        }
    }
    /// <summary>
    /// Unlike the other predicates, this reads the products list. It holds when a reaction yields
    /// exactly two R, whatever the reaction consumes.
    /// </summary>
    internal sealed class ProducesTwoR : FSharpFunc<Reaction, bool>
    {
        public Network network;
        internal ProducesTwoR(Network network)
        {
            this.network = network;
        }
        public override bool Invoke(Reaction x)
        {
            return ListModule.Item(Reactions.idxByName(network, "R"), x.products) == 2L;
        }
    }
    /// <summary>
    /// Holds only when exactly one Z5 is on the reactant side, so a reaction consuming two Z5
    /// returns false.
    /// </summary>
    internal sealed class ConsumesOneZ5 : FSharpFunc<Reaction, bool>
    {
        public Network network;
        internal ConsumesOneZ5(Network network)
        {
            this.network = network;
        }
        public override bool Invoke(Reaction x)
        {
            return ListModule.Item(Reactions.idxByName(network, "Z5"), x.reactants) == 1L;
        }
    }
    /// <summary>
    /// Groups Z3, Z4 and Z5 with non-unit scales. Z3 maps to Z3 at 1, Z4 at 2 and Z5 at 4. Z4 maps
    /// to Z5 at 2, plus Z4 and Z3 at 1. Z5 maps to all three at 1. B and R each yield the same
    /// four-entry set, and Z0, Z1 and Z2 map only to themselves.
    /// </summary>
    internal sealed class UpperComponents : FSharpFunc<int, FSharpSet<SpeciesScale>>
    {
        public Network network;
        internal UpperComponents(Network network)
        {
            this.network = network;
        }
        public override FSharpSet<SpeciesScale> Invoke(int i)
        {
            if (i == Reactions.idxByName(network, "B"))
            {
                // The entries are listed starting from R, but being a set, the result equals the
                // set built in the R branch.
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "R"));
                SpeciesScale sp2 = new SpeciesScale(1, Reactions.idxByName(network, "Z3"));
                SpeciesScale sp3 = new SpeciesScale(1, Reactions.idxByName(network, "Z4"));
                SpeciesScale sp4 = new SpeciesScale(1, Reactions.idxByName(network, "B"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Cons(sp2, FSharpList<SpeciesScale>.Cons(sp3, FSharpList<SpeciesScale>.Cons(sp4, FSharpList<SpeciesScale>.Empty)))));
            }
            if (i == Reactions.idxByName(network, "Z0"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z0"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z1"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z1"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z2"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z2"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Empty));
            }
            if (i == Reactions.idxByName(network, "Z3"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z3"));
                // Scales double along the chain: Z3 at 1, Z4 at 2, Z5 at 4.
                SpeciesScale sp2 = new SpeciesScale(2, Reactions.idxByName(network, "Z4"));
                SpeciesScale sp3 = new SpeciesScale(4, Reactions.idxByName(network, "Z5"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Cons(sp2, FSharpList<SpeciesScale>.Cons(sp3, FSharpList<SpeciesScale>.Empty))));
            }
            if (i == Reactions.idxByName(network, "Z4"))
            {
                // The first argument is 2 here, so Z5 enters this set with scale 2 while Z4 and Z3
                // keep scale 1. These are the same three species as in the Z3 and Z5 branches;
                // only the scales differ.
                SpeciesScale sp = new SpeciesScale(2, Reactions.idxByName(network, "Z5"));
                SpeciesScale sp2 = new SpeciesScale(1, Reactions.idxByName(network, "Z4"));
                SpeciesScale sp3 = new SpeciesScale(1, Reactions.idxByName(network, "Z3"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Cons(sp2, FSharpList<SpeciesScale>.Cons(sp3, FSharpList<SpeciesScale>.Empty))));
            }
            if (i == Reactions.idxByName(network, "Z5"))
            {
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "Z5"));
                SpeciesScale sp2 = new SpeciesScale(1, Reactions.idxByName(network, "Z4"));
                SpeciesScale sp3 = new SpeciesScale(1, Reactions.idxByName(network, "Z3"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Cons(sp2, FSharpList<SpeciesScale>.Cons(sp3, FSharpList<SpeciesScale>.Empty))));
            }
            if (i == Reactions.idxByName(network, "R"))
            {
                // Holds the same four entries as the B branch, so B and R produce equal sets.
                SpeciesScale sp = new SpeciesScale(1, Reactions.idxByName(network, "R"));
                SpeciesScale sp2 = new SpeciesScale(1, Reactions.idxByName(network, "Z3"));
                SpeciesScale sp3 = new SpeciesScale(1, Reactions.idxByName(network, "Z4"));
                SpeciesScale sp4 = new SpeciesScale(1, Reactions.idxByName(network, "B"));
                return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Cons(sp, FSharpList<SpeciesScale>.Cons(sp2, FSharpList<SpeciesScale>.Cons(sp3, FSharpList<SpeciesScale>.Cons(sp4, FSharpList<SpeciesScale>.Empty)))));
            }
            return new FSharpSet<SpeciesScale>(FSharpList<SpeciesScale>.Empty);
        }
    }
    /// <summary>
    /// Assigns -1 to the Z0 index and 0 to every other index, including indices outside the
    /// network.
    /// </summary>
    internal sealed class Z0Weight : FSharpFunc<int, int>
    {
        public Network network;
        internal Z0Weight(Network network)
        {
            this.network = network;
        }
        public override int Invoke(int i)
        {
            if (i == Reactions.idxByName(network, "Z0")) return -1;
            return 0;
        }
    }
    /// <summary>
    /// Captures an initial list and a component list, so that a single string argument, the head
    /// path, completes the call to Prover.prove.
    /// </summary>
    internal sealed class ProveFromHead : FSharpFunc<string, Unit>
    {
        public FSharpList<int> initial;
        public FSharpList<Component> comps;
        internal ProveFromHead(FSharpList<int> initial, FSharpList<Component> comps)
        {
            this.initial = initial;
            this.comps = comps;
        }
        public override Unit Invoke(string headPath)
        {
            // The first argument is the same fixed relative path on every call; only headPath
            // varies between invocations.
            Prover.prove("./proof_small_complicated", initial, comps, headPath);
            // F# represents the unit value as null, so returning null is how a Unit-returning
            // function completes.
            return null;
        }
    }
    /// <summary>
    /// Applies the same Z0 pair test as IsZ0PairReaction: exactly two Z0 among the reactants.
    /// </summary>
    internal sealed class IsZ0PairReactionFinal : FSharpFunc<Reaction, bool>
    {
        public Network network;
        internal IsZ0PairReactionFinal(Network network)
        {
            this.network = network;
        }
        public override bool Invoke(Reaction x)
        {
            return ListModule.Item(Reactions.idxByName(network, "Z0"), x.reactants) == 2L;
        }
    }
    /// <summary>
    /// Applies the same Z0 pair test once more, with identical results for every reaction.
    /// </summary>
    internal sealed class IsZ0PairReactionFinalAlt : FSharpFunc<Reaction, bool>
    {
        public Network network;
        internal IsZ0PairReactionFinalAlt(Network network)
        {
            this.network = network;
        }
        public override bool Invoke(Reaction x)
        {
            return ListModule.Item(Reactions.idxByName(network, "Z0"), x.reactants) == 2L;
        }
    }
    internal sealed partial class FinalComponents : FSharpFunc<int, FSharpSet<SpeciesScale>>
    {
        /// <summary>
        /// Set once by the constructor, but public, so it can be replaced after construction.
        /// </summary>
        public Network network;
        internal FinalComponents(Network network)
        {
            this.network = network;
        }
    }
}
