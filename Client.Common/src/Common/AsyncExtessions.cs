using System;
using System.IO;
using System.Threading.Tasks;
using Client.Common.ViewModel;
using Lib.Log;

namespace Client.Common
{
    /// <summary>
    /// Awaits server requests for the client: a failure is logged and handed to the caller's
    /// callback, never rethrown, and the result is then default.
    /// </summary>
    public static class AsyncExtessions
    {
        public static async Task<T> ExecuteRequestTask<T>(this object owner, Task<T> request, string name)
        {
            try
            {
                return await request;
            }
            catch (Exception ex)
            {
                Log.Error($"{owner.GetType().Name} {name} -> Failed", ex);
                return default(T);
            }
        }

        public static Task ExecuteRequestAsync(this ViewModelBase vm, Task request, string name, Action onError = null, bool isShowWaiting = false, bool isLog = true)
        {
            return vm.ExecuteRequestAsync(WithResult(request), name, onError, isShowWaiting, isLog);
        }

        public static Task<T> ExecuteRequestAsync<T>(this ViewModelBase vm, Task<T> request, string name, Action onError = null, bool isShowWaiting = false, bool isLog = true)
        {
            return vm.ExecuteRequestHandleAsync(request, name, ex => onError?.Invoke(), isShowWaiting, isLog);
        }

        /// <summary>
        /// A request with no result; onError gets the failure.
        /// </summary>
        public static Task ExecuteRequestAsync2(this ViewModelBase vm, Task request, string name, Action<Exception> onError = null, bool isShowWaiting = false, bool isLog = true)
        {
            return vm.ExecuteRequestHandleAsync(WithResult(request), name, onError, isShowWaiting, isLog);
        }

        /// <param name="isShowWaiting">Shows the view model's waiting sign while the request runs.</param>
        /// <param name="isLog">Logs the request's success (failures are always logged).</param>
        /// <param name="isLoading">Told true when the request starts and false when it ends.</param>
        public static async Task<T> ExecuteRequestHandleAsync<T>(this ViewModelBase vm, Task<T> request, string name, Action<Exception> onError = null,
            bool isShowWaiting = false, bool isLog = true, Action<bool> isLoading = null)
        {
            if (isShowWaiting)
            {
                vm.IsShowWaiting = true;
            }
            isLoading?.Invoke(true);
            try
            {
                var result = await request;
                if (isLog)
                {
                    vm.LogResult(name, "OK");
                }
                return result;
            }
            catch (Exception ex)
            {
                vm.LogException(name, ex);
                onError?.Invoke(ex);
                return default(T);
            }
            finally
            {
                if (isShowWaiting)
                {
                    vm.IsShowWaiting = false;
                }
                isLoading?.Invoke(false);
            }
        }

        /// <summary>
        /// Whether the converter takes the file as it is, as one page: any file but a PDF, whose
        /// pages are counted.
        /// </summary>
        public static bool ValidateConvertrFile(string path)
        {
            return !string.Equals(Path.GetExtension(path), ".pdf", StringComparison.OrdinalIgnoreCase);
        }

        private static async Task<bool> WithResult(Task request)
        {
            await request;
            return true;
        }
    }
}
