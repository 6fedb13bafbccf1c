/*
 * Hands out progress callbacks for successive sub-tasks, each owning a share of 0–100, and
 * forwards their rescaled progress to one outer callback. Each callback's offset is fixed when it
 * is created, as the sum of the shares registered before it. Callbacks must therefore be created
 * in the order the sub-tasks run.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Core.Model
{
    public class ProgFunc
    {
        readonly Func<double, Task> _outProgCallback;
        readonly List<(Func<double, Task> func, double rate)> _callbacks = new List<(Func<double, Task> func, double rate)>();
        public ProgFunc(Func<double, Task> outProgCallback)
        {
            _outProgCallback = outProgCallback;
        }

        public Func<double, Task> CreateProgCallback(double rate)
        {
            double lastProgress = 0;
            _callbacks.ForEach(i => lastProgress += i.rate);

            async Task func(double percent)
            {
                // Example: shares of 40 and then 60 are registered; the second callback given 50
                // reports 40 + 50 * 0.6 = 70.
                double ratio = rate / 100;
                double progress = percent * ratio;
                double realProgress = lastProgress + progress;
                await _outProgCallback(realProgress);
            }

            _callbacks.Add((func, rate));

            return func;
        }
    }



}
