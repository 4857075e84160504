using System.Linq;
using Microsoft.FSharp.Collections;
using Xunit;
using static SinkPathFinder;

public class SinkPathFinderTests
{
    // Reaction 0 needs two A, reaction 1 one B.
    static readonly Reactions.Network network = CrnParse.evaluate("A + A -> B\nB -> A");

    static FSharpList<Count> State(params Count[] counts) => ListModule.OfSeq(counts);

    [Theory]
    [InlineData(1L, false)]
    [InlineData(2L, true)]
    [InlineData(3L, true)]
    [InlineData(null, true)]
    public void FiresWhenNoReactantIsShort(long? a, bool fires)
    {
        var count = a.HasValue ? Count.NewSmall(a.Value) : Count.Big;

        Assert.Equal(fires, canFire(State(count, Count.NewSmall(0)), network.reactions.MinimumElement));
    }

    [Fact]
    public void SinkWhenNoReactionFires()
    {
        Assert.True(sink(network.reactions, State(Count.NewSmall(1), Count.NewSmall(0))));
        Assert.False(sink(network.reactions, State(Count.NewSmall(1), Count.NewSmall(1))));
    }

    [Fact]
    public void DrawsOnlyAReactionThatFires()
    {
        var state = State(Count.NewSmall(1), Count.NewSmall(1));

        Assert.Equal(1, drawRandomValid(state, network.reactions.ToArray()).id);
    }
}
