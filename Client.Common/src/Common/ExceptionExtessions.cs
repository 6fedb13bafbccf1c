using System;
using System.Runtime.ExceptionServices;

namespace Client.Common
{
    public static class ExceptionExtessions
    {
        /// <summary>
        /// Throws the exception again with the stack trace it was first thrown with.
        /// </summary>
        public static void ThrowOriginal(this Exception exception)
        {
            ExceptionDispatchInfo.Capture(exception).Throw();
        }
    }
}
