using System;
using System.Threading.Tasks;
using Lib.Log;

namespace Client.Base.MVVM
{
    /// <summary>
    /// Runs a model's work and logs its failures; the caller's handler decides what a failure does
    /// next (it may rethrow).
    /// </summary>
    public static class ModelBaseExtessions
    {
        /// <summary>
        /// Awaits the request and hands its result to onSuccess. A failure of either is logged and
        /// handed to onError; the result is then default.
        /// </summary>
        public static async Task<T> ExecuteRequestIMTask<T>(this ModelBase.ModelBase model, Task<T> request, string name, Func<T, Task> onSuccess, Action<Exception> onError)
        {
            try
            {
                var result = await request;
                await onSuccess(result);
                return result;
            }
            catch (Exception ex)
            {
                Log.Error($"{model.GetType().Name} {name} -> Failed", ex);
                onError?.Invoke(ex);
                return default(T);
            }
        }

        /// <summary>
        /// Runs the action. A failure is logged and handed to onError; onFinally runs in any case.
        /// </summary>
        /// <param name="isLog">Logs the success too (failures are always logged).</param>
        public static void Execute(this ModelBase.ModelBase model, Action action, string name, Action onFinally, Action<Exception> onError, bool isLog)
        {
            try
            {
                action();
                if (isLog)
                {
                    Log.Info($"{model.GetType().Name} {name} -> OK");
                }
            }
            catch (Exception ex)
            {
                Log.Error($"{model.GetType().Name} {name} -> Failed", ex);
                onError?.Invoke(ex);
            }
            finally
            {
                onFinally?.Invoke();
            }
        }
    }
}
