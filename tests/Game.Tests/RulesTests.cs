/*
 * Checks in the test process the building blocks the runners' states use. StateMachine tries its
 * transitions in the order they were added and is held while CanChangeState is false.
 * SimpleTimerArray counts down only timers that are not paused. BufferedInput keeps an input for
 * its duration across engine frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The rules the runners' and the hero's states rest on, in this process.</summary>
	public class RulesTests
	{
		[Fact]
		public void StateMachineTakesTheFirstTransitionThatAnswersAndHoldsWhileLocked()
		{
			StateMachine machine = new StateMachine();
			List<string> calls = new List<string>();
			State idle = machine.AddNewState("Idle", null, null, (s, n) => calls.Add("end " + s.Name));
			State run = machine.AddNewState("Run", (p, s) => calls.Add("begin " + s.Name), null, null);
			State jump = machine.AddNewState("Jump", (p, s) => calls.Add("begin " + s.Name), null, null);
			// IDs are given in the order the states were added, starting at 0.
			Assert.Equal(new uint[] { 0, 1, 2 }, new[] { idle.ID, run.ID, jump.ID });
			machine.CurrentState = idle.ID;
			machine.AddNewTransition(s => s == idle ? run : null);
			machine.AddNewTransition(s => jump);
			machine.CanChangeState = false;
			machine.Update(0.1f);
			Assert.Equal(idle.ID, machine.CurrentState);
			machine.CanChangeState = true;
			machine.Update(0.1f);
			Assert.Equal(run.ID, machine.CurrentState);
			// The old state's end callback runs before the new state's begin callback.
			Assert.Equal(new[] { "end Idle", "begin Run" }, calls);
			machine.Update(0.1f);
			// From Run, the first transition returns null, so the second, which always answers
			// Jump, is taken.
			Assert.Equal(jump.ID, machine.CurrentState);
		}

		[Fact]
		public void TimersEndOnlyWhenTheirTimeRunsOutAndCountAsRunningUntilReset()
		{
			SimpleTimerArray timers = new SimpleTimerArray(2);
			// A timer that was never started already counts as ended but not as running.
			Assert.True(timers.IsTimeEnded(0));
			Assert.False(timers.IsTimerRunning(0));
			timers.StartTimer(0, 1.0f);
			timers.StartTimer(1, 1.0f);
			timers.PauseTimer(1);
			timers.Update(0.6f);
			Assert.False(timers.IsTimeEnded(0));
			Assert.Equal(0.4f, timers.GetTimeLeft(0), 3);
			Assert.Equal(1.0f, timers.GetTimeLeft(1), 3);
			timers.Update(0.6f);
			// After 1.2 seconds timer 0 has ended yet still counts as running until ResetTimer.
			// Timer 1 was paused, so it still has its full 1.0.
			Assert.True(timers.IsTimeEnded(0) && timers.IsTimerRunning(0));
			timers.ResetTimer(0);
			Assert.False(timers.IsTimerRunning(0));
		}

		[Fact]
		public void BufferedInputLastsForItsDuration()
		{
			Engine.Reset();
			BufferedInput input = new GameObject("Runner").AddComponent<BufferedInput>();
			// 0.2 is how long the input lasts and 3.0 is the value CheckInput gives back, so it
			// has gone after 0.3 seconds.
			input.AddInput("Jump", 0.2f, 3.0f);
			Engine.Step();
			Assert.True(input.CheckInput("Jump", out float value));
			Assert.Equal(3.0f, value);
			Engine.RunSeconds(0.3f);
			Assert.False(input.CheckInput("Jump"));
		}
	}
}
