/*
 * Builds a tree of progress steps in which each parent divides its 0–100 range among its children
 * by their rates. Progress is reported as a chain from the root down to the most recently updated
 * step. Setting a child's percent pushes a converted value to its parent through the parent's
 * ProgCounter, repeating up to the root, and records the child as its parent's current child.
 * Adding children stores deep clones and rebuilds the counter. Step<T> creates one child per
 * member of an enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Core.Model
{
    public class Step
    {
        public double? Rate { get; private set; }
        public int Index { get; private set; }
        public string Name { get; protected set; }

        private double _percent;

        public double Percent
        {
            get => _percent;

            private set
            {
                _percent = value;
                if (Parent != null)
                {
                    // Assigning the parent's Percent runs this setter on the parent, so one change
                    // climbs level by level to the root.
                    Parent.Percent = Parent._counter.Convert(Index, value);
                    Parent.CurrentChild = this;
                }
            }
        }

        public Step this[int index] => Children[index];

        /// <summary>
        /// First throws when no child has that name.
        /// </summary>
        public Step this[string name] => Children.First(i => i.Name == name);

        public Step this[Enum name] => this[name.ToString()];

        public Step Root
        {
            get
            {
                var it = this;
                while (true)
                {
                    if (it.Parent == null)
                        return it;
                    it = it.Parent;
                }
            }
        }
        public Step Parent { get; private set; }
        public IReadOnlyList<Step> Children => _children;
        public Step CurrentChild { get; set; }

        readonly List<Step> _children = new List<Step>();
        ProgCounter _counter;

        Step(int index, string name, double? rate)
        {
            Rate = rate;
            Index = index;
            Name = name;
        }

        public Step()
        {

        }

        /// <summary>
        /// Descends by following stepInfo's Child chain, using each child node's Index to pick a
        /// child. The top node only stands for this step, so its Index is not read. The deepest
        /// step reached is then set to the leaf percent.
        /// </summary>
        public StepInfo Set(StepInfo stepInfo)
        {
            var si = stepInfo;
            var step = this;
            while (si.Child != null)
            {
                si = si.Child;
                step = step.Children[si.Index];
            }
            step.Set(si.Percent);
            return RootToStepInfo();
        }

        public StepInfo Set(double percent = 0)
        {
            Percent = percent;
            // Clearing CurrentChild makes this step the end of the reported chain, because
            // ToStepInfo stops where CurrentChild is null.
            CurrentChild = null;
            return RootToStepInfo();
        }

        public Step Add(string name, double? rate)
        {
            var step = new Step(_children.Count, name, rate);
            Add(step);
            // Returns the stored copy rather than the new step, because Add(Step) stores a deep
            // clone.
            return _children[step.Index];
        }

        public void Merge(Step step)
        {
            // The merged children are appended after any existing ones, and their indexes continue
            // from the current count.
            AddRange(step.DeepClone().Children);
        }

        public void AddRange(IEnumerable<Step> steps)
        {
            foreach (var i in steps)
            {
                var newStep = i.DeepClone();
                InnerAdd(newStep);
            }
            // The counter is rebuilt once, after all the steps have been appended.
            ResetCounter();
        }

        public void Add(Step step)
        {
            var newStep = step.DeepClone();
            InnerAdd(newStep);
            ResetCounter();
        }

        public void Add(Step step, double? rate)
        {
            var newStep = step.DeepClone();
            newStep.Rate = rate;
            InnerAdd(newStep);
            ResetCounter();
        }

        /// <summary>
        /// Replaces the child at index with a clone that keeps the old child's rate and position.
        /// The shares are unchanged, so the counter is not rebuilt. The index must already exist.
        /// </summary>
        public void Link(int index, Step step)
        {
            var newStep = step.DeepClone();
            newStep.Rate = this[index].Rate;
            newStep.Parent = this;
            newStep.Index = index;
            _children[index] = newStep;
        }

        public override string ToString()
        {
            return RootToStepInfo().ToString();
        }

        public Step DeepClone()
        {
            // The clone copies Index, Name, Rate and all descendants, but not Percent, Parent or
            // CurrentChild.
            var newStep = new Step(Index, Name, Rate);
            foreach (var i in Children)
            {
                newStep.Add(i.DeepClone());
            }

            return newStep;
        }

        private void InnerAdd(Step step)
        {
            step.Parent = this;
            // The index is reassigned to the list position, so indexes always match positions in
            // _children.
            step.Index = _children.Count;
            _children.Add(step);
        }

        private void ResetCounter()
        {
            var rates = _children.ConvertAll(i => i.Rate);
            _counter = new ProgCounter(rates);
        }

        private StepInfo RootToStepInfo()
        {
            return Root.ToStepInfo();
        }

        private StepInfo ToStepInfo()
        {
            var stepInfo = new StepInfo { Index = Index, Name = Name, Percent = Percent };
            if (CurrentChild != null)
                stepInfo.Child = CurrentChild.ToStepInfo();
            return stepInfo;
        }
    }

    public class Step<T> : Step where T : Enum
    {
        /// <summary>
        /// Rates are paired with the enum's members by position, so there must be at least as many
        /// rates as members.
        /// </summary>
        public Step(params double?[] rates)
        {
            Name = typeof(T).Name;
            var eum = InnerHelper.ToEnumList<T>();
            for (int i = 0; i < eum.Count; i++)
            {
                Add(eum[i].ToString(), rates[i]);
            }
        }

        public new Step this[T name] => base[name.ToString()];
    }
}
