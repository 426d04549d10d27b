/*
 * Tests of the menu scene's panels: the team picker (CountrySelection), the mode panel
 * (ModeSelection1), the keeper's level menu (LevelSelection) and the match opponent picker
 * (LevelSelection2), plus the pulsing buttons and the moving menu camera. Play.Menu stores any
 * given progress keys before the 5.1 s wait in which the splash loads this scene, so each panel
 * reads them when it starts. Unlocks, saved levels and scene loads are checked through PlayerPrefs
 * and Engine.Log lines.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Index i is zero-based, so stage n is i = n − 1; it counts as open only when its lock is
    /// hidden and its button enabled.
    /// </summary>
    static bool Unlocked(GameObject[] locks, GameObject[] level, int i)
    {
        return !locks[i].activeSelf && level[i].GetComponent<Button>().enabled;
    }

    [Fact]
    public void TeamChoiceOpensModePanelOnlyAfterAPick()
    {
        Play.Menu();
        var team = Play.Script<CountrySelection>();
        // With no team picked, Next must leave the mode panel closed.
        team.Next();
        Assert.False(team.ModeSelectionPanel.activeSelf);

        // Picking team 3 enlarges index 2 to 0.25 and leaves others, such as 15, at 0.22.
        team.CountriesButton(3);
        Assert.Equal(0.25f, team.Countries[2].transform.localScale.x);
        Assert.Equal(0.22f, team.Countries[15].transform.localScale.x);
        Assert.Equal(3, VariableManager.CountrySelected);
        team.Next();
        Assert.True(team.ModeSelectionPanel.activeSelf);
        Assert.False(team.CSelectionPanel.activeSelf);

        team.Back();
        Engine.Frame();
        // Second MainMenu load, after the one at launch.
        Assert.Equal(2, Play.Said("scene 1 MainMenu"));
    }

    [Fact]
    public void ModeChoiceOpensKeeperModesOrOpponentsWithAnInterstitial()
    {
        Play.Menu();
        var mode = Play.Script<ModeSelection1>();
        mode.gameObject.SetActive(true);
        // AsKeeper swaps this panel for the keeper modes; Back returns to team choice; SoccerMatch
        // opens the opponent list, and two "interstitial shown" lines are expected by then.
        mode.AsKeeper();
        Assert.True(mode.ModeSelection.activeSelf);
        Assert.False(mode.gameObject.activeSelf);
        mode.Back();
        Assert.True(mode.TeamSelection.activeSelf);
        mode.SoccerMatch();
        Assert.True(mode.Levelselection2.activeSelf);
        Assert.Equal(2, Play.Said("interstitial shown"));
    }

    [Fact]
    public void KeeperMenuOpensSavedLevelsSlidesThemInAndPlays()
    {
        // levelunlock 7 opens indices 0 to 6 and puts the video button on the first locked one,
        // index 7; levelunlock2 3 does the same at index 3.
        Play.Menu(("levelunlock", 7), ("levelunlock2", 3));
        var menu = Play.Script<LevelSelection>();
        Assert.True(Unlocked(menu.locks, menu.level, 6));
        Assert.False(Unlocked(menu.locks, menu.level, 7));
        Assert.True(Unlocked(menu.locks2, menu.level2, 2));
        Assert.False(Unlocked(menu.locks2, menu.level2, 3));
        Assert.Same(menu.level[7].transform, menu.videobtn.transform.parent);
        Assert.Same(menu.level2[3].transform, menu.videobtn2.transform.parent);

        menu.LevelsMode();
        // LevelsMode slides the stage buttons in: by 2.1 s the last sits at x 0 and LevelMode is
        // 1; Backtomoods puts it straight back at 373 and closes the panel within 0.2 s.
        Engine.Run(2.1f);
        Assert.Equal(0, menu.level[19].transform.localPosition.x);
        Assert.Equal(1, VariableManager.LevelMode);
        menu.Backtomoods();
        Assert.Equal(373, menu.level[19].transform.localPosition.x);
        Engine.Run(0.2f);
        Assert.False(menu.levelselection.activeSelf);
        menu.VsMode();
        Assert.Equal(2, VariableManager.LevelMode);
        menu.Sound();

        // Play(5) saves level 5 and shows the loading panel; the bar has begun to fill 0.04 s
        // later, and scene 3 has loaded by about 0.14 s.
        menu.Play(5);
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
        Assert.True(menu.loadingpanel.activeSelf);
        Engine.Run(0.04f);
        Assert.True(menu.loadingfill.GetComponent<Image>().fillAmount > 0);
        Engine.Run(0.1f);
        Assert.Equal(1, Play.Said("scene 3 Penalty"));
    }

    [Fact]
    public void KeeperMenuTimeModeAndBackLeaveTheMenu()
    {
        Play.Menu();
        var menu = Play.Script<LevelSelection>();
        menu.Back();
        Assert.True(menu.CSelection.activeSelf);
        // Back opens team choice and shows one Unity video ad.
        Assert.Equal(1, Play.Said("Unity ad shown: video"));
        menu.TimeMode();
        Engine.Run(0.1f);
        Assert.Equal(1, Play.Said("scene 4 TimeMode"));
    }

    [Theory]
    [InlineData(1, 16, false)]
    [InlineData(20, 16, true)]
    public void VideoButtonSitsOnFirstLockedStageOrHidesWhenAllAreOpen(int levels, int versus, bool allOpen)
    {
        Play.Menu(("levelunlock", levels), ("levelunlock2", versus));
        var menu = Play.Script<LevelSelection>();
        // With 1 stage open the video button sits on index 1; with all 20 it is hidden. Versus 16
        // means every versus stage is open, so videobtn2 is hidden in both rows.
        Assert.True(Unlocked(menu.locks, menu.level, levels - 1));
        Assert.Equal(!allOpen, menu.videobtn.activeSelf);
        if (!allOpen) Assert.Same(menu.level[levels].transform, menu.videobtn.transform.parent);
        Assert.False(menu.videobtn2.activeSelf);
    }

    [Theory]
    [InlineData(5, 0)]
    [InlineData(6, -180)]
    [InlineData(11, 170)]
    [InlineData(16, 530)]
    public void ContainerScrollsToTheUnlockedLevels(int levels, float y)
    {
        Play.Menu(("levelunlock", levels));
        Assert.Equal(y, Play.Script<LevelSelection>().container.transform.localPosition.y);
    }

    [Theory]
    [InlineData(1, "levelunlock")]
    [InlineData(2, "levelunlock2")]
    public void FinishedVideoPlaysAndUnlocksTheNextStageOfItsMode(int mode, string key)
    {
        Play.Menu(("levelunlock", 4), ("levelunlock2", 4));
        // The video unlocks the next stage only of the given mode, 4 to 5, saves level 5, leaves
        // the other key at 4 and loads scene 3 within 0.1 s.
        Play.Script<LevelSelection>().ShowRewardedAd(mode);
        Assert.Equal(5, PlayerPrefs.GetInt(key));
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
        Assert.Equal(4, PlayerPrefs.GetInt(mode == 1 ? "levelunlock2" : "levelunlock"));
        Engine.Run(0.1f);
        Assert.Equal(1, Play.Said("scene 3 Penalty"));
    }

    [Fact]
    public void NoVideoReadyShowsThePopupForOneSecond()
    {
        Play.Menu();
        // Clearing gameId makes ShowRewardedAd open the popup and save nothing, and the popup
        // closes after about 1 s.
        Advertisement.gameId = null;
        var menu = Play.Script<LevelSelection>();
        menu.ShowRewardedAd(1);
        Assert.True(menu.popup.activeSelf);
        Assert.Equal(0, Play.Said("saved levelunlock = 2"));
        Engine.Run(1.02f);
        Assert.False(menu.popup.activeSelf);

        var picker = Play.Script<LevelSelection2>();
        // The opponent picker is activated and given a frame before its ShowRewardedAd, which
        // follows the same popup rule.
        picker.gameObject.SetActive(true);
        Engine.Frame();
        picker.ShowRewardedAd();
        Assert.True(picker.popup.activeSelf);
        Engine.Run(1.02f);
        Assert.False(picker.popup.activeSelf);
    }

    [Fact]
    public void OpponentPickerMarksLatestUnlockedAndLoadsTheMatch()
    {
        // With levelunlock3 4, the list opens on stage 4 (index 3): red icon, selected marker, its
        // flag, level3 saved as 4, and the video button on index 4.
        Play.Menu(("levelunlock3", 4));
        Play.Script<ModeSelection1>().SoccerMatch();
        Engine.Frame();
        var picker = Play.Script<LevelSelection2>();
        Assert.Equal("redicon", picker.icons[3].GetComponent<Image>().sprite.name);
        Assert.Same(picker.level[3].transform, picker.Selectedicon.transform.parent);
        Assert.Same(picker.flagsprites[3], picker.Flag.GetComponent<Image>().sprite);
        Assert.Equal(4, PlayerPrefs.GetInt("level3"));
        Assert.Same(picker.level[4].transform, picker.videobtn.transform.parent);

        // Picking stage 2 turns stage 4's icon green, marks index 1 red, shows its name and saves
        // level3 = 2.
        picker.Play(2);
        Assert.Equal("greenicon", picker.icons[3].GetComponent<Image>().sprite.name);
        Assert.Equal("redicon", picker.icons[1].GetComponent<Image>().sprite.name);
        Assert.Same(picker.countriesnamesprites[1], picker.CountryName.GetComponent<Image>().sprite);
        Assert.Equal(2, PlayerPrefs.GetInt("level3"));
        picker.Back();
        Assert.True(picker.countryselection.activeSelf);
        Assert.False(picker.gameObject.activeSelf);

        picker.gameObject.SetActive(true);
        // The video unlocks stage 5, selects it and loads the match within 0.1 s.
        picker.ShowRewardedAd();
        Assert.Equal(5, PlayerPrefs.GetInt("levelunlock3"));
        Assert.Equal(5, PlayerPrefs.GetInt("level3"));
        Engine.Run(0.1f);
        Assert.Equal(1, Play.Said("scene 5 Match"));
    }

    [Fact]
    public void ButtonsPulseAndMenuCameraCirclesItsTarget()
    {
        Play.Menu();
        float least = 2, most = 0, goalMost = 0;
        // Over 50 frames PlayButton's scale must swing between about 1 and 1.1, and GoalButton's
        // peak must be near 1.045; Find takes the last object with the name.
        for (int i = 0; i < 50; i++)
        {
            Engine.Frame();
            least = System.Math.Min(least, Play.Find("PlayButton").transform.localScale.x);
            most = System.Math.Max(most, Play.Find("PlayButton").transform.localScale.x);
            goalMost = System.Math.Max(goalMost, Play.Find("GoalButton").transform.localScale.x);
        }
        Assert.InRange(least, 1f, 1.01f);
        Assert.InRange(most, 1.09f, 1.1f);
        Assert.InRange(goalMost, 1.04f, 1.05f);

        var camera = Play.Script<cameffect>().transform;
        var before = camera.localPosition;
        Engine.Frame();
        var step = camera.localPosition - before;
        // One frame moves the camera 1 unit at a right angle to its local position, so along a
        // circle round its parent's origin; 1 s later z must be positive.
        Assert.Equal(1, step.magnitude, 3);
        Assert.Equal(0, step.x * before.x + step.y * before.y + step.z * before.z, 3);
        Engine.Run(1);
        Assert.True(camera.localPosition.z > 0);
    }
}
