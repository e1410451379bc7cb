/*
 * Subclasses MatchSimulator without changing it: Initialize, Play, GameStart, both GameUpdate
 * overloads and GameFinish are overridden, and each override only calls its base version with the
 * same arguments and result.
 */
using UnityEngine;
using Gong.Mechanism;
using Match;
using UnityEngine.Video;

public class MatchSimulatorQuick : MatchSimulator
{
    public override void Initialize(GameManager gm, SimulatorType type)
    {
        base.Initialize(gm, type);
    }

    public override void Play()
    {
        base.Play();
    }

    public override void GameStart()
    {
        base.GameStart();
    }

    public override SimulationTurnResult GameUpdate()
    {
        return base.GameUpdate();
    }

    public override void GameUpdate(out SimulationTurnResult result)
    {
        base.GameUpdate(out result);
    }

    public override void GameFinish()
    {
        base.GameFinish();
    }
}
