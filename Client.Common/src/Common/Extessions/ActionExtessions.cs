using System;

namespace Client.Common.Extessions
{
    /// <summary>
    /// Runs an action on a value that is there (called with ?.) or on a condition.
    /// </summary>
    public static class ActionExtessions
    {
        public static void Action(this object item, Action action)
        {
            action();
        }

        /// <summary>
        /// Runs action when the condition holds; returns the condition, for a FalseAction after.
        /// </summary>
        public static bool TrueAction(this bool condition, Action action)
        {
            if (condition)
            {
                action();
            }
            return condition;
        }

        public static bool FalseAction(this bool condition, Action action)
        {
            if (!condition)
            {
                action();
            }
            return condition;
        }
    }
}
