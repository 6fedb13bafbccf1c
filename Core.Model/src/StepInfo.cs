/*
 * Serializable snapshot of a Step chain in which each node carries an index, a name and a percent,
 * and Child links to the next deeper step. StepInfo<T> keeps its own name as a string but exposes
 * its Child as StepInfoT<T>, whose Name reads and writes as enum T. Only that first child level is
 * typed.
 */
using System;
using System.Runtime.Serialization;

namespace Core.Model
{
    [Serializable]
    public class StepInfo
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public double Percent { get; set; }
        public StepInfo Child { get; set; }

        public StepInfo<T> To<T>() where T : Enum
        {
            return new StepInfo<T>(this);
        }

        public StepInfo GetLeaf()
        {
            var current = this;
            while (true)
            {
                if (current.Child == null)
                {
                    return current;
                }

                current = current.Child;
            }
        }

        public override string ToString()
        {
            // Example: "[0]Upload:50.00, [1]Parse:12.50". A node without a name drops the name and
            // colon.
            string s = string.IsNullOrEmpty(Name) ? $"[{Index}]{Percent:N2}" : $"[{Index}]{Name}:{Percent:N2}";
            if (Child != null)
                s += ", " + Child?.ToString();
            return s;
        }
    }

    [Serializable]
    [KnownType(typeof(StepInfo))]
    public class StepInfoT<T> : StepInfo where T : Enum
    {
        public StepInfoT()
        {
        }

        public new T Name
        {
            // The stored string is converted to T on every read.
            get => InnerHelper.ToEnumFromName<T>(base.Name);
            set => base.Name = value.ToString();
        }

        public StepInfoT(StepInfo step)
        {
            Index = step.Index;
            Name = InnerHelper.ToEnumFromName<T>(step.Name);
            Percent = step.Percent;
            // The child node is shared with the source, not copied.
            Child = step.Child;
        }
    }

    [Serializable]
    [KnownType(typeof(StepInfo))]
    public class StepInfo<T> : StepInfo where T : Enum
    {
        public StepInfo()
        {
        }

        public StepInfo(StepInfo step)
        {
            Index = step.Index;
            Name = step.Name;
            Percent = step.Percent;
            // Wraps the source's child so it is stored as StepInfoT<T>.
            Child = step.Child == null ? null : new StepInfoT<T>(step.Child);
        }

        public new StepInfoT<T> Child
        {
            // Each read builds a new StepInfoT<T>, so changing the returned object's fields does
            // not change the stored child.
            get => base.Child == null ? null : new StepInfoT<T>(base.Child);

            set => base.Child = value;
        }
    }
}
