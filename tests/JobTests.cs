/*
 * Runs each proof-generating job end to end and checks what it leaves on disk. Each test clears an
 * output folder, runs the routine a job returns with the head file name, then checks the exact set
 * of theory files and selected text inside them. Some outputs are relative paths and others sit
 * under the temp folder. The last test calls the command-line entry point and checks only its exit
 * codes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The jobs read and write relative to the working directory, so they run one at a time, from the
/// test assembly's folder, which holds copies of the shipped inputs and head stand-in.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this runs before every test and relative
    /// input names always resolve against the assembly folder.
    /// </summary>
    public JobTests()
    {
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
    }

    /// <summary>
    /// Sorts both sides before comparing, so order is ignored but any extra or missing file fails;
    /// for example, "component_0" expects exactly component_0.thy, head.thy and helper.thy.
    /// </summary>
    static void AssertFiles(string dir, params string[] names)
    {
        var expected = names.Select(n => n + ".thy").Append("helper.thy").Append("head.thy").OrderBy(n => n);
        Assert.Equal(expected, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
    }

    /// <summary>
    /// Deletes the folder and its contents if present, so files from an earlier run cannot satisfy
    /// AssertFiles; the path is returned unchanged.
    /// </summary>
    static string Fresh(string dir)
    {
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        return dir;
    }

    [Fact]
    public void SubtractionWritesCompleteTheoriesAndKeepsAnEditedHead()
    {
        var dir = Fresh("proof_subtraction");
        var routine = Subtraction.prove("input_subtraction.txt");
        routine.Invoke("head.thy");

        AssertFiles(dir, "component_0", "component_1", "composition_01");
        var result = File.ReadAllText($"{dir}/composition_01.thy");
        Assert.Contains("⟶ (True ⟶ ns!3*1=ms!0*1)\"", result);
        Assert.Contains("hence ne1a0: \"rxn1≠rxn0\"", result);
        Assert.Contains("from ne1a0 have rxn0_notin:", result);
        var helper = File.ReadAllText($"{dir}/helper.thy");
        Assert.Contains("length xs = 4 ∧ xs!1=0∧xs!2=0∧xs!3=0}", helper);
        Assert.Contains("lemma i_poss_4:", helper);
        Assert.Contains("lemma lt_4:", helper);
        foreach (var file in Directory.GetFiles(dir))
        {
            var text = File.ReadAllText(file);
            // Each file must hold no '!' index followed by '()' and no '⟶' followed only by
            // whitespace and a closing quote or parenthesis; the next line requires an even count
            // of double quotes.
            Assert.DoesNotMatch(new Regex(@"!\d+\(\)|⟶\s*(""|\))"), text);
            Assert.Equal(0, text.Count(c => c == '"') % 2);
        }

        // Overwrites head.thy and reruns the same routine, so the unchanged contents show that a
        // head file already in the folder is kept.
        File.WriteAllText($"{dir}/head.thy", "edited");
        routine.Invoke("head.thy");
        Assert.Equal("edited", File.ReadAllText($"{dir}/head.thy"));
    }

    [Fact]
    public void PhaseWritesTheLadderAndItsGoals()
    {
        // An absolute temp path keeps this output independent of the working directory.
        var dir = Fresh(Path.Combine(Path.GetTempPath(), "proof_phase_test"));
        PhaseTransition.proveFull(dir, 2, 5).Invoke("head.thy");

        AssertFiles(dir, "component_0", "component_1", "component_2", "component_3", "component_4", "component_5",
            "composition_01", "composition_012", "composition_0123", "composition_01234", "composition_012345");
        var text = File.ReadAllText($"{dir}/composition_012.thy");
        Assert.Contains("⟶ (True ⟶ ms!0*1≤ns!4*8+1*7 ∧ ns!4*8≤ms!0*1)∧(ms!0*1≤1*7 ⟶ ns!5*1 = 0)∧(1*8≤ms!0*1 ⟶ 1*1≤ns!5*1)\"", text);
        // No species increases in the phase component, so its monotonic premise cannot hold.
        Assert.Contains("⟶ mono_incr rxns i\"\n    using i_poss_8 by auto", File.ReadAllText($"{dir}/component_5.thy"));
        // finite_states bounds each species by a sum over the start state.
        Assert.Contains("cs_init: \"cs = [ms!0*1, ms!0*1+ms!1*1, ms!0*1+ms!2*1, ms!3*1,", File.ReadAllText($"{dir}/component_0.thy"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void PhaseLadderStartsAtRungZeroWithFewBRungs(int m)
    {
        // Each value of m gets its own folder, so the two cases never share or reuse files.
        var dir = Fresh(Path.Combine(Path.GetTempPath(), $"proof_phase_test{m}"));
        PhaseTransition.proveFull(dir, m, 3).Invoke("head.thy");

        AssertFiles(dir, "component_0", "component_1", "component_2", "component_3",
            "composition_01", "composition_012", "composition_0123");
        // The third composition is expected to import the previous composition, the next component
        // and head.
        Assert.Contains("imports composition_01 component_2 head", File.ReadAllText($"{dir}/composition_012.thy"));
    }

    [Fact]
    public void SmallWritesItsTheories()
    {
        var dir = Fresh("proof_small");
        PhaseTransitionSmall.proveSmall("input_small_simple.txt").Invoke("head.thy");

        AssertFiles(dir, "component_0", "component_1", "component_2", "component_3", "component_4", "component_5",
            "composition_01", "composition_012", "composition_0123", "composition_01234", "composition_012345");
    }

    [Fact]
    public void SmallTheHardWayWritesItsTheories()
    {
        var dir = Fresh("proof_small_simple");
        PhaseTransitionSmall.proveSmallTheHardWay().Invoke("head.thy");

        AssertFiles(dir, "component_0", "component_1", "component_2", "component_3",
            "composition_01", "composition_012", "composition_0123");
        Assert.Contains("cs = [ms!0*2+ms!1*2+ms!0*3+ms!1*3+ms!0*4+ms!1*4, ms!0*2+ms!1*2+ms!1*3+ms!1*4,", File.ReadAllText($"{dir}/component_3.thy"));
    }

    [Fact]
    public void StartAnswersWrongArgumentsWithUsageAndFailuresWithOneError()
    {
        // An empty argument list and a non-numeric count both return 2, while a missing input file
        // returns 1.
        Assert.Equal(2, Program.Main(new string[0]));
        Assert.Equal(2, Program.Main(new[] { "phase", "dir", "two", "5", "head.thy" }));
        Assert.Equal(1, Program.Main(new[] { "subtraction", "nosuchfile", "head.thy" }));
    }
}
