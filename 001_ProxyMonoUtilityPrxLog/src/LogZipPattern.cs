/*
 * Checks a zip-name template and may put the current local time in place of the text before one n,
 * r, t or s brace group. A brace group is a letter from a fixed set followed by text in braces.
 * The setter counts the groups, rejects repeats, rewrites at most one prefix and then stores the
 * value.
 */
using System;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;

namespace Proxy.Mono.Utility.PrxLog
{
    public class LogZipPattern
    {
        const string DATE_TIME_FORMAT = "MM-dd-yy-H-mm";
        private string _pattern;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogZipPattern(string pattern)
        {
                Pattern = pattern;
        }
        private string Pattern
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentException(
                        $"File name pattern {nameof(value)} cannot be null or empty", nameof(value));


                if (Regex.IsMatch(value, @"(?s)([djhmsfrntc]\{[^}]*\})+"))
                {
                    // Only d{yy} and groups starting with h, m, s, f, r, n, t or c have a counter.
                    // Any other match, such as one starting with j, has no key, and the indexer
                    // throws KeyNotFoundException. Adjacent groups form one match, counted under
                    // its first letter.
                    var groupCounts = new List<string> { "d{yy}", "h", "m", "s", "f", "r", "n", "t", "c" }
                        .ToDictionary(v => v, _ => 0);
                    var matches = Regex.Matches(value, @"(?s)([djhmsfrntc]\{[^}]*\})+");
                    foreach (Match m in matches)
                    {
                        groupCounts[groupCounts.ContainsKey(m.Value) ? m.Value : m.Value.Substring(0, 1)]++;
                    }

                    if (groupCounts.Values.Any(c => c > 1))
                        throw new ArgumentException(
                            $"{nameof(value)} can only have at most contain each character group one more",
                            nameof(value));

                    const string nrts = "nrts";
                    const string hmsf = "hmsf";
                    foreach (var group in groupCounts.Where(p => !string.IsNullOrEmpty(p.Key)
                                                                 && p.Key.Length == 1 && nrts.Contains(p.Key) && p.Value > 0))
                    {
                        var idx = matches.Cast<Match>().First(m => m.Value.StartsWith(group.Key)).Index;
                        // Every match is at least three characters long, so this skips the group
                        // whenever any match starts before it.
                        if (Enumerable.Range(0, idx + 1).Any(position => matches.Cast<Match>().Any(m => m.Index < position && (m.Index + m.Length - 1) > position))) continue;
                        var head = value.Substring(0, idx);
                        if (string.IsNullOrWhiteSpace(head))
                            continue;

                        // A prefix that ends in % and word characters, with optional trailing
                        // whitespace, is left as it is.
                        if (Regex.IsMatch(head, @"%\d*\w+\s*(?![-_\d])$"))
                            continue;

                        // "log s{1}" becomes the formatted time, then "-s", then "s{1}". Of n, r,
                        // t and s, only s is in hmsf and adds a suffix.
                        value = DateTime.Now.ToString(DATE_TIME_FORMAT) + (hmsf.IndexOf(group.Key) < 0 ? string.Empty : ("-" + group.Key)) + value.Substring(idx);

                        break;
                    }
                }

                _pattern = value;
            }
        }

    }
}
