using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

[CompilationMapping(SourceConstructFlags.Module)]
public static class Reactions
{
    /// <summary>
    /// One reaction; reactants and products hold one count per species index.
    /// </summary>
    public class Reaction : IComparable
    {
        public int id;
        public FSharpList<long> reactants;
        public FSharpList<long> products;

        public Reaction(int id_, FSharpList<long> reactants_, FSharpList<long> products_)
        {
            id = id_;
            reactants = reactants_;
            products = products_;
        }

        // Reactions sit in FSharpSets, ordered by id.
        public int CompareTo(object obj) => id.CompareTo(((Reaction)obj).id);
    }

    /// <summary>
    /// The species names, index = species index, and the reactions over them.
    /// </summary>
    public class Network
    {
        public string[] names;
        public FSharpSet<Reaction> reactions;

        public Network(string[] names_, FSharpSet<Reaction> reactions_)
        {
            names = names_;
            reactions = reactions_;
        }
    }

    public static int idxByName(Network network, string name)
    {
        int idx = Array.IndexOf(network.names, name);
        if (idx < 0)
        {
            throw new Exception($"unknown species {name}");
        }
        return idx;
    }

    /// <summary>
    /// Isabelle list text, e.g. "[1,0,2]".
    /// </summary>
    public static string speciesToString(FSharpList<long> counts)
    {
        return "[" + string.Join(",", counts) + "]";
    }

    public static string rpVal<a, b>(a rs, b ps, Reaction rxn)
    {
        return $"{rs}={speciesToString(rxn.reactants)} ∧ {ps}={speciesToString(rxn.products)}";
    }

    /// <summary>
    /// True when the count vector holds exactly s.mul of species s.species.
    /// </summary>
    public static bool Contains(this FSharpList<long> counts, Components.SpeciesScale s)
    {
        return ListModule.Item(s.species, counts) == s.mul;
    }
}
