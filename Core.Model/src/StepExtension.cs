/*
 * Lets a progress handler of type Func<StepInfo<T>, Task> drive a Step tree. Each overload sets
 * one child of the given step, chosen by index or enum name, converts the resulting root-to-leaf
 * chain to StepInfo<T>, and awaits the handler with it. A null handler is allowed: the step is
 * still updated and the info is returned.
 */
using System;
using System.Threading.Tasks;

namespace Core.Model
{
    public static class StepExtension
    {
        public static async Task<StepInfo<T>> SetAsync<T>(this Func<StepInfo<T>, Task> func, Step step, int index,
            StepInfo stepInfo) where T : System.Enum
        {
            // Only the part of stepInfo below its top node is used, since Set walks stepInfo.Child
            // starting from step[index].
            var si = step[index].Set(stepInfo).To<T>();
            if (func == null)
                return si;
            await func(si);
            return si;
        }

        public static async Task<StepInfo<T>> SetAsync<T>(this Func<StepInfo<T>, Task> func, Step step, T stepEnum,
            StepInfo stepInfo) where T : System.Enum
        {
            var si = step[stepEnum].Set(stepInfo).To<T>();
            if (func == null)
                return si;
            await func(si);
            return si;
        }

        public static async Task<StepInfo<T>> SetAsync<T>(this Func<StepInfo<T>, Task> func, Step step, T stepEnum,
            double percent) where T : System.Enum
        {
            var si = step[stepEnum].Set(percent).To<T>();
            if (func == null)
                return si;
            await func(si);
            return si;
        }

        public static Task<StepInfo<T>> SetAsync<T>(this Func<StepInfo<T>, Task> func, Step step, T stepEnum) where T : System.Enum
        {
            // Starting a step reports it at 0 percent, which also makes it the current child of
            // step.
            return SetAsync(func, step, stepEnum, 0d);
        }
    }
}
