using System;
using System.Threading.Tasks;

namespace Client.Common.Base
{
    public static class PrismAsyncHelper
    {
        /// <summary>
        /// Runs action once the seconds have passed, on the calling thread's context when it has one.
        /// </summary>
        public static async void DelayAction(Action action, double seconds)
        {
            await Task.Delay(TimeSpan.FromSeconds(seconds));
            action();
        }
    }
}
