/*
 * Tests Timer's one-shot completion over fixed ticks, and ModifiersList's active state, which
 * lasts while any holder remains and reports each change.
 */
using System.Collections.Generic;
using Eltato.Shared;
using UnityEngine;
using Xunit;

namespace Eltato.Tests
{
    public class SharedTests : EngineTest
    {
        [Fact]
        public void TimerCompletesOnTheFixedStepThatReachesItsDurationOnce()
        {
            var timer = new Timer();
            var completed = 0;
            timer.OnCompleted += () => completed++;
            // With Unity's default 0.02 s fixed step, four ticks reach 0.08 s and the fifth
            // reaches 0.1 s. The sixth tick does not raise OnCompleted again.
            timer.Set(0.1f);

            for (var i = 0; i < 4; i++) timer.FixedTick();
            Assert.Equal(0, completed);
            Assert.False(timer.IsCompleted);

            timer.FixedTick();
            Assert.Equal(1, completed);
            Assert.True(timer.IsCompleted);

            timer.FixedTick();
            Assert.Equal(1, completed);
        }

        [Fact]
        public void ModifiersStayActiveUntilTheLastHolderLeaves()
        {
            var list = new ModifiersList<object>();
            var states = new List<bool>();
            list.OnChangeState += states.Add;
            object first = new object(), second = new object();

            // AddModifier and HandleModifier with true each add a holder. Removing the first still
            // leaves the second, and only removing the second deactivates the list, so
            // OnChangeState fires just twice: true, then false.
            list.AddModifier(first);
            list.HandleModifier(second, true);
            list.RemoveModifier(first);
            Assert.True(list.Active);

            list.HandleModifier(second, false);
            Assert.False(list.Active);
            Assert.Equal(new[] { true, false }, states);
        }
    }
}
