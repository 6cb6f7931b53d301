/*
 * Builds log file names from a template with a batch number at a fixed place and an activity
 * number located by regular expression. The constructor checks and stores the batch field and the
 * two maxima, and sets the template last. The Pattern setter reads _batchPos, so the template
 * cannot be set before it. GetFileName writes both numbers, zero-padded to their field lengths,
 * into a copy of the stored template.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Utility.PrxLog
{
    public class LogNamePattern
    {
        private string _pattern;

        private int _batchPos;
        private int _batchLen;
        private int _activityPos;
        private int _activityLen;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogNamePattern(string pattern, int batchPos, int batchLen, int maxBatchNumber, int maxActivityNumber)
        {
            // The batch field must fit inside the pattern; a negative batchLen passes this test
            // but is rejected by the BatchLen setter.
            if (batchLen == 0 || pattern.Length < (batchPos + batchLen))
                throw new ArgumentException("Invalid argument. Batch arguments cannot cause overrun condition.",
                    nameof(pattern));
            BatchPos = batchPos;
            BatchLen = batchLen;
            MaxBatchNumber = maxBatchNumber;
            MaxActivityNumber = maxActivityNumber;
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
                _pattern = value;
                // The stored template gets "0" at the batch position; GetFileName later removes
                // _batchLen characters there and inserts the batch number.
                _pattern = _pattern.Remove(_batchPos, 1).Insert(_batchPos, "0");
                // The activity field is the digit run just before a final dot, one of c, s or t,
                // and one or two of o, x or v, in any case. For "L#_000.tx" that run is "000", at
                // index 3 with length 3.
                if (Regex.IsMatch(_pattern, @"(?i)\d+(?=[.][cst][oxv]{1,2}$)"))
                {
                    var reg = Regex.Match(value, @"(?i)\d+(?=[.][cst][oxv]{1,2}$)");
                    _activityPos = reg.Index;
                    _activityLen = reg.Length;
                }
                else
                {
                    // Without that suffix, the activity number goes right after the first digit
                    // run, with length 0 and so no padding: "log7.txt" gives position 4. With no
                    // digit at all, the failed match gives position 0.
                    var reg = Regex.Match(value, @"\d+");
                    _activityPos = reg.Index + reg.Length;
                    _activityLen = 0;
                }
            }
        }

        private int BatchPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value < 0)
                    throw new ArgumentException($"Value {nameof(value)} of argument must be greater than or equal to 0",
                        nameof(value));
                _batchPos = value;
            }
        }

        private int BatchLen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value <= 0)
                    throw new ArgumentException($"Value {nameof(value)} of argument must be greater than 0",
                        nameof(value));

                _batchLen = value;
            }
        }

        // The file name for a batch and an activity: each number, zero-padded to its length, in its place.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFileName(int batch, int activity)
        {
            var name = new StringBuilder(_pattern);
            var places = new[] { (pos: _batchPos, len: _batchLen, number: batch), (pos: _activityPos, len: _activityLen, number: activity) };
            // Fields are filled from the rightmost one, so a number wider than its field leaves
            // the other position valid. With batch position 1, "L#_000.tx" and (2, 7) give
            // "L2_007.tx".
            foreach (var place in places.OrderByDescending(p => p.pos))
                name.Remove(place.pos, place.len).Insert(place.pos, place.number.ToString("D" + place.len));
            return name.ToString();
        }

        public int MaxBatchNumber { [MethodImpl(MethodImplOptions.NoInlining)] private set; get; }
        public int MaxActivityNumber { [MethodImpl(MethodImplOptions.NoInlining)] private set; get; }
    }
}
