using Match;
using UnityEngine;
using Xunit;

public class MatchTests
{
    [Fact]
    public void ScoreboardKeepsRunsByInningAndEndsOnAWalkOff()
    {
        var board = new GameScoreboard();
        board.Reset(1, 12);
        board.AddScore(2, Match.InningType.Top);
        board.ChangeInning();
        board.AddScore(1, Match.InningType.Bottom);
        Assert.Equal(2, board.GetInningScore(1, true));
        Assert.Equal(1, board.homeScore);

        board.SetInning(9);
        board.SetInningType(Match.InningType.Bottom);
        Assert.False(board.IsGameEnd(1));          // home still behind
        board.AddScore(2, Match.InningType.Bottom);
        Assert.True(board.IsGameEnd(1));           // walk-off: home ahead in the bottom of the 9th
        Assert.Equal(3, board.homeScore);
    }

    [Fact]
    public void TiedGameGoesToExtraInningsUntilTheLimit()
    {
        var board = new GameScoreboard();
        board.Reset(1, 12);
        board.SetInning(9);
        board.SetInningType(Match.InningType.Bottom);
        Assert.False(board.IsGameEnd(3));
        board.SetInning(12);
        Assert.True(board.IsGameEnd(3));
    }

    [Fact]
    public void StreakGrowsWithEachRenewAndBreakKeepsTheBest()
    {
        var rec = new StreakRecord(1, 100, 10);
        var hit = rec.GetRecord(StreakRecord.Type.Bat_Hit);
        Assert.False(hit.Break());                  // nothing to break yet
        hit.Renew(); hit.Renew(); hit.Renew();
        Assert.True(hit.Break());
        hit.Renew();
        rec.SetRecord(StreakRecord.Type.Bat_Hit, hit);

        Assert.Equal(1, rec[(int)StreakRecord.Type.Bat_Hit].ongoing);
        Assert.Equal(3, rec[(int)StreakRecord.Type.Bat_Hit].maximum);
        Assert.Equal(0, rec.Clone(true)[(int)StreakRecord.Type.Bat_Hit].maximum);
    }

    [Fact]
    public void CameraSplineRunsFromTheFirstToTheLastControlPoint()
    {
        var root = new GameObject("spline");
        var spline = root.AddComponent<BSpline>();
        Vector3[] points = { new Vector3(0, 2, -10), new Vector3(5, 4, 0), new Vector3(0, 6, 10) };
        foreach (var p in points)
        {
            var cp = new GameObject("cp");
            cp.transform.SetParent(root.transform, false);
            cp.transform.position = p;
            cp.AddComponent<BSplineControlPoint>();
        }

        Assert.True(Vector3.Distance(points[0], spline.FindPosition(0f)) < 1e-4f);
        Assert.True(Vector3.Distance(points[2], spline.FindPosition(1f)) < 1e-4f);
        Vector3 mid = spline.FindPosition(0.5f);
        Assert.True(mid.x > 0f && mid.x < 5f);      // pulled toward the middle point, not through it
        Assert.Equal(4f, mid.y, 3);
    }
}
