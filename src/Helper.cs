using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;

[CompilationMapping(SourceConstructFlags.Module)]
public static class Helper
{
    /// <summary>
    /// The mapped items joined by the delimiter; "" when there are none.
    /// </summary>
    public static string buildString<T>(IEnumerable<T> items, string delimiter, FSharpFunc<T, string> f)
    {
        return string.Join(delimiter, items.Select(f.Invoke));
    }

    public static string buildString<T>(IEnumerable<T> items, string delimiter, Func<T, string> f)
    {
        return string.Join(delimiter, items.Select(f));
    }

    /// <summary>
    /// Every pair, the first sequence outer.
    /// </summary>
    public static IEnumerable<Tuple<A, B>> cartesianProduct<A, B>(IEnumerable<A> xs, IEnumerable<B> ys)
    {
        return xs.SelectMany(x => ys.Select(y => Tuple.Create(x, y)));
    }
}
