using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the example level through its commands; the stand-in is static, so the tests of this one class
/// run one at a time, each on a new level.
/// </summary>
public class GameTests
{
    private Level _level;

    public GameTests() => Play(() => _level = new Level());

    /// <summary>
    /// Takes the last space-separated word of the HUD's first line, so totals are compared as
    /// strings: a starting total of 10 reads "10".
    /// </summary>
    private string Snow => _level.SnowText.text.Split('\n')[0].Split(' ').Last();
    private Transform Ball => _level.Player.transform;
    private bool Open(string window) => _level.Windows[window].activeSelf;
    private bool Active(string name) => _level.Touchable[name].gameObject.activeSelf;
    /// <summary>
    /// Goes around commands, changing the total directly through the PlayerSnowPoints found on the
    /// player or one of its parents.
    /// </summary>
    private void AddSnow(float value) => _level.Player.GetComponentInParent<PlayerSnowPoints>().ChangeSnowPoints(value);

    private string Play(params string[] commands) => Play(() => Array.ForEach(commands, _level.Run));

    /// <summary>
    /// What the stand-in's speaker and screen printed meanwhile.
    /// </summary>
    private static string Play(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            // The finally block puts the real console back even when the action throws, so a
            // failing command doesn't leave later tests writing into a discarded writer.
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void SteeringMovesThePlayerThatWay()
    {
        Play("right 10");
        Assert.True(Ball.position.x > 0);
        Play("left 30");
        Assert.True(Ball.position.x < 0);
    }

    [Fact]
    public void SnowdriftAddsSnowOnceAndIsGoneAfterItsDelay()
    {
        Assert.Contains("sound: snow", Play("touch Snowdrift1"));
        // Traced totals: 10 at the start plus 5 for the snowdrift gives 15; the second touch
        // leaves it at 15 and plays no sound.
        Assert.Equal("15", Snow);
        Assert.True(Active("Snowdrift1"));
        Assert.DoesNotContain("sound", Play("touch Snowdrift1"));
        Assert.Equal("15", Snow);
        Play("wait 30");
        Assert.False(Active("Snowdrift1"));
    }

    [Fact]
    public void ObstructionTakesSnowAndIsGoneAfterItsDelay()
    {
        Assert.Contains("sound: rock", Play("touch Rock1"));
        // 10 minus 4 for the rock gives 6.
        Assert.Equal("6", Snow);
        Play("wait 30");
        Assert.False(Active("Rock1"));
    }

    [Fact]
    public void BallAndCameraFollowTheSnowBands()
    {
        Assert.Equal((4, 6), (Ball.localScale.x, _level.Camera.FollowOffset.y));
        Play("touch Rock1");
        Assert.Equal((2, 4), (Ball.localScale.x, _level.Camera.FollowOffset.y));
        Play("touch Snowdrift1", "touch Snowdrift2", "touch Snowdrift3");
        // From 6 after the rock, three snowdrifts give 21, and the ball scale goes 4, 2, 6 with
        // the camera offset two above it each time.
        Assert.Equal((6, 8), (Ball.localScale.x, _level.Camera.FollowOffset.y));
    }

    [Fact]
    public void HouseReachedWithEnoughSnowWins()
    {
        var output = Play("touch Snowdrift1", "touch House");
        Assert.True(Open("WinWindow"));
        Assert.Contains("sound: win jingle", output);
        Assert.Contains("sound: house", output);
        Assert.Contains("particles: House", output);
        float x = Ball.position.x;
        Play("key R", "right 10");
        Assert.False(Open("QuickRestartWindow"));
        // After a win, neither the R key nor steering does anything: the window stays closed and
        // the ball keeps its x.
        Assert.Equal(x, Ball.position.x);
    }

    [Fact]
    public void HouseReachedShortOfSnowLoses()
    {
        var output = Play("touch Rock1", "touch House");
        Assert.True(Open("LoseWindow"));
        Assert.False(Open("WinWindow"));
        Assert.Contains("sound: player death", output);
        Assert.Contains("sound: lose jingle", output);
        // Object's implicit bool stays true until the destroy lands, which these steps show
        // happens within 15 seconds.
        Assert.True(_level.Player);
        Play("wait 15");
        Assert.False(_level.Player);
    }

    [Fact]
    public void HudShowsRequiredAndCurrentSnow()
    {
        Assert.Contains(": 15\n", _level.RequiredText.text);
        Assert.Equal("10", Snow);
        Play("touch Rock1");
        Assert.Equal("6", Snow);
    }

    [Theory]
    [InlineData("R", "QuickRestartWindow")]
    [InlineData("Escape", "QuickReturnToMainMenuWindow")]
    public void KeyOpensItsWindowOnceAndItsButtonClosesIt(string key, string window)
    {
        Assert.Contains("sound: click", Play("key " + key));
        Assert.True(Open(window));
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("sound", Play("key " + key));
        Assert.Contains("sound: click", Play("click " + window));
        Assert.False(Open(window));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HintOpensOnlyOnTheFirstEntry()
    {
        Play("touch Hint");
        Assert.True(Open("HintWindow"));
        Assert.Equal(0, Time.timeScale);
        Play("click HintWindow", "touch Hint");
        Assert.False(Open("HintWindow"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EachWindCanPlayAtStart()
    {
        var winds = new HashSet<string>();
        for (int i = 0; i < 200 && winds.Count < 3; i++)
        {
            // The first printed line of a fresh Level is its wind sound; up to 200 levels are
            // built until all three have been seen.
            winds.Add(Play(() => new Level()).Split('\n')[0]);
        }
        Assert.Equal(new[] { "sound: wind 1", "sound: wind 2", "sound: wind 3" }, winds.OrderBy(w => w));
    }

    [Fact]
    public void SnowTotalStopsAtThirty()
    {
        AddSnow(25);
        Assert.Equal("30", Snow);
        Play("touch Rock1");
        // 10 plus 25 is capped at 30, and the rock then takes 4, leaving 26.
        Assert.Equal("26", Snow);
    }

    [Fact]
    public void ReachingZeroKillsOnceAndLaterContactsChangeNothing()
    {
        // The two outputs are joined so that the lose jingle is counted once across reaching zero
        // and the later contacts, which leave the total at 0.
        var output = Play(() => AddSnow(-10)) + Play("touch Snowdrift1", "touch House");
        Assert.Equal("0", Snow);
        Assert.True(Open("LoseWindow"));
        Assert.Single(output.Split('\n'), line => line == "sound: lose jingle");
        Play("wait 15");
        Assert.False(_level.Player);
    }

    [Fact]
    public void HouseNeedsMoreThanItsRequirement()
    {
        AddSnow(4);
        // 10 plus 4 gives 14, below the 15 the HUD asks for, so the house loses, while 15 in the
        // win test wins.
        Play("touch House");
        Assert.True(Open("LoseWindow"));
        Assert.False(Open("WinWindow"));
    }

    [Fact]
    public void HouseWinsOnceAndIsGoneAfterItsDelay()
    {
        Play("touch Snowdrift1", "touch House", "wait 40");
        // After 40 seconds the house still stands but gives no second win; it is gone 20 seconds
        // later.
        Assert.DoesNotContain("win jingle", Play("touch House"));
        Assert.True(Active("House"));
        Play("wait 20");
        Assert.False(Active("House"));
    }

    [Fact]
    public void SteeringDoesNothingOffTheGround()
    {
        // Ten units up, the ball is off the ground, so steering leaves x at 0.
        Ball.position = new Vector3(0, 10, 0);
        Play("right 10");
        Assert.Equal(0, Ball.position.x);
    }
}
