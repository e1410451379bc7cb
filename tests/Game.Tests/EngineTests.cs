/*
 * Tests the state manager keyed by an enum: each Recorder writes its lifecycle calls to one shared
 * log, whose expected order shows the old state exiting before the new one enters.
 */
using System.Collections.Generic;
using Xunit;

public class EngineTests
{
    public enum Step { None, Login, Lobby }

    class Recorder : IState
    {
        readonly string name;
        readonly List<string> log;
        public Recorder(string name, List<string> log) { this.name = name; this.log = log; }
        public void Enter() => log.Add(name + ".Enter");
        public void Execute() => log.Add(name + ".Execute");
        public void Exit() => log.Add(name + ".Exit");
    }

    [Fact]
    public void StateManagerExitsTheOldStateFirstAndReentersTheSameStateOnlyWhenForced()
    {
        var log = new List<string>();
        var states = new TStateManager<Step>();
        states.Add(Step.Login, new Recorder("Login", log));
        states.Add(Step.Lobby, new Recorder("Lobby", log));

        Assert.True(states.ChangeState(Step.Login));
        Assert.True(states.ChangeState(Step.Lobby));
        // Changing to the current state without force returns false and logs nothing.
        Assert.False(states.ChangeState(Step.Lobby));
        Assert.True(states.ChangeState(Step.Lobby, true));
        states.Update();

        Assert.Equal(new[] { "Login.Enter", "Login.Exit", "Lobby.Enter", "Lobby.Exit", "Lobby.Enter", "Lobby.Execute" }, log);
        // After the forced re-entry the previous state is Lobby itself.
        Assert.Equal(Step.Lobby, states.previousState);
    }
}
