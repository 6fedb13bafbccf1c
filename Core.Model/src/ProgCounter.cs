/*
 * Splits the 0–100 progress range into consecutive segments, one per step, and maps a step's local
 * percent onto the overall scale. Steps given no share divide whatever is left of 100 evenly.
 * Convert then adds the shares of all earlier steps to the scaled local percent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Model
{
    public class ProgCounter
    {
        public ProgCounter(IEnumerable<double> rates) : this(rates.ToList().ConvertAll(i => (double?)i)) { }

        readonly List<double> _rate = new List<double>();

        public ProgCounter(IEnumerable<double?> rates)
        {
            var rateList = rates.ToList();
            var hasRateList = rateList.FindAll(i => i.HasValue);
            // Summing nullable doubles skips nulls and gives 0 for an empty list, so Value is
            // always present here.
            double hasRate = hasRateList.Sum().Value;
            double lastRate = 100 - hasRate;
            int nullCount = rateList.Count - hasRateList.Count;
            // Example: rates {30, null, null} give hasRate 30, lastRate 70 and nullCount 2, so
            // each null takes 35. With no nulls this division result goes unused.
            double nullRate = lastRate / nullCount;
            _rate.AddRange(rateList.ConvertAll(i => i ?? nullRate));
        }

        /// <summary>
        /// Example with shares {30, 35, 35}: Convert(1, 50) = 30 + 0.35 * 50 = 47.5. Results above
        /// 100 are capped at 100. The index must be a valid position in the share list.
        /// </summary>
        public double Convert(int index, double percent)
        {
            double lastMergePercent = 0;
            for (int i = 0; i < index; i++)
            {
                lastMergePercent += _rate[i];
            }
            double offsetRatio = _rate[index] / 100;
            double offset = offsetRatio * percent;
            double result = lastMergePercent + offset;
            if (result > 100) result = 100;
            return result;
        }

        public static ProgCounter CreateProgCounter(int count)
        {
            // Example: a count of 4 gives four equal shares of 25.
            double rate = 100d / count;
            var list = new List<double>();
            for (int i = 0; i < count; i++)
            {
                list.Add(rate);
            }
            return new ProgCounter(list);
        }
    }
}
