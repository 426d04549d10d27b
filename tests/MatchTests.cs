/*
 * Tests of the football match scene run by Controller, entered by picking a team and an opponent
 * through Play.Match. Results are forced by setting the VariableManager flags youwin, youloose or
 * matchtie and giving one frame for the scene to react. Scene loads and opened links are counted
 * in Engine.Log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
    static Sprite SpriteOf(GameObject o) { return o.GetComponent<Image>().sprite; }

    [Fact]
    public void MatchShowsTeamsStartsSprintsPausesAndMovesToTheNextOpponent()
    {
        // Team 3 and, with opponent 0, the latest unlocked opponent, 2: the team's sprites must
        // sit at index 2 and the opponent's at index 1, each number minus 1.
        var match = Play.Match(3, 0, ("levelunlock3", 2));
        Assert.Same(match.CNames[2], SpriteOf(match.CName2));
        Assert.Same(match.Cflags[2], SpriteOf(match.CFlag3));
        Assert.Same(match.CNames[1], SpriteOf(match.CName4));
        Assert.Same(match.Cflags[1], SpriteOf(match.CFlag));
        // The play button must still be hidden 4.9 s after the load and shown 0.1 s later.
        Engine.Run(4.9f);
        Assert.False(match.Playbtn.activeSelf);
        Engine.Run(0.1f);
        Assert.True(match.Playbtn.activeSelf);

        match.Play();
        Assert.True(match.GameCam.GetComponent<Camera>().enabled);
        Assert.True(match.ControlCanvas.activeSelf && match.TimeAndPause.activeSelf);
        // Holding O for 2 s drops the meter to 0.8, which from a full meter is 0.1 a second, the
        // rate by which 10.1 s empties it; after release it refills to 0.84 in 2 s.
        Engine.Press(KeyCode.O);
        Engine.Run(2);
        Assert.Equal(0.8f, match.Sprintfill.GetComponent<Image>().fillAmount, 0.01);
        Assert.True(VariableManager.Sprint);
        Engine.Release(KeyCode.O);
        Engine.Run(2);
        Assert.Equal(0.84f, match.Sprintfill.GetComponent<Image>().fillAmount, 0.01);
        Assert.False(VariableManager.Sprint);

        match.Pause();
        Assert.True(match.PausePopup.activeSelf && AudioListener.pause);
        // The match pauses at 0.0001, unlike the penalty round's 0.001.
        Assert.Equal(0.0001f, Time.timeScale);
        match.Resume();
        Assert.False(match.PausePopup.activeSelf || AudioListener.pause);

        // Opponent 2 is the highest unlocked stage, so the win raises levelunlock3 to 3.
        VariableManager.youwin = true;
        Engine.Frame();
        Assert.True(match.YOUWINPOPUP.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("levelunlock3"));
        match.RateUs();
        match.MoreGames();
        Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("opened ")));
        // NextLevel must load the match against opponent 3, whose name sprite is CNames[2].
        match.NextLevel();
        Engine.Run(0.04f);
        Assert.Equal("CNames[2]", SpriteOf(Play.Script<Controller>().CName).name);
        Play.Script<Controller>().Restart();
        Engine.Frame();
        // Three loads of scene 5: from the picker, NextLevel and Restart; Menu goes to scene 2,
        // not scene 1.
        Assert.Equal(3, Play.Said("scene 5 Match"));
        Play.Script<Controller>().Menu();
        Engine.Frame();
        Assert.Equal(1, Play.Said("scene 2 Menu"));
    }

    [Fact]
    public void SprintEndsWhenTheMeterIsEmpty()
    {
        var match = Play.Match();
        match.Sprint();
        Engine.Run(10.1f);
        Assert.False(VariableManager.Sprint);
        Assert.True(match.Sprintfill.GetComponent<Image>().fillAmount < 0.01f);
    }

    [Fact]
    public void CameraViewsAndPitchesCycleAndWrap()
    {
        var match = Play.Match();
        // Select is lazy, so ChangeCamera runs only as Assert.Equal enumerates, once per element
        // in order; after three views the fourth wraps back to the first offset.
        var offsets = Enumerable.Range(0, 4).Select(i => { match.ChangeCamera(); return match.Cam.GetComponent<Camera_Script>().targetOffsetPos.ToString(); });
        Assert.Equal(new[] { "(-15.00, 10.00, 0.00)", "(-10.00, 5.00, 0.00)", "(-20.00, 15.00, 0.00)", "(-15.00, 10.00, 0.00)" }, offsets);

        // GrassChange(0) steps back from the first grass to the last, index 4; GrassChange(1)
        // steps forward, wrapping to 0 and then reaching 1.
        match.GrassChange(0);
        Assert.Same(match.grassimages[4], SpriteOf(match.GrassImage));
        Assert.Same(match.grasstextures[4], match.GrassObj.GetComponent<MeshRenderer>().material.mainTexture);
        match.GrassChange(1);
        Assert.Same(match.grasstextures[0], match.GrassObj.GetComponent<MeshRenderer>().material.mainTexture);
        match.GrassChange(1);
        Assert.Same(match.grassimages[1], SpriteOf(match.GrassImage));
    }

    [Theory]
    [InlineData("youloose", "YOULOSEPOPUP")]
    [InlineData("matchtie", "MATCHTIEPOPUP")]
    public void OnlyTheFirstResultOpensItsScreen(string result, string screen)
    {
        var match = Play.Match();
        match.Play();
        // Sets the named static flag by reflection, so one body covers both results; a later
        // youwin must then open no win popup and save no levelunlock3.
        typeof(VariableManager).GetField(result).SetValue(null, true);
        Engine.Frame();
        Assert.True(Play.Find(screen).activeSelf);
        Assert.False(match.GameCam.GetComponent<Camera>().enabled);
        VariableManager.youwin = true;
        Engine.Frame();
        Assert.False(match.YOUWINPOPUP.activeSelf);
        Assert.Equal(0, Engine.Log.Count(l => l.StartsWith("saved levelunlock3")));
    }

    [Theory]
    [InlineData(1, false, 2)]
    [InlineData(2, true, 2)]
    public void WinUnlocksOnlyOnTheHighestStageOutsideQuickPlay(int opponent, bool quickPlay, int unlocked)
    {
        var match = Play.Match(1, opponent, ("levelunlock3", 2));
        // Opponent 1 is below the unlocked 2, and quick play never unlocks, so in both rows
        // levelunlock3 stays 2 while the win popup still shows.
        VariableManager.QuickPlay = quickPlay;
        VariableManager.youwin = true;
        Engine.Frame();
        Assert.True(match.YOUWINPOPUP.activeSelf);
        Assert.Equal(unlocked, PlayerPrefs.GetInt("levelunlock3"));
    }

    [Fact]
    public void MatchClockShowsGameTimeAsMinutesAndSeconds()
    {
        var clock = Play.Match().TimeObj;
        // The clock text must read 02:05 one frame later and 02:35 after one more second, so match
        // time advances about 30 s per second of game time.
        clock.timeMatch = 124.95f;
        Engine.Frame();
        Assert.Equal("02:05", clock.GetComponent<Text>().text);
        Engine.Run(1);
        Assert.Equal("02:35", clock.GetComponent<Text>().text);
    }
}
