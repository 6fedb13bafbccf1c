/*
 * These tests check how a Step tree turns a leaf's percent into its ancestors' percents. Each
 * child owns a slice of its parent's 0–100 range, and null slices share whatever the given ones
 * leave. Setting a child rescales its percent into that slice and repeats this up to the root.
 * SetAsync applies a step reported by the server and passes the result to a callback.
 */
using System;
using System.Threading.Tasks;
using Core.Model;
using Xunit;

namespace Client.Tests
{
    public class StepTests
    {
        /// <summary>
        /// A merge run whose translation step holds the server's translation steps.
        /// </summary>
        private static Step<CS_MergeTranslateStep> NewMergeSteps()
        {
            // The four slices sum to 100; CS_TranslateSteps is the second, so it starts at 10 and
            // spans 60.
            var root = new Step<CS_MergeTranslateStep>(10, 60, 20, 10);
            // The two null slices share (100 - 50 - 10) / 2 = 20 each, which is the 20 that
            // ToLocal gets after the 50.
            root[CS_MergeTranslateStep.CS_TranslateSteps].Merge(new Step<CS_TranslateStep>(50, null, null, 10));
            return root;
        }

        [Fact]
        public void SettingAChildMovesEveryAncestor()
        {
            var root = NewMergeSteps();

            var info = root[CS_MergeTranslateStep.CS_TranslateSteps][(int)CS_TranslateStep.ToLocal].Set(50);

            // ToLocal takes 20 of 100 after a 50 slice: 50 + 20 * 0.5 = 60; then 10 + 60 * 0.6 = 46.
            Assert.Equal(60, root[CS_MergeTranslateStep.CS_TranslateSteps].Percent, 6);
            Assert.Equal(46, root.Percent, 6);
            Assert.Equal(46, info.Percent, 6);
            Assert.Equal(nameof(CS_TranslateStep.ToLocal), info.GetLeaf().Name);
        }

        [Fact]
        public void StepAddedByNameMovesItsParent()
        {
            var root = new Step();
            var first = root.Add("First", 40);
            // The null slice takes the remaining 60, so First at 50 gives the root 40 * 0.5 = 20.
            root.Add("Second", null);

            first.Set(50);

            Assert.Equal(20, root.Percent, 6);
        }

        [Fact]
        public async Task SetAsyncHandsTheCallbackTheChosenChildAsStepInfoOfT()
        {
            var root = NewMergeSteps();
            StepInfo<CS_MergeTranslateStep> handed = null;
            Func<StepInfo<CS_MergeTranslateStep>, Task> func = s =>
            {
                handed = s;
                return Task.CompletedTask;
            };
            // ToClient comes after the 50 and 20 slices, so 100 in it is 70 + 20 = 90 in the
            // translate steps, and 10 + 90 * 0.6 = 64 at the root.
            var fromServer = new StepInfo { Child = new StepInfo { Index = (int)CS_TranslateStep.ToClient, Percent = 100 } };

            // SetAsync is called on the callback itself and returns the same StepInfo object it
            // hands to the callback.
            var result = await func.SetAsync(root, CS_MergeTranslateStep.CS_TranslateSteps, fromServer);

            Assert.Same(result, handed);
            Assert.Equal(CS_MergeTranslateStep.CS_TranslateSteps, handed.Child.Name);
            Assert.Equal(90, handed.Child.Percent, 6);
            Assert.Equal(CS_TranslateStep.ToClient, handed.Child.To<CS_TranslateStep>().Child.Name);
            Assert.Equal(64, handed.Percent, 6);
        }
    }
}
