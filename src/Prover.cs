/*
 * Generates Isabelle theory files for a proof: a helper theory with the start states and index
 * lemmas, one theory per component, and a copy of a shared head theory. prove drives the rest. It
 * creates the directory, writes the helper, then walks the component list. For each component it
 * picks proveComponent when the component has no children, or proveComposition when it carries a
 * pair of children.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Component = Components.Component;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class Prover
{

	/// <summary>
	/// Writes helper.thy: the start states and the index facts that every component and
	/// composition theory imports and the head theory does not hold. File.WriteAllText writes
	/// UTF-8, which the theories' symbols need.
	/// </summary>
	public static void proveHelper<a>(a directory, FSharpList<int> initialCounts, int speciesCount)
	{
	  // Doubled braces emit literal set braces for Isabelle. The species count also names the
	  // lemmas, so a count of 8 gives i_poss_8 and lt_8. Lines end in CRLF.
	  File.WriteAllText(string.Format("{0}/helper.thy", directory), $"theory helper\r\n    imports Main \"./head\"\r\nbegin\r\n\r\ndefinition start_states :: \"state set\"\r\n  where\r\n    \"start_states = {{Valid xs | xs. length xs = {speciesCount} ∧ {HelperText.startStates(initialCounts)}}}\"\r\n\r\nlemma i_poss_{speciesCount}: \"∀(i::nat)<{speciesCount}. {HelperText.possLtNum(speciesCount)}\"\r\n    by auto\r\n\r\nlemma lt_{speciesCount}: \"{HelperText.allLtNum(speciesCount)}\"\r\n    by auto\r\n\r\nend\r\n");
	}

	/// <summary>
	/// Writes the component's theory, named after it.
	/// </summary>
	public static void proveComponent<a>(a directory, Component comp)
	{
	  // A file with the same name is overwritten.
	  File.WriteAllText(string.Format("{0}/{1}.thy", directory, comp.name), ComponentProof.proofText(comp));
	}

	/// <summary>
	/// Writes a composed component's theory under its own name, built from its two children and the
	/// start counts.
	/// </summary>
	public static void proveComposition<a>(a directory, FSharpList<int> initialCounts, Component comp0, Component comp1, Component comp)
	{
	  File.WriteAllText(string.Format("{0}/{1}.thy", directory, comp.name), Compose.proofText(initialCounts, comp0, comp1, comp));
	}

	[CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
	public static void prove(string directory, FSharpList<int> initialCounts, FSharpList<Component> comps, string headPath)
	{
	  Directory.CreateDirectory(directory);
	  // The species count is the reactant-vector length of the first component's smallest
	  // reaction. Both comps and that reaction set must be non-empty, or Head or MinimumElement
	  // throws.
	  proveHelper<string>(directory, initialCounts, comps.Head.reactions.MinimumElement.reactants.Length);
	  {
	    FSharpList<Component> list = comps;
	    FSharpList<Component> list2 = list.TailOrNull;
	    // TailOrNull is null only for the empty list, so the loop visits every component exactly
	    // once, in list order.
	    while (list2 != null)
	    {
	      Component head = list.HeadOrDefault;
	      if (head.children == null)
	      {
	        proveComponent<string>(directory, head);
	      }
	      else
	      {
	        FSharpOption<Tuple<Component, Component>> children = head.children;
	        proveComposition<string>(directory, initialCounts, children.Value.Item1, children.Value.Item2, head);
	      }
	      list = list2;
	      list2 = list.TailOrNull;
	    }
	  }
	  // An existing head.thy is kept rather than replaced. Without this check, File.Copy would
	  // throw because the target already exists.
	  if (!File.Exists(string.Format("{0}/head.thy", directory)))
	  {
	    File.Copy(headPath, string.Format("{0}/head.thy", directory));
	  }
	}

}
