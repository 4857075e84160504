using System.Collections.Generic;
using System.Numerics;
using Microsoft.FSharp.Collections;
using Reactions;

namespace Components
{
    public class SpeciesScale{
        public string species;
        public int scale;
        public BigInteger mul;

        public SpeciesScale(string species_, int scale_, BigInteger mul_){
            species = species_;
            scale = scale_;
            mul = mul_;
        }
    }
    public class Invariant{
        public List<SpeciesScale> terms;
        public int reach;


        public Invariant(List<SpeciesScale> terms_, int reach_)
        {
            terms = terms_;
            reach = reach_;
        }

        public override string ToString()
        {
            return "Invariant.mk [" + stringify_util.unle_terms(terms) + "] " + reach;
        }
    }

    public class Species{
        public BigInteger count;
        public int scale;
        public bool invarExempt;
        public Species(BigInteger count_, int scale_, bool invarExempt_)
        {
            count = count_;
            scale = scale_;
            invarExempt = invarExempt_;
        }

        public override string ToString()
        {
            return "(" + count + "," + scale + "," + invarExempt + ")";
        }

    }



    public class Component{
        public FSharpMap<string, Species> state, init;
        public FSharpSet<Reaction> reactions;
        public FSharpSet<string> catalysts;
        public FSharpSet<Reaction> fuels;
        public FSharpList<FSharpSet<SpeciesScale>> bounds;
        public FSharpSet<Invariant> invariants;
        public Component(FSharpMap<string, Species> state_, FSharpSet<Reaction> reactions_, FSharpSet<Reaction> fuels_, FSharpSet<string> catalysts_, FSharpSet<Invariant> invariants_, FSharpMap<string, Species> init_, FSharpList<FSharpSet<SpeciesScale>> bounds_)
        {
            state = state_;
            reactions = reactions_;
            catalysts = catalysts_;
            fuels = fuels_;
            invariants = invariants_;
            init = init_;
            bounds = bounds_;
        }
    }

}
