/*
 * Checks that InactiveTimer hides an object and runs its callback once, after its half second.
 */
using UnityEngine;
using Xunit;

public class TimerTests
{
    public TimerTests() { TestWorld.Reset(); }

    [Fact]
    public void InactiveTimerHidesTheObjectOnceItsTimeIsUp()
    {
        var go = new GameObject("timed");
        int calls = 0;
        InactiveTimer.Active(go, 0.5f, () => calls++);

        // Ten frames are a third of a second; twenty are two thirds, past 0.5.
        Engine.Frames(10);
        Assert.True(go.activeSelf);

        Engine.Frames(10);
        Assert.False(go.activeSelf);
        Assert.Equal(1, calls);
    }
}
