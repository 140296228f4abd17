using System;
using System.Collections.Generic;
using myBoard.Tools;
using Xunit;

namespace myBoard.Tests
{
    public class AnimatorTests
    {
        [Fact]
        public void AnimatorMovesValuesToTheEndAndCompletesOnce()
        {
            Animator animator = new Animator(TimeSpan.FromMilliseconds(200));
            animator.Elements.Add(new MotionElement("xAxis", -330, 0));
            animator.Elements.Add(new MotionElement("yAxis", 10, 20));
            List<double> seen = new List<double>();
            int completions = 0;
            animator.NewValue += elements => seen.Add(elements[0].CurrentValue);
            animator.AnimationCompleted += elements =>
            {
                completions++;
                Assert.All(elements, e => Assert.Equal(e.EndValue, e.CurrentValue));
            };

            animator.Start();
            Assert.True(Pump.Until(() => completions > 0));
            Pump.Until(() => false, 1);

            Assert.Equal(1, completions);
            Assert.True(seen.Count > 1);
            for (int i = 1; i < seen.Count; i++)
                Assert.True(seen[i] > seen[i - 1]);
            Assert.True(seen[0] > -330);
            Assert.Equal(0, seen[seen.Count - 1]);
        }

        [Fact]
        public void AnimatorStartedAgainUsesTheElementsNowInTheList()
        {
            Animator animator = new Animator(TimeSpan.FromMilliseconds(200));
            animator.Elements.Add(new MotionElement("xAxis", 0, 100));
            List<double> ends = new List<double>();
            animator.AnimationCompleted += elements => ends.Add(elements[0].CurrentValue);
            animator.Start();
            Pump.Until(() => false, 0);

            animator.Elements.Clear();
            animator.Elements.Add(new MotionElement("xAxis", 50, -440));
            animator.Start();
            Assert.True(Pump.Until(() => ends.Count > 0));
            Pump.Until(() => false, 1);

            Assert.Equal(new List<double> { -440 }, ends);
        }
    }
}
