using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Reactions;

[CompilationMapping(SourceConstructFlags.Module)]
public static class CrnParse
{
    static readonly Regex speciesLine = new Regex(@"^(\w+)\s*=\s*\d+$");
    static readonly Regex side = new Regex(@"^\w+(\s*\+\s*\w+)*$");

    /// <summary>
    /// Reads one statement per line, blank lines skipped: "NAME = COUNT" names a species (the count
    /// is not kept), "A + B -> C + D" is a reaction, a species written twice counting two. Species
    /// are indexed in order of first appearance, reactions numbered 0, 1, ... in file order.
    /// </summary>
    public static Network evaluate(string text)
    {
        var names = new List<string>();
        var sides = new List<Tuple<string[], string[]>>();
        string[] lines = text.Split('\n');
        for (int n = 0; n < lines.Length; n++)
        {
            string line = lines[n].Trim();
            if (line == "")
            {
                continue;
            }
            Match m = speciesLine.Match(line);
            string[] parts = line.Split("->");
            if (m.Success)
            {
                if (!names.Contains(m.Groups[1].Value)) names.Add(m.Groups[1].Value);
            }
            else if (parts.Length == 2 && side.IsMatch(parts[0].Trim()) && side.IsMatch(parts[1].Trim()))
            {
                var rs = parts[0].Split('+').Select(x => x.Trim()).ToArray();
                var ps = parts[1].Split('+').Select(x => x.Trim()).ToArray();
                foreach (string name in rs.Concat(ps))
                {
                    if (!names.Contains(name)) names.Add(name);
                }
                sides.Add(Tuple.Create(rs, ps));
            }
            else
            {
                throw new Exception($"line {n + 1}: cannot read \"{line}\"");
            }
        }
        FSharpList<long> counts(string[] species) =>
            ListModule.OfSeq(names.Select(name => (long)species.Count(x => x == name)));
        var reactions = sides.Select((s, id) => new Reaction(id, counts(s.Item1), counts(s.Item2)));
        return new Network(names.ToArray(), new FSharpSet<Reaction>(reactions));
    }
}
