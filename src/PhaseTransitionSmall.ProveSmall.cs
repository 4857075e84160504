/*
 * Parses a reaction network from a text file and builds from it a set of proof components: six
 * base stages, each holding a filtered subset of the network's reactions, condition tuples over
 * species counts at start (Init) and at reach, a reaction list and one bound set per species, and
 * five compositions that chain those stages pairwise. The single parsed network is shared by every
 * filter, every bound mapping and every species lookup by name. The compositions read the reaction
 * sets of components already built, so construction runs strictly in stage order. The eleven
 * components and the per-species start counts are handed together to the object that is returned.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Numerics;

using static Components;
using static Reactions;

public static partial class PhaseTransitionSmall
{
  /// <summary>
  /// Takes the path of the network file and returns a function from string to Unit. All parsing and
  /// construction happen here, before that function exists, so the function only receives finished
  /// values. The body runs straight through with no branches. The first six components take their
  /// reactions from filters over network.reactions, and each of their tuple and bound arguments is
  /// rebuilt from the network at that point. The five compositions after them take their reaction
  /// sets from the components before them, which fixes the order of the statements. Any exception
  /// raised while reading, parsing or looking up a species leaves this method before anything is
  /// returned.
  /// </summary>
  public static FSharpFunc<string, Unit> proveSmall(string inputFile)
  {
    // The whole file is read into memory before parsing, so a missing or unreadable path raises
    // the file API's exception here and nothing below runs. The parsed network supplies the
    // species names that every idxByName call below looks up, among them Z0 to Z5, B and R. It
    // also supplies the reaction set that each stage filters. Each filter and bounds object is
    // constructed with this same network instance, so every stage sees the same species indices.
    Reactions.Network network = CrnParse.evaluate(File.ReadAllText(inputFile));
    // The species count sets the upper end of every 0..size − 1 range below. Those ranges drive
    // the per-species bound list of each base component and the start-count list. For a network
    // with 9 species the range is 0 to 8, so each of those lists gets 9 entries in index order.
    // For a network with no species the range 0..−1 is empty, and the lists are empty.
    // Compositions do not use this value; they pass an empty bound list.
    int size = network.names.Length;
    // Stage 0 converts Z0 into Z1, with B as the partner species. The other Z stages reuse this
    // template with only the names changed: (Z1, Z2, B), then (Z2, Z3, R), (Z3, Z4, R) and (Z4,
    // Z5, R). The factor 2 in these conditions is what the 2^k coefficients in the compositions
    // are derived from, so a change to one stage's factor has to be carried into those
    // coefficients. First post condition, worked: Z0 goes 10 to 4 and Z1 goes 0 to 3, giving 10 −
    // 2·3 − 4 + 2·0 = 0. In the second set, the first tuple requires all start Z0 to be accounted
    // for: Z0 at 10 and Z1 going 0 to 5 gives −10 + 2·5 − 0 = 0. Each Cond and CondTerm collection
    // is an F# set, so array order does not matter and entries that compare equal are stored once.
    // The bounds argument maps each species index through Stage0Bounds, giving one SpeciesScale set
    // per species in index order. The last argument, the parts, is null, which marks a base
    // component.
    Component component0 = new Component("component_0", SetModule.Filter<Reaction>(new PhaseTransitionSmall.IsZ0PairReaction(network), network.reactions), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[4]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "Z1")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "Z1")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[5]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "B")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "B")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 2),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Reach, 2)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z0")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), false)
    }), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[2]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 2)
          }), Comparator.Eq)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "Z1")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "Z1")), StartEnd.Init, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "B")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 2),
            new CondTerm(new SpeciesScale((BigInteger)(-1), -1), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "Z1")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "Z1")), StartEnd.Init, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "B")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false)
    }), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>[1]
    {
      new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>(SetModule.Empty<Cond>(), SetModule.ToList<Reaction>(SetModule.Filter<Reaction>(new PhaseTransitionSmall.IsZ0PairReactionAlt(network), network.reactions)))
    }), ListModule.Map<int, FSharpSet<SpeciesScale>>(new PhaseTransitionSmall.Stage0Bounds(network), SeqModule.ToList<int>(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, size - 1)))), null);
    // Second stage, the stage 0 template with Z1 as input, Z2 as output and B as partner. Worked
    // second condition: Z1 goes from 8 to 2 and B from 1 to 4, giving 8 − 2·4 − 2 + 2·1 = 0. The
    // fourth tuple, read as a sum held at or below zero like the worked Eq sums, is Z1 at reach
    // minus Z1 at start. Z1 from 6 to 6 gives 0 and passes, while 6 to 7 gives 1 and fails. Its
    // reaction list comes from Stage1Terminal and its bounds from Stage1Bounds.
    Component component1 = new Component("component_1", SetModule.Filter<Reaction>(new PhaseTransitionSmall.Stage1Reactions(network), network.reactions), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[4]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z1")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "Z2")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z1")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "B")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z1")), StartEnd.Init, 2),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z1")), StartEnd.Reach, 2)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z1")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z1")), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), false)
    }), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[2]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z1")), StartEnd.Init, 2)
          }), Comparator.Eq)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "Z2")), StartEnd.Init, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "B")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z1")), StartEnd.Init, 2),
            new CondTerm(new SpeciesScale((BigInteger)(-1), -1), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "Z2")), StartEnd.Init, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z1")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "B")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false)
    }), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>[1]
    {
      new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>(SetModule.Empty<Cond>(), SetModule.ToList<Reaction>(SetModule.Filter<Reaction>(new PhaseTransitionSmall.Stage1Terminal(network), network.reactions)))
    }), ListModule.Map<int, FSharpSet<SpeciesScale>>(new PhaseTransitionSmall.Stage1Bounds(network), SeqModule.ToList<int>(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, size - 1)))), null);
    // Third stage, with Z2 as input, Z3 as output, and R in place of B as partner from here
    // through component4. A maintainer changing the partner must edit both first-set tuples and
    // both post conditions in the second set, since each names the partner. Worked first
    // condition: Z2 goes 12 to 0 and Z3 goes 1 to 7, giving 12 − 2·7 − 0 + 2·1 = 0. The matching
    // post condition in the second set, with Z2 starting at 12, checks −12 + 2·7 − 2·1 = 0.
    Component component2 = new Component("component_2", SetModule.Filter<Reaction>(new PhaseTransitionSmall.Stage2Reactions(network), network.reactions), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[4]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "Z3")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "R")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z2")), StartEnd.Init, 2),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z2")), StartEnd.Reach, 2)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z2")), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), false)
    }), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[2]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z2")), StartEnd.Init, 2)
          }), Comparator.Eq)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "Z3")), StartEnd.Init, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "R")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z2")), StartEnd.Init, 2),
            new CondTerm(new SpeciesScale((BigInteger)(-1), -1), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "Z3")), StartEnd.Init, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z2")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "R")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false)
    }), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>[1]
    {
      new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>(SetModule.Empty<Cond>(), SetModule.ToList<Reaction>(SetModule.Filter<Reaction>(new PhaseTransitionSmall.Stage2Terminal(network), network.reactions)))
    }), ListModule.Map<int, FSharpSet<SpeciesScale>>(new PhaseTransitionSmall.Stage2Bounds(network), SeqModule.ToList<int>(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, size - 1)))), null);
    // Fourth stage, Z3 into Z4 with R as partner. It is textually the same as component2 except
    // that the names are shifted by one. Worked R condition: Z3 goes 10 to 2 and R goes 3 to 7,
    // giving 10 − 2·7 − 2 + 2·3 = 0. Its reaction set comes from Stage3Reactions, and only that
    // set passes into composition_0123. The list built from Stage3Terminal and the bounds built
    // from Stage3Bounds stay with this component. They reach the returned object only through the
    // component list.
    Component component3 = new Component("component_3", SetModule.Filter<Reaction>(new PhaseTransitionSmall.Stage3Reactions(network), network.reactions), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[4]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z3")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "Z4")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "Z4")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z3")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "R")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z3")), StartEnd.Init, 2),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z3")), StartEnd.Reach, 2)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z3")), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), false)
    }), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[2]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z3")), StartEnd.Init, 2)
          }), Comparator.Eq)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z3")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "Z4")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "Z4")), StartEnd.Init, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z3")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "R")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z3")), StartEnd.Init, 2),
            new CondTerm(new SpeciesScale((BigInteger)(-1), -1), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z3")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "Z4")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "Z4")), StartEnd.Init, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z3")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "R")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false)
    }), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>[1]
    {
      new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>(SetModule.Empty<Cond>(), SetModule.ToList<Reaction>(SetModule.Filter<Reaction>(new PhaseTransitionSmall.Stage3Terminal(network), network.reactions)))
    }), ListModule.Map<int, FSharpSet<SpeciesScale>>(new PhaseTransitionSmall.Stage3Bounds(network), SeqModule.ToList<int>(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, size - 1)))), null);
    // Fifth and last templated stage, Z4 into Z5 with R as partner. Its output species Z5 is the
    // one whose count component5's conditions constrain. Worked Z condition: Z4 goes 9 to 1 and Z5
    // goes 0 to 4, giving 9 − 2·4 − 1 + 2·0 = 0. Its reactions come from Stage4Reactions, its list
    // from Stage4Terminal and its bounds from Stage4Bounds. Its reactions join composition_01234.
    Component component4 = new Component("component_4", SetModule.Filter<Reaction>(new PhaseTransitionSmall.Stage4Reactions(network), network.reactions), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[4]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z4")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "Z5")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z4")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "Z5")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z4")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z4")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "R")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z4")), StartEnd.Init, 2),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z4")), StartEnd.Reach, 2)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z4")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z4")), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), false)
    }), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[2]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z4")), StartEnd.Init, 2)
          }), Comparator.Eq)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z4")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "Z5")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "Z5")), StartEnd.Init, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z4")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "R")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z4")), StartEnd.Init, 2),
            new CondTerm(new SpeciesScale((BigInteger)(-1), -1), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z4")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "Z5")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "Z5")), StartEnd.Init, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z4")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-2), Reactions.idxByName(network, "R")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false)
    }), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>[1]
    {
      new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>(SetModule.Empty<Cond>(), SetModule.ToList<Reaction>(SetModule.Filter<Reaction>(new PhaseTransitionSmall.Stage4Terminal(network), network.reactions)))
    }), ListModule.Map<int, FSharpSet<SpeciesScale>>(new PhaseTransitionSmall.Stage4Bounds(network), SeqModule.ToList<int>(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, size - 1)))), null);
    // Final stage, built differently from the others, with five tuples in the first set and three
    // in the second. Its fifth tuple keeps R + B + Z5 fixed. With R going 2 to 5, B 3 to 1 and Z5
    // 4 to 3, we get 5 + 1 + 3 − 2 − 3 − 4 = 0. The second and fourth tuples, as sums held at or
    // below zero, require R + B not to fall and Z5 not to rise. Its reaction list is an F# list
    // append of three filters in the order ConsumesTwoZ5, NBs, NZ5. Appending keeps that order and
    // does not merge a reaction matched by more than one filter.
    Component component5 = new Component("component_5", SetModule.Filter<Reaction>(new PhaseTransitionSmall.Stage5Reactions(network), network.reactions), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[5]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z5")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Reach, 0)
          }), Comparator.LTE)
        }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z5")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Reach, 0)
          }), Comparator.LTE)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[4]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "R")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "B")), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z5")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "R")), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z5")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z5")), StartEnd.Reach, 0)
          }), Comparator.LTE)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[6]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z5")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "R")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "B")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z5")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), false)
    }), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[3]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[3]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z5")), StartEnd.Init, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "B")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "R")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "B")), StartEnd.Reach, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[3]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z5")), StartEnd.Init, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "B")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "R")), StartEnd.Init, 0)
          }), Comparator.Eq)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), true),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z5")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "B")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), false)
    }), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>[1]
    {
      new Tuple<FSharpSet<Cond>, FSharpList<Reaction>>(SetModule.Empty<Cond>(), Operators.op_Append<Reaction>(SetModule.ToList<Reaction>(SetModule.Filter<Reaction>(new PhaseTransitionSmall.ConsumesTwoZ5(network), network.reactions)), Operators.op_Append<Reaction>(SetModule.ToList<Reaction>(SetModule.Filter<Reaction>(new PhaseTransitionSmall.NBs(network), network.reactions)), SetModule.ToList<Reaction>(SetModule.Filter<Reaction>(new PhaseTransitionSmall.NZ5(network), network.reactions)))))
    }), ListModule.Map<int, FSharpSet<SpeciesScale>>(new PhaseTransitionSmall.FinalComponents(network), SeqModule.ToList<int>(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, size - 1)))), null);
    // One int per species, produced by StartCount for each index 0..size − 1 in index order. The
    // list has size entries, or none when the network has no species.
    FSharpList<int> initialCounts = ListModule.Map<int, int>(new PhaseTransitionSmall.StartCount(network), SeqModule.ToList<int>(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, size - 1))));
    // Each composition records the pair it was built from, previous result first, new stage
    // second. The final result is therefore the left-leaning chain ((((0,1),2),3),4),5.
    // Each reads the reactions of both parts, so it has to follow their construction.
    // First composition, joining the first two stages. Its reaction set is the F# set union of
    // both parts, so a reaction present in both appears once. The first tuple set, the
    // reaction-list set and the per-species list are all empty. Only the second tuple set carries
    // conditions here and in every later composition. The Z2 coefficient follows from chaining the
    // stage templates. Each stage balances its input lost against twice its output gained, so over
    // two stages four Z0 stand behind each Z2: 4 on Z2 against 1 on Z0, paired with 3 = 4 − 1 on
    // the index -1 term. The B pair (4 against 3 on Z0, with 5 on the index -1 term) is copied
    // unchanged into each composition up to composition_01234.
    Component composition01 = new Component("composition_01", component0.reactions + component1.reactions, SetModule.Empty<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[1]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[4]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)4, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-3), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-4), Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)3, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-5), -1), StartEnd.Reach, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)4, Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-4), Reactions.idxByName(network, "Z2")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-3), -1), StartEnd.Reach, 0)
          }), Comparator.LTE)
        }), false)
    }), SetModule.Empty<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(), FSharpList<FSharpSet<SpeciesScale>>.Empty, FSharpOption<Tuple<Component, Component>>.Some(new Tuple<Component, Component>(component0, component1)));
    // The left part is composition_01, not component0, so this composition nests the previous one
    // rather than listing three stages side by side. Its reactions are already the union of
    // component0 and component1, so after this step the set covers stages 0 to 2.
    // One stage further than composition_01, so the Z bound moves from Z2 to Z3 and the factor
    // doubles: 8 on Z3 against Z0, and 7 = 8 − 1 on the index -1 term. The B pair is the same as
    // in composition_01. The second and third tuples appear here first, as the first conditions on
    // R, which component2 uses in place of B. The same two tuples are repeated word for word in
    // composition_0123 and composition_01234. The third tuple is the only one with the flag set to
    // true, as is the matching tuple in component5.
    Component composition012 = new Component("composition_012", composition01.reactions + component2.reactions, SetModule.Empty<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[3]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[4]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)4, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-3), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-4), Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)3, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-5), -1), StartEnd.Reach, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)8, Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-8), Reactions.idxByName(network, "Z3")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-7), -1), StartEnd.Reach, 0)
          }), Comparator.LTE)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)8, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-7), -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0)
          }), Comparator.Eq)
        }), true)
    }), SetModule.Empty<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(), FSharpList<FSharpSet<SpeciesScale>>.Empty, FSharpOption<Tuple<Component, Component>>.Some(new Tuple<Component, Component>(composition01, component2)));
    // The left part is composition_012, continuing the chain.
    // The rule across compositions is 2^k on the last Z species and 2^k − 1 on the index -1 term,
    // with k the number of Z stages chained. Here k = 4 gives 16 on Z4 and 15. A further stage
    // would need 64 and 63 after the 32 and 31 used below. Apart from that pair, the tuples match
    // composition_012 exactly.
    Component composition0123 = new Component("composition_0123", composition012.reactions + component3.reactions, SetModule.Empty<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[3]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[4]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)4, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-3), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-4), Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)3, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-5), -1), StartEnd.Reach, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)16, Reactions.idxByName(network, "Z4")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-16), Reactions.idxByName(network, "Z4")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-15), -1), StartEnd.Reach, 0)
          }), Comparator.LTE)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)8, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-7), -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0)
          }), Comparator.Eq)
        }), true)
    }), SetModule.Empty<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(), FSharpList<FSharpSet<SpeciesScale>>.Empty, FSharpOption<Tuple<Component, Component>>.Some(new Tuple<Component, Component>(composition012, component3)));
    // The left part is composition_0123.
    // k = 5 stages, so 32 on Z5 against Z0 and 31 on the index -1 term. The other two tuples are
    // unchanged from composition_012.
    Component composition01234 = new Component("composition_01234", composition0123.reactions + component4.reactions, SetModule.Empty<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[3]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[0] { }), SetModule.OfArray<Cond>(new Cond[4]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)4, Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-3), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-4), Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)3, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-5), -1), StartEnd.Reach, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)32, Reactions.idxByName(network, "Z5")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[3]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-32), Reactions.idxByName(network, "Z5")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-31), -1), StartEnd.Reach, 0)
          }), Comparator.LTE)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)8, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-7), -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0)
          }), Comparator.Eq)
        }), true)
    }), SetModule.Empty<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(), FSharpList<FSharpSet<SpeciesScale>>.Empty, FSharpOption<Tuple<Component, Component>>.Some(new Tuple<Component, Component>(composition0123, component4)));
    // The last step pairs the five-stage chain with component5. That stage's reaction list, built
    // from the three appended filters ConsumesTwoZ5, NBs and NZ5, is not carried into this
    // composition; only its reaction set is.
    // Final composition, adding component5. It drops the Z5 bound and the B pair used above. Its
    // three tuples put conditions on Z0 only at the start, scaled against the index -1 term by 8
    // and 31, by 7 and 2, and by 32. At reach, each fixes one of B or R by a single-term Eq and
    // bounds the other against the index -1 term. The middle tuple is the only one with the flag
    // true, in line with component5's second tuple. The numbers 8, 7 and 32 also appear in the
    // conditions of the preceding compositions.
    Component composition012345 = new Component("composition_012345", composition01234.reactions + component5.reactions, SetModule.Empty<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(), SetModule.OfArray<Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>>(new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>[3]
    {
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)8, -1), StartEnd.Init, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-31), -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "B")), StartEnd.Reach, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "R")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), false),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)(-7), -1), StartEnd.Init, 0)
          }), Comparator.LTE),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)2, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), true),
      new Tuple<FSharpSet<Cond>, FSharpSet<Cond>, bool>(SetModule.OfArray<Cond>(new Cond[1]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "Z0")), StartEnd.Init, 0),
            new CondTerm(new SpeciesScale((BigInteger)32, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), SetModule.OfArray<Cond>(new Cond[2]
        {
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[1]
          {
            new CondTerm(new SpeciesScale((BigInteger)1, Reactions.idxByName(network, "R")), StartEnd.Reach, 0)
          }), Comparator.Eq),
          new Cond(SetModule.OfArray<CondTerm>(new CondTerm[2]
          {
            new CondTerm(new SpeciesScale((BigInteger)(-1), Reactions.idxByName(network, "B")), StartEnd.Reach, 0),
            new CondTerm(new SpeciesScale((BigInteger)1, -1), StartEnd.Init, 0)
          }), Comparator.LTE)
        }), false)
    }), SetModule.Empty<Tuple<FSharpSet<Cond>, FSharpList<Reaction>>>(), FSharpList<FSharpSet<SpeciesScale>>.Empty, FSharpOption<Tuple<Component, Component>>.Some(new Tuple<Component, Component>(composition01234, component5)));
    // Cons builds the list from the inside out, so component0 ends up at the head and
    // composition_012345 at the tail, eleven entries in all. The order is the order of
    // construction: the six stages first, then the compositions from the shortest chain to the
    // longest. Each composition therefore comes after both of its parts. A new stage or
    // composition has to be constructed above this line and also added to this list.
    FSharpList<Component> components = FSharpList<Component>.Cons(component0, FSharpList<Component>.Cons(component1, FSharpList<Component>.Cons(component2, FSharpList<Component>.Cons(component3, FSharpList<Component>.Cons(component4, FSharpList<Component>.Cons(component5, FSharpList<Component>.Cons(composition01, FSharpList<Component>.Cons(composition012, FSharpList<Component>.Cons(composition0123, FSharpList<Component>.Cons(composition01234, FSharpList<Component>.Cons(composition012345, FSharpList<Component>.Empty)))))))))));
    // The list and initialCounts are the only inputs to the returned object. No component is built after this
    // point, and none is rebuilt when the returned function is called.
    return new PhaseTransitionSmall.ProveSmallFromHead(initialCounts, components);
  }
}
