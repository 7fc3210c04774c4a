/*
 * Each test builds a fresh scene through Program.Scene and drives it with the same command lines
 * the console reads. It then checks the ball, the sport possession fields, the score texts and
 * easy.me.score. The scene list and the me singletons are static, so the tests rely on xUnit
 * running the tests of one class one after another, which it does by default.
 */
using UnityEngine;
using Xunit;

public class BallonTests
{
    static Ballon Play(params string[] lines)
    {
        Ballon b = Program.Scene();
        foreach (string line in lines)
        {
            Program.Run(line);
        }
        return b;
    }

    [Fact]
    public void StaysStillThenRunsWithBearings()
    {
        // 0.9 s is 45 frames, still under the wait_for_start of 1 that Scene sets, so the ball
        // must not have moved yet.
        Ballon b = Play("wait 0.9");
        Assert.Equal(Vector3.zero, b.transform.position);
        b.transform.position = new Vector3(-20, 0, 0);
        // Ten more frames bring the clock to 1.1 s, past that wait.
        Program.Run("wait 0.2");
        Assert.InRange(b.transform.position.z, 0.3f, 0.5f);
        Assert.InRange(b.angle1, 44, 47);
        Assert.InRange(b.angle2, 133, 136);
    }

    [Fact]
    public void PossessionPassesOnlyToTheOtherTeam()
    {
        Ballon b = Play("touch p1", "touch p2", "touch e1");
        Assert.Equal("e1", sport.me.controler.name);
        Assert.Null(sport.me.pp);
        Program.Run("touch p2");
        Assert.Equal("p2", b.follow.name);
        Assert.Same(sport.me.controler, sport.me.pp);
    }

    [Fact]
    public void GoalsScoreAndRestart()
    {
        Ballon b = Play("wait 1.5", "hit ground 0 1 0");
        Transform p1 = GameObject.Find("p1").transform;
        Vector3 at = p1.position;
        // p1 is moved to the origin so that the goal can be seen to put it back where Scene placed
        // it.
        p1.position = Vector3.zero;
        Program.Run("touch b1");
        Assert.Equal("01", b.T1.text + b.T2.text);
        Assert.True(b.Image_But.activeSelf);
        Assert.InRange(easy.me.score, 1000, 2499);
        Assert.Equal(Vector3.zero, b.transform.position);
        Assert.Equal(at, p1.position);
        Assert.Equal(1, b.rig.mass);
        Program.Run("wait 0.6");
        Assert.False(b.Image_But.activeSelf);
        Program.Run("touch b2");
        Assert.Equal("11", b.T1.text + b.T2.text);
    }

    [Fact]
    public void CollisionsBounceOrTurnTowardTheGoals()
    {
        Ballon b = Play("wait 1.1", "hit ground 0 0 -1");
        Assert.Equal(new Vector3(0, 0, -1), b.direction);
        Assert.Equal(2, b.rig.mass);
        b.rig.velocity = new Vector3(0, 5, 0);
        Program.Run("hit p1 0 0 1");
        Assert.Equal(new Vector3(0, 1, 1).normalized, b.direction);
        Assert.Equal(b.start_boost, b.boost);
        Assert.Equal(1, b.Last_hit);
        Program.Run("hit e1 0 0 1");
        Assert.Equal(new Vector3(0, 0, -1), b.transform.forward);
        Assert.Equal(2, b.Last_hit);
    }

    [Fact]
    public void ZoneSendsTheBallIntoB1AndOutRestarts()
    {
        Ballon b = Play("wait 1.1", "touch p1", "touch zone");
        Assert.Equal("p1", b.follow.name);
        Program.Run("touch out");
        Assert.Equal(Vector3.zero, b.transform.position);
        b.transform.position = new Vector3(5, 0, 15);
        // The expected direction follows sport.but. From (5, 0, 15), b1 at (0, 0, 20) is about 7.1
        // away and b2 at (0, 0, -20) about 35.4, so b1 is picked and the direction is (-5, 0, 5)
        // normalized.
        Program.Run("touch zone");
        Assert.Equal(new Vector3(-5, 0, 5).normalized, b.direction);
    }

    [Fact]
    public void ShootAndPass()
    {
        Ballon b = Play("wait 1.1", "shoot", "pass");
        Assert.Equal(new Vector3(0, 0, 1), b.direction);
        Assert.Equal(1, b.boost);
        Program.Run("touch p1");
        Program.Run("pass");
        Assert.Equal((GameObject.Find("p2").transform.position - b.transform.position).normalized, b.direction);
        Program.Run("touch e1");
        Program.Run("shoot");
        Assert.Null(b.follow);
        Assert.Equal(new Vector3(0, 0, -1), b.direction);
        Assert.Equal(b.start_boost, b.boost);
    }
}
