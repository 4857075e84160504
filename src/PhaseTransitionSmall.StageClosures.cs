/*
 * Builds per-stage rules over a reaction network as F# function objects, each holding the
 * Reactions.Network it reads. For a stage, one predicate picks reactions and another picks
 * terminal reactions. Both test the reactant count stored at a named species' position. A bounds
 * map turns a species index into a set of SpeciesScale entries, all at scale 1. Names are resolved
 * through Reactions.idxByName on every call, so nothing is cached, and the constructor must set
 * the network field before any Invoke. In stages 1 to 4, the species whose double consumption
 * selects reactions is also the partner that stage's bounds map adds.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class PhaseTransitionSmall {
  internal sealed partial class Stage0Bounds : FSharpFunc<int, FSharpSet<Components.SpeciesScale>> {
    /// <summary>
    /// Maps a species index to its upper bound in stage 0, as a set of species; every case is B,
    /// Z0 to Z5 or R, with scale 1 each. Any other index, including an unknown or out-of-range one,
    /// yields an empty set rather than failing.
    /// </summary>
    public override FSharpSet<Components.SpeciesScale> Invoke(int i) {
      // Tests run in a fixed order, B first, and the first match returns, so if two names resolved
      // to the same index the earlier test would decide. As a worked case, with B at index 0 and
      // Z0 at index 1, Invoke(0) gives entries for 0 and 1 and Invoke(1) gives only the entry for
      // 1.
      if (i == Reactions.idxByName(network, "B")) {
        // The element is built from a fresh lookup of B, the index i was just matched against,
        // rather than from i. Building an FSharpSet from the list removes equal entries, so if B
        // and Z0 shared an index the result would hold one entry, not two.
        var item = Reactions.idxByName(network, "B");
        return new FSharpSet<Components.SpeciesScale>(
          FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, item), FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z0")), FSharpList<Components.SpeciesScale>.Empty))
        );
      }
      else {
        // Z0 and the species tested after it map only to themselves, so in stage 0 only B and Z1
        // gain an extra partner.
        if (i == Reactions.idxByName(network, "Z0")) {
          return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z0")), FSharpList<Components.SpeciesScale>.Empty));
        }
        else {
          // Z1 is tested after Z0, so an index shared by Z0 and Z1 would return Z0's singleton,
          // not Z1's pair.
          if (i == Reactions.idxByName(network, "Z1")) {
            // Z1's set is built like B's: the element for Z1 first, then Z0, both at scale 1. The
            // list order does not survive, since the set orders its elements by comparison.
            var item = Reactions.idxByName(network, "Z1");
            return new FSharpSet<Components.SpeciesScale>(
              FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, item), FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z0")), FSharpList<Components.SpeciesScale>.Empty))
            );
          }
          else {
            if (i == Reactions.idxByName(network, "Z2")) {
              return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z2")), FSharpList<Components.SpeciesScale>.Empty));
            }
            else {
              if (i == Reactions.idxByName(network, "Z3")) {
                return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z3")), FSharpList<Components.SpeciesScale>.Empty));
              }
              else {
                if (i == Reactions.idxByName(network, "Z4")) {
                  return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z4")), FSharpList<Components.SpeciesScale>.Empty));
                }
                else {
                  if (i == Reactions.idxByName(network, "Z5")) {
                    return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z5")), FSharpList<Components.SpeciesScale>.Empty));
                  }
                  else {
                    // R is the last of eight index tests. Reaching it costs eight idxByName calls,
                    // plus a ninth to build R's element.
                    if (i == Reactions.idxByName(network, "R")) {
                      return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "R")), FSharpList<Components.SpeciesScale>.Empty));
                    }
                    else {
                      // Any index equal to none of the eight looked-up indices, for example a
                      // negative one, ends here with an empty set.
                      return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Empty);
                    }
                  }
                }
              }
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Stage 1's reactions: true exactly when the reaction's reactant count at index Z1 is 2, so a
  /// reaction consuming one Z1, or three, does not match.
  /// </summary>
  [Serializable]
  internal sealed class Stage1Reactions : FSharpFunc<Reactions.Reaction, bool> {
    /// <summary>
    /// Public and assigned only by the constructor in this file. Every Invoke reads it afresh, so
    /// assigning a different network later changes which positions are tested.
    /// </summary>
    public Reactions.Network network;

    /// <summary>
    /// Marks the constructor as non-user code, so the debugger steps over it.
    /// </summary>
    [DebuggerNonUserCode]
    internal Stage1Reactions(Reactions.Network network) {
      this.network = network;
    }

    public override bool Invoke(Reactions.Reaction x) {
      // Z1's index is looked up on every call rather than stored, keeping the predicate tied to
      // whatever network the field holds.
      var item = Reactions.idxByName(network, "Z1");
      // ListModule.Item walks the reactants list from its head to that position and throws if the
      // index is negative or past the end, so a list shorter than needed fails instead of
      // returning false. Example: reactants [1; 2; 0] with Z1 at index 1 reads 2 and returns true;
      // [0; 1; 0] returns false.
      return ListModule.Item<long>(item, x.reactants) == 2;
    }
  }

  /// <summary>
  /// Stage 1's terminal reactions; the same test as its reactions, two Z1 reactants.
  /// </summary>
  [Serializable]
  internal sealed class Stage1Terminal : FSharpFunc<Reactions.Reaction, bool> {
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal Stage1Terminal(Reactions.Network network) {
      this.network = network;
    }

    public override bool Invoke(Reactions.Reaction x) {
      var item = Reactions.idxByName(network, "Z1");
      // The body is identical to Stage1Reactions.Invoke, so for one network the two agree.
      // Changing one test alone makes stage 1's reactions and terminal reactions differ.
      return ListModule.Item<long>(item, x.reactants) == 2;
    }
  }

  /// <summary>
  /// Bound sets of stage 1. B and Z2 each gain Z1 as a partner; every other named species
  /// maps only to itself, and an unnamed index maps to an empty set.
  /// </summary>
  [Serializable]
  internal sealed class Stage1Bounds : FSharpFunc<int, FSharpSet<Components.SpeciesScale>> {
    /// <summary>
    /// The network whose species names this bounds map resolves; only the constructor assigns it
    /// here.
    /// </summary>
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal Stage1Bounds(Reactions.Network network) {
      this.network = network;
    }

    public override FSharpSet<Components.SpeciesScale> Invoke(int i) {
      // Tests follow stage 0's order (B, Z0, Z1, Z2, Z3, Z4, Z5, R), and the first match returns.
      if (i == Reactions.idxByName(network, "B")) {
        var item = Reactions.idxByName(network, "B");
        // B's partner here is Z1, where in stage 0 it was Z0. The two-element set is formed as in
        // stage 0.
        return new FSharpSet<Components.SpeciesScale>(
          FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, item), FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z1")), FSharpList<Components.SpeciesScale>.Empty))
        );
      }
      else {
        if (i == Reactions.idxByName(network, "Z0")) {
          return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z0")), FSharpList<Components.SpeciesScale>.Empty));
        }
        else {
          if (i == Reactions.idxByName(network, "Z1")) {
            // Z1 now maps only to itself, unlike stage 0, where it also carried Z0.
            return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z1")), FSharpList<Components.SpeciesScale>.Empty));
          }
          else {
            if (i == Reactions.idxByName(network, "Z2")) {
              var item = Reactions.idxByName(network, "Z2");
              // Z2 pairs with Z1, the species whose double consumption selects stage 1's
              // reactions.
              return new FSharpSet<Components.SpeciesScale>(
                FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, item), FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z1")), FSharpList<Components.SpeciesScale>.Empty))
              );
            }
            else {
              if (i == Reactions.idxByName(network, "Z3")) {
                return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z3")), FSharpList<Components.SpeciesScale>.Empty));
              }
              else {
                if (i == Reactions.idxByName(network, "Z4")) {
                  return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z4")), FSharpList<Components.SpeciesScale>.Empty));
                }
                else {
                  if (i == Reactions.idxByName(network, "Z5")) {
                    return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z5")), FSharpList<Components.SpeciesScale>.Empty));
                  }
                  else {
                    if (i == Reactions.idxByName(network, "R")) {
                      return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "R")), FSharpList<Components.SpeciesScale>.Empty));
                    }
                    else {
                      // An index matching none of the eight names yields an empty set.
                      return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Empty);
                    }
                  }
                }
              }
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Stage 2's reactions: exactly two Z2 reactants.
  /// </summary>
  [Serializable]
  internal sealed class Stage2Reactions : FSharpFunc<Reactions.Reaction, bool> {
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal Stage2Reactions(Reactions.Network network) {
      this.network = network;
    }

    public override bool Invoke(Reactions.Reaction x) {
      var item = Reactions.idxByName(network, "Z2");
      // This is the same List.item read as in stage 1, at Z2's position. A reaction with a Z2
      // count of 2 matches whatever its other counts are.
      return ListModule.Item<long>(item, x.reactants) == 2;
    }
  }

  /// <summary>
  /// Stage 2's terminal reactions; the same test as its reactions, two Z2 reactants.
  /// </summary>
  [Serializable]
  internal sealed class Stage2Terminal : FSharpFunc<Reactions.Reaction, bool> {
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal Stage2Terminal(Reactions.Network network) {
      this.network = network;
    }

    public override bool Invoke(Reactions.Reaction x) {
      var item = Reactions.idxByName(network, "Z2");
      // This is kept identical to Stage2Reactions.Invoke; editing only one of them makes stage 2's
      // reaction and terminal tests disagree.
      return ListModule.Item<long>(item, x.reactants) == 2;
    }
  }

  /// <summary>
  /// Bound sets of stage 2. Here B maps only to itself, while Z3 and R each gain Z2 as a
  /// partner.
  /// </summary>
  [Serializable]
  internal sealed class Stage2Bounds : FSharpFunc<int, FSharpSet<Components.SpeciesScale>> {
    /// <summary>
    /// The network resolved on every Invoke; only the constructor assigns it here.
    /// </summary>
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal Stage2Bounds(Reactions.Network network) {
      this.network = network;
    }

    /// <summary>
    /// Across stages 0 to 4, the species gaining a partner move along: B and Z1 in stage 0, B and
    /// Z2 in stage 1, Z3 and R in stage 2, R and Z4 in stage 3, and Z5 and R in stage 4.
    /// </summary>
    public override FSharpSet<Components.SpeciesScale> Invoke(int i) {
      if (i == Reactions.idxByName(network, "B")) {
        // B is a singleton here, unlike stages 0 and 1, where it carried Z0 or Z1.
        return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "B")), FSharpList<Components.SpeciesScale>.Empty));
      }
      else {
        if (i == Reactions.idxByName(network, "Z0")) {
          return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z0")), FSharpList<Components.SpeciesScale>.Empty));
        }
        else {
          if (i == Reactions.idxByName(network, "Z1")) {
            return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z1")), FSharpList<Components.SpeciesScale>.Empty));
          }
          else {
            if (i == Reactions.idxByName(network, "Z2")) {
              // Z2 maps only to itself, even though it is the species whose count of two selects
              // this stage's reactions.
              return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z2")), FSharpList<Components.SpeciesScale>.Empty));
            }
            else {
              if (i == Reactions.idxByName(network, "Z3")) {
                var item = Reactions.idxByName(network, "Z3");
                // Z3 pairs with Z2 at scale 1, making a two-element set when Z3 and Z2 resolve to
                // different indices.
                return new FSharpSet<Components.SpeciesScale>(
                  FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, item), FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z2")), FSharpList<Components.SpeciesScale>.Empty))
                );
              }
              else {
                if (i == Reactions.idxByName(network, "Z4")) {
                  return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z4")), FSharpList<Components.SpeciesScale>.Empty));
                }
                else {
                  if (i == Reactions.idxByName(network, "Z5")) {
                    return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z5")), FSharpList<Components.SpeciesScale>.Empty));
                  }
                  else {
                    if (i == Reactions.idxByName(network, "R")) {
                      var item = Reactions.idxByName(network, "R");
                      // R pairs with Z2. R is still the last name tested in this stage, so a
                      // collision with an earlier name would hide this pair.
                      return new FSharpSet<Components.SpeciesScale>(
                        FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, item), FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z2")), FSharpList<Components.SpeciesScale>.Empty))
                      );
                    }
                    else {
                      // An index matching none of the eight names yields an empty set.
                      return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Empty);
                    }
                  }
                }
              }
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Stage 3's reactions: exactly two Z3 reactants.
  /// </summary>
  [Serializable]
  internal sealed class Stage3Reactions : FSharpFunc<Reactions.Reaction, bool> {
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal Stage3Reactions(Reactions.Network network) {
      this.network = network;
    }

    public override bool Invoke(Reactions.Reaction x) {
      var item = Reactions.idxByName(network, "Z3");
      // Reads the count at Z3's position. Only exactly 2 matches, so counts of 1 or 3 do not.
      return ListModule.Item<long>(item, x.reactants) == 2;
    }
  }

  /// <summary>
  /// Stage 3's terminal reactions; the same test as its reactions.
  /// </summary>
  [Serializable]
  internal sealed class Stage3Terminal : FSharpFunc<Reactions.Reaction, bool> {
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal Stage3Terminal(Reactions.Network network) {
      this.network = network;
    }

    public override bool Invoke(Reactions.Reaction x) {
      var item = Reactions.idxByName(network, "Z3");
      // Uses the same Z3 lookup and test as Stage3Reactions, so the two agree for one network.
      return ListModule.Item<long>(item, x.reactants) == 2;
    }
  }

  /// <summary>
  /// Bound sets of stage 3. R and Z4 each gain Z3 as a partner. R is tested second here,
  /// not last, and this ordering matters only if indices collide.
  /// </summary>
  [Serializable]
  internal sealed class Stage3Bounds : FSharpFunc<int, FSharpSet<Components.SpeciesScale>> {
    /// <summary>
    /// The network this bounds map resolves names against; only the constructor assigns it here.
    /// </summary>
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal Stage3Bounds(Reactions.Network network) {
      this.network = network;
    }

    public override FSharpSet<Components.SpeciesScale> Invoke(int i) {
      // The order here is B, R, Z0, Z1, Z2, Z3, Z4, Z5, still eight names under the same
      // first-match rule.
      if (i == Reactions.idxByName(network, "B")) {
        return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "B")), FSharpList<Components.SpeciesScale>.Empty));
      }
      else {
        if (i == Reactions.idxByName(network, "R")) {
          var item = Reactions.idxByName(network, "R");
          // R pairs with Z3, after pairing with Z2 in stage 2.
          return new FSharpSet<Components.SpeciesScale>(
            FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, item), FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z3")), FSharpList<Components.SpeciesScale>.Empty))
          );
        }
        else {
          if (i == Reactions.idxByName(network, "Z0")) {
            return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z0")), FSharpList<Components.SpeciesScale>.Empty));
          }
          else {
            if (i == Reactions.idxByName(network, "Z1")) {
              return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z1")), FSharpList<Components.SpeciesScale>.Empty));
            }
            else {
              if (i == Reactions.idxByName(network, "Z2")) {
                return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z2")), FSharpList<Components.SpeciesScale>.Empty));
              }
              else {
                if (i == Reactions.idxByName(network, "Z3")) {
                  // Z3 maps only to itself here, although its count of two selects this stage's
                  // reactions.
                  return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z3")), FSharpList<Components.SpeciesScale>.Empty));
                }
                else {
                  if (i == Reactions.idxByName(network, "Z4")) {
                    // Z4 pairs with Z3, the species whose count of two selects this stage's
                    // reactions.
                    var item = Reactions.idxByName(network, "Z4");
                    return new FSharpSet<Components.SpeciesScale>(
                      FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, item), FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z3")), FSharpList<Components.SpeciesScale>.Empty))
                    );
                  }
                  else {
                    if (i == Reactions.idxByName(network, "Z5")) {
                      return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z5")), FSharpList<Components.SpeciesScale>.Empty));
                    }
                    else {
                      // An unnamed index maps to an empty set, as in the other bound maps.
                      return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Empty);
                    }
                  }
                }
              }
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Stage 4's reactions: exactly two Z4 reactants.
  /// </summary>
  [Serializable]
  internal sealed class Stage4Reactions : FSharpFunc<Reactions.Reaction, bool> {
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal Stage4Reactions(Reactions.Network network) {
      this.network = network;
    }

    public override bool Invoke(Reactions.Reaction x) {
      var item = Reactions.idxByName(network, "Z4");
      // Requires exactly two Z4 reactants, so a reaction with one Z4 does not match, whatever its
      // other counts.
      return ListModule.Item<long>(item, x.reactants) == 2;
    }
  }

  /// <summary>
  /// Stage 4's terminal reactions; the same test as its reactions.
  /// </summary>
  [Serializable]
  internal sealed class Stage4Terminal : FSharpFunc<Reactions.Reaction, bool> {
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal Stage4Terminal(Reactions.Network network) {
      this.network = network;
    }

    public override bool Invoke(Reactions.Reaction x) {
      var item = Reactions.idxByName(network, "Z4");
      // Uses the same lookup and test as Stage4Reactions.
      return ListModule.Item<long>(item, x.reactants) == 2;
    }
  }

  /// <summary>
  /// Bound sets of stage 4. Z5 and R each gain Z4 as a partner; B and Z0 to Z4 map only to
  /// themselves.
  /// </summary>
  [Serializable]
  internal sealed class Stage4Bounds : FSharpFunc<int, FSharpSet<Components.SpeciesScale>> {
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal Stage4Bounds(Reactions.Network network) {
      this.network = network;
    }

    /// <summary>
    /// The test order returns to B, Z0 to Z5, then R, as in stages 0 to 2.
    /// </summary>
    public override FSharpSet<Components.SpeciesScale> Invoke(int i) {
      if (i == Reactions.idxByName(network, "B")) {
        return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "B")), FSharpList<Components.SpeciesScale>.Empty));
      }
      else {
        if (i == Reactions.idxByName(network, "Z0")) {
          return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z0")), FSharpList<Components.SpeciesScale>.Empty));
        }
        else {
          if (i == Reactions.idxByName(network, "Z1")) {
            return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z1")), FSharpList<Components.SpeciesScale>.Empty));
          }
          else {
            if (i == Reactions.idxByName(network, "Z2")) {
              return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z2")), FSharpList<Components.SpeciesScale>.Empty));
            }
            else {
              if (i == Reactions.idxByName(network, "Z3")) {
                return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z3")), FSharpList<Components.SpeciesScale>.Empty));
              }
              else {
                if (i == Reactions.idxByName(network, "Z4")) {
                  // Z4 maps only to itself, even though its count of two selects this stage's
                  // reactions.
                  return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z4")), FSharpList<Components.SpeciesScale>.Empty));
                }
                else {
                  if (i == Reactions.idxByName(network, "Z5")) {
                    var item = Reactions.idxByName(network, "Z5");
                    // Z5 pairs with Z4 at scale 1.
                    return new FSharpSet<Components.SpeciesScale>(
                      FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, item), FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z4")), FSharpList<Components.SpeciesScale>.Empty))
                    );
                  }
                  else {
                    if (i == Reactions.idxByName(network, "R")) {
                      var item = Reactions.idxByName(network, "R");
                      // This is R's third stage in a row with a partner: Z2, then Z3, then Z4.
                      return new FSharpSet<Components.SpeciesScale>(
                        FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, item), FSharpList<Components.SpeciesScale>.Cons(new Components.SpeciesScale(1, Reactions.idxByName(network, "Z4")), FSharpList<Components.SpeciesScale>.Empty))
                      );
                    }
                    else {
                      // An index matching none of the eight names yields an empty set.
                      return new FSharpSet<Components.SpeciesScale>(FSharpList<Components.SpeciesScale>.Empty);
                    }
                  }
                }
              }
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Stage 5's reactions: a reaction consuming exactly one R, or else exactly two Z5. Unlike
  /// ConsumesTwoZ5, a single-R reaction matches even without Z5.
  /// </summary>
  [Serializable]
  internal sealed class Stage5Reactions : FSharpFunc<Reactions.Reaction, bool> {
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal Stage5Reactions(Reactions.Network network) {
      this.network = network;
    }

    public override bool Invoke(Reactions.Reaction x) {
      var item = Reactions.idxByName(network, "R");
      // The R test runs first and returns at once, so the Z5 lookup and list read happen only when
      // R's count is not 1. An out-of-range Z5 position can therefore throw only for such
      // reactions.
      if (ListModule.Item<long>(item, x.reactants) == 1) {
        return true;
      }
      var item2 = Reactions.idxByName(network, "Z5");
      // Worked cases: R 1 and Z5 0 gives true from the first test; R 0 and Z5 2 gives true here; R
      // 2 and Z5 2 also gives true; R 2 and Z5 1 gives false.
      return ListModule.Item<long>(item2, x.reactants) == 2;
    }
  }

  /// <summary>
  /// Matches only on exactly two Z5 reactants and ignores R.
  /// </summary>
  [Serializable]
  internal sealed class ConsumesTwoZ5 : FSharpFunc<Reactions.Reaction, bool> {
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal ConsumesTwoZ5(Reactions.Network network) {
      this.network = network;
    }

    public override bool Invoke(Reactions.Reaction x) {
      var item = Reactions.idxByName(network, "Z5");
      // Counts of 0, 1 or 3 at Z5's position give false, and R's count is never read.
      return ListModule.Item<long>(item, x.reactants) == 2;
    }
  }

  /// <summary>
  /// Matches reactions whose reactant count at B's position is exactly 1, so a reaction consuming
  /// two B does not match.
  /// </summary>
  [Serializable]
  internal sealed class NBs : FSharpFunc<Reactions.Reaction, bool> {
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal NBs(Reactions.Network network) {
      this.network = network;
    }

    public override bool Invoke(Reactions.Reaction x) {
      var item = Reactions.idxByName(network, "B");
      // This is the same List.item read as in the other predicates, so a reactants list too short
      // to reach B's index throws.
      return ListModule.Item<long>(item, x.reactants) == 1;
    }
  }

  /// <summary>
  /// Matches reactions consuming exactly one Z5, which is disjoint from the two-Z5 condition of
  /// Stage5Reactions and ConsumesTwoZ5.
  /// </summary>
  [Serializable]
  internal sealed class NZ5 : FSharpFunc<Reactions.Reaction, bool> {
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal NZ5(Reactions.Network network) {
      this.network = network;
    }

    public override bool Invoke(Reactions.Reaction x) {
      var item = Reactions.idxByName(network, "Z5");
      // Requires exactly one Z5. A reaction consuming two Z5 fails here and passes ConsumesTwoZ5,
      // so no reaction passes both.
      return ListModule.Item<long>(item, x.reactants) == 1;
    }
  }

  [Serializable]
  internal sealed partial class Stage0Bounds : FSharpFunc<int, FSharpSet<Components.SpeciesScale>> {
    /// <summary>
    /// This second part of the partial Stage0Bounds declares the field its Invoke reads. C# merges
    /// the parts, so their order in the file does not matter, and the Serializable attribute on
    /// this part applies to the whole type.
    /// </summary>
    public Reactions.Network network;

    [DebuggerNonUserCode]
    internal Stage0Bounds(Reactions.Network network) {
      // Stores the network that the first part's Invoke resolves every species name against.
      this.network = network;
    }
  }
}
