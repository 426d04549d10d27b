/*
 * Tests of the keeper's penalty round (GoalKeeperScene) and the timed round (TimeLaps), reached
 * through the Play helpers that launch, set saved progress, open the keeper menu and start a
 * round. The VariableManager statics stand in for the shooting kit's reports: goalstopped is the
 * running count of saves, ballsLeft the shots remaining, and goalmiss or goaldone together with
 * doonce mark the outcome of one shot. Each check waits a fixed span of game time before reading
 * UI texts, PlayerPrefs or Engine.Log: 4.1 s for the start countdown, 1.1 s for the end-of-round
 * check and 1.5 s for a shot's reaction.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KeeperRoundTests
{
    [Fact]
    public void PenaltyRoundCountsDownReactsToShotsAndUnlocksOnAWin()
    {
        // Level 1 of the levels list, whose row in the level table gives 10 balls and a target of
        // 4 saves.
        var round = Play.Penalty(1, false);
        // Only the last four "... sound played" lines are compared, so sounds from the splash and
        // menu don't shift the result; Split takes the word before " sound played".
        Engine.Run(4.1f);
        var sounds = Engine.Log.Where(l => l.EndsWith(" sound played")).ToArray();
        Assert.Equal(new[] { "three", "two", "one", "go" }, sounds.Skip(sounds.Length - 4).Select(l => l.Split(' ')[0]));
        Assert.True(round.cam1.GetComponent<Camera>().enabled);
        Assert.Equal("10", Play.Text(round.BallLeftText));
        Assert.Equal("4", Play.Text(round.balltosavetext));

        // Reports one save as the kit would; within 0.6 s BallsavedText must show the count, and a
        // save badge must have grown past 0.79 in x.
        VariableManager.goalstopped = 1;
        VariableManager.goalmiss = VariableManager.doonce = true;
        Engine.Run(0.6f);
        Assert.Equal("1", Play.Text(round.BallsavedText));
        Assert.Contains(round.save, s => s.transform.localScale.x > 0.79f);
        // 0.5 s later every badge must be back at scale 0 and goalmiss cleared, so the save
        // reaction ends between 0.6 and 1.1 s after the shot.
        Engine.Run(0.5f);
        Assert.All(round.save, s => Assert.Equal(0, s.transform.localScale.x));
        Assert.False(VariableManager.goalmiss);

        // A goal: Play.Shot takes a ball, sets goaldone and runs 1.5 s, by which time the firepar
        // effect must have been shown once and hidden again.
        Play.Shot(false);
        Assert.Equal(1, Play.Said("firepar shown"));
        Assert.False(round.firepar.activeSelf);

        // 4 saves meets level 1's target, so within 1.1 s LevelCompletePopup opens; with
        // levelunlock unset after Launch, winning stage 1 saves levelunlock = 2.
        VariableManager.goalstopped = 4;
        Engine.Run(1.1f);
        Assert.True(round.LevelCompletePopup.activeSelf);
        Assert.False(round.WelDone.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("levelunlock"));
        // NextLevel must load level 2, whose target is 5; "scene 3 Penalty" is logged twice, once
        // from the menu and once from here.
        round.NextLevel();
        Engine.Run(0.04f);
        Assert.Equal(2, Play.Said("scene 3 Penalty"));
        Assert.Equal("5", Play.Text(Play.Script<GoalKeeperScene>().balltosavetext));
    }

    [Fact]
    public void PenaltyRoundButtonsPauseResumeAndLeave()
    {
        // levelunlock is set to 3 so that the rewarded skip from level 2 to level 3 leaves it
        // unchanged.
        var round = Play.Penalty(2, false, ("levelunlock", 3));
        Engine.Run(4.1f);
        round.Pause();
        // The expected paused scale is 0.001, not 0; Resume must restore 1, close pausepopup and
        // clear AudioListener.pause.
        Assert.Equal(0.001f, Time.timeScale);
        Assert.True(round.pausepopup.activeSelf && AudioListener.pause);
        round.Resume();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(round.pausepopup.activeSelf || AudioListener.pause);
        round.Sound();
        Assert.Equal("Buttonsound sound played", Engine.Log.Last());
        round.RateUs();
        round.MoreGames();
        // RateUs and MoreGames each log one "opened ..." line; the count runs over the whole log,
        // so no earlier step may open a link.
        Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("opened ")));

        // The rewarded skip must move the saved level from 2 to 3 and keep levelunlock at 3; one
        // frame lets the load happen.
        round.ShowRewardedAd();
        Engine.Frame();
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        Assert.Equal(3, PlayerPrefs.GetInt("levelunlock"));
        Play.Script<GoalKeeperScene>().Restart();
        Engine.Frame();
        // Three loads of scene 3: from the menu, from the skip and from Restart.
        Assert.Equal(3, Play.Said("scene 3 Penalty"));
        Play.Script<GoalKeeperScene>().Menu();
        Engine.Frame();
        // Two MainMenu loads: one from the splash at launch, one from Menu.
        Assert.Equal(2, Play.Said("scene 1 MainMenu"));
    }

    [Fact]
    public void LevelTableSetsBallsAndSavesAndUnknownLevelsKeepTheOldOnes()
    {
        // Expected balls and save targets for levels 1 to 20, indexed by level − 1; for example
        // level 3 gives 5 balls and 3 saves.
        int[] balls = { 10, 9, 5, 8, 10, 12, 13, 15, 15, 15, 8, 15, 16, 17, 18, 19, 20, 20, 20, 20 };
        int[] saves = { 4, 5, 3, 5, 6, 7, 8, 9, 10, 11, 6, 11, 12, 13, 14, 15, 16, 17, 18, 19 };
        Play.Penalty(1, false);
        for (int level = 1; level <= 21; level++)
        {
            PlayerPrefs.SetInt("level", level);
            // ballsLeft is preset to 7 on every pass so that level 21, beyond the table, shows the
            // value left untouched while its save text reads "0".
            VariableManager.ballsLeft = 7;
            // Reloads scene 3 directly, bypassing the menu; 0.04 s lets the round's start apply
            // the saved level.
            Application.LoadLevel(3);
            Engine.Run(0.04f);
            Assert.Equal(level <= 20 ? balls[level - 1] : 7, VariableManager.ballsLeft);
            Assert.Equal(level <= 20 ? saves[level - 1].ToString() : "0", Play.Text(Play.Script<GoalKeeperScene>().balltosavetext));
        }
    }

    [Fact]
    public void WinIsCheckedBeforeRunningOutOfBalls()
    {
        var round = Play.Penalty(3, false, ("levelunlock", 3));
        // Level 3 needs 3 saves; with no balls left, both the win and the loss hold at once, and
        // the win must be the one reported.
        VariableManager.goalstopped = 3;
        VariableManager.ballsLeft = 0;
        Engine.Run(1.1f);
        Assert.True(round.LevelCompletePopup.activeSelf);
        Assert.False(round.GameOverPopup.activeSelf);
    }

    [Fact]
    public void NoBallsLeftIsGameOver()
    {
        var round = Play.Penalty(1, false);
        // No saves and no balls: game over, footballs hidden and one Unity video ad.
        VariableManager.ballsLeft = 0;
        Engine.Run(1.1f);
        Assert.True(round.GameOverPopup.activeSelf);
        Assert.False(round.FootballObjs.activeSelf);
        Assert.Equal(1, Play.Said("Unity ad shown: video"));
    }

    [Theory]
    [InlineData(2, false, "levelunlock", 5, 5, true, true)]
    [InlineData(20, false, "levelunlock", 20, 20, true, false)]
    [InlineData(3, true, "levelunlock2", 3, 4, true, false)]
    public void WinUnlocksOnlyTheHighestStageAndNotTheLast(int level, bool versus, string key, int unlocked, int after, bool popup, bool welDone)
    {
        var round = Play.Penalty(level, versus, (key, unlocked));
        Engine.Run(4.1f);
        // Reports exactly the target read from balltosavetext, the least that wins. Rows:
        // replaying level 2 under an unlock of 5 shows WelDone and keeps 5; level 20 at 20 stays
        // 20; versus 3 at 3 raises levelunlock2 to 4.
        VariableManager.goalstopped = int.Parse(Play.Text(round.balltosavetext));
        Engine.Run(1.1f);
        Assert.Equal(popup, round.LevelCompletePopup.activeSelf);
        Assert.Equal(welDone, round.WelDone.activeSelf);
        Assert.Equal(after, PlayerPrefs.GetInt(key));
    }

    [Theory]
    [InlineData(20, false)]
    [InlineData(16, true)]
    public void NextLevelAndSkipPlayTheLastLevelAgain(int level, bool versus)
    {
        // Levels 20 and versus 16 are each list's last stage, so NextLevel and the skip both keep
        // the saved level and reload scene 3, three loads counting the one from the menu.
        Play.Penalty(level, versus).NextLevel();
        Engine.Run(0.1f);
        Assert.Equal(level, PlayerPrefs.GetInt("level"));
        Play.Script<GoalKeeperScene>().ShowRewardedAd();
        Engine.Run(0.1f);
        Assert.Equal(level, PlayerPrefs.GetInt("level"));
        Assert.Equal(3, Play.Said("scene 3 Penalty"));
    }

    [Fact]
    public void VersusIntroShowsBothTeamsThenStartsPlay()
    {
        Play.Menu();
        // Team 5 against versus level 3: the player's sprites are expected at index 4 (team − 1)
        // and the opponent's at index 2 (level − 1), with controls hidden until the 4 s intro is
        // over.
        Play.Script<CountrySelection>().CountriesButton(5);
        var menu = Play.Script<LevelSelection>();
        menu.VsMode();
        menu.Play(3);
        Engine.Run(0.12f);
        var round = Play.Script<GoalKeeperScene>();
        Assert.True(round.VSObj.activeSelf && round.StartAnim2.activeSelf);
        Assert.Same(round.Ai_flagList[2], round.Ai_Flag2.GetComponent<Image>().sprite);
        Assert.Same(round.Ai_NameList[2], round.Ai_Name.GetComponent<Image>().sprite);
        Assert.Same(round.My_flagList[4], round.My_Flag.GetComponent<Image>().sprite);
        Assert.Same(round.My_NameList[4], round.My_Name2.GetComponent<Image>().sprite);
        Assert.False(round.Controlles.activeSelf);
        Engine.Run(4.1f);
        Assert.True(round.Controlles.activeSelf);
        Assert.False(round.StartAnim2.activeSelf);
    }

    [Fact]
    public void TimedRoundScoresSavesAndEndsWithTheHighScore()
    {
        var round = Play.Timed();
        // The countdown's first sound is already in the log 0.12 s after entering the timed round.
        Assert.Equal(1, Play.Said("three sound played"));
        Engine.Run(4.1f);
        // After the countdown the clock reads 60, and one second more gives 59.
        Assert.Equal("60", Play.Text(round.Time_text));
        Engine.Run(1);
        Assert.Equal("59", Play.Text(round.Time_text));

        float before = TimeLaps.time_count;
        // A save scores 10, shown padded as "010", and adds 2 s to time_count; the expected value
        // subtracts the 1.5 s Play.Shot spends running.
        Play.Shot(true);
        Assert.Equal("010", Play.Text(round.Score_Text));
        Assert.Equal(before + 2 - 1.5f, TimeLaps.time_count, 0.05);

        // Paused, 1 s of game time must leave time_count at before + 0.5 within 0.05.
        round.Pause();
        Engine.Run(1);
        Assert.Equal(before + 0.5f, TimeLaps.time_count, 0.05);
        round.Resume();
        // 62 s outlasts the roughly 59.5 s left; 10 beats the unset hscore, so newhighest shows
        // and hscore becomes 10.
        Engine.Run(62);
        Assert.True(round.GameOverPopup.activeSelf);
        Assert.True(round.newhighest.activeSelf);
        Assert.Equal(10, PlayerPrefs.GetInt("hscore"));
    }

    [Fact]
    public void TimedRoundButtonsLeaveOrRestart()
    {
        var round = Play.Timed();
        round.Sound();
        Assert.Equal("Buttonsound sound played", Engine.Log.Last());
        round.RateUs();
        round.MoreGames();
        Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("opened ")));
        round.ShowRewardedAd();
        Engine.Frame();
        Assert.Equal(2, Play.Said("scene 4 TimeMode"));
        Play.Script<TimeLaps>().Restart();
        Engine.Frame();
        Assert.Equal(3, Play.Said("scene 4 TimeMode"));
        Play.Script<TimeLaps>().Menu();
        Engine.Frame();
        Assert.Equal(2, Play.Said("scene 1 MainMenu"));
    }

    [Fact]
    public void ScoreStreakCapsAtFiveTimeBonusAtThreeAndAGoalResetsBoth()
    {
        Play.Timed();
        Engine.Run(4.1f);
        // Gain per consecutive save: points rise 10 a step up to 50 at the fifth, and the time
        // bonus rises 2 s a step up to 6 s at the third.
        int[] points = { 10, 20, 30, 40, 50, 50 };
        float[] seconds = { 2, 4, 6, 6, 6, 6 };
        for (int i = 0; i < 6; i++)
        {
            float score = VariableManager.score, time = TimeLaps.time_count;
            VariableManager.goalstopped++;
            VariableManager.goalmiss = VariableManager.doonce = true;
            Engine.Run(0.1f);
            // After 0.1 s the score must still be short of the full gain, so points are added over
            // time; by 1.5 s they must be within 0.99 of it.
            Assert.True(VariableManager.score < score + points[i]);
            Engine.Run(1.4f);
            Assert.Equal(score + points[i], VariableManager.score, 0.99);
            // Net clock change over the 1.5 s waited; on the third save, 6 − 1.5 = +4.5 s.
            Assert.Equal(time + seconds[i] - 1.5f, TimeLaps.time_count, 0.05);
        }
        // A goal between saves resets the streak, so the next save is worth 10 points and 2 s
        // again.
        Play.Shot(false);
        float total = VariableManager.score, left = TimeLaps.time_count;
        Play.Shot(true);
        Assert.Equal(total + 10, VariableManager.score, 0.99);
        Assert.Equal(left + 2 - 1.5f, TimeLaps.time_count, 0.05);
    }

    [Theory]
    [InlineData(5, 0)]
    [InlineData(6, 25)]
    [InlineData(11, 35)]
    [InlineData(16, 40)]
    [InlineData(21, 45)]
    public void ShooterSpeedsUpWithSaves(int saves, float speed)
    {
        var round = Play.Timed();
        VariableManager.goalstopped = saves;
        Engine.Frame();
        Assert.Equal(speed, round.BallObj.GetComponent<ShootAI>()._speedMax);
    }

    [Fact]
    public void HighScoreIsKeptWhenNotBeaten()
    {
        // A saved 500 beats the single save's 10, so hscore is kept and newhighest stays hidden.
        var round = Play.Timed(("hscore", 500));
        Engine.Run(4.1f);
        Play.Shot(true);
        Engine.Run(61);
        Assert.True(round.GameOverPopup.activeSelf);
        Assert.False(round.newhighest.activeSelf);
        Assert.Equal(500, PlayerPrefs.GetInt("hscore"));
    }
}
