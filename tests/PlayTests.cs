/// <summary>The police game's scene controller, Level_Changer, in Gameplay.</summary>
public class PlayTests
{
    [Fact]
    public void LevelStartsPausedBehindItsObjectivesUntilOk()
    {
        // With no saved prefs and no level clicked, selecting plays level 1. The clock shows
        // nothing while the objectives panel is up, and reads "0:1" one second after OK. Four
        // add_level calls from level 1 show Mission5 and hide Mission4.
        var o = HostRun.Play("MainMenuPolice", "call Canvas OnPlayClicked true; call Canvas Onlevel_select; call Canvas OnWeapon_select; " +
            "get Mission1; get Mission2; get Real_Man; get Bike; get Weapons PlayerWeapons.firstWeapon; get ObjectivesText; wait 1; get Time; " +
            "call Gameplay OK_run Objectives; get Objectives; wait 1; get Time; " +
            "call Gameplay add_level; call Gameplay add_level; call Gameplay add_level; call Gameplay add_level; get Mission4; get Mission5");
        HostRun.Shows(o, "Mission1: active", "Mission2: inactive", "Real_Man: active at (0.0, 0.0, 0.0)", "Bike: inactive",
            "firstWeapon = 1", "text \"Go and Get Weapon For Delivery\\nTake The Package To Destination\\nEscape From Police\\n\"",
            "Time: active at (0.0, 0.0, 0.0), text \"\"", "Objectives: inactive", "text \"0:1\"", "Mission4: inactive", "Mission5: active");
    }

    [Fact]
    public void PauseHelpAndResumeHoldAndFreeTheClock()
    {
        // The clock stays at "0:0" while paused, and never reaches "0:2" even though three 2 s
        // waits pass, because Help and the Escape pause hold it as well.
        var o = HostRun.Mission(1, "call Gameplay OnPauseClick; wait 2; get Time; call Gameplay OnResumeClick; get Pause; call Gameplay OnHelpClick; " +
            "get Help; wait 2; call Gameplay OnHelpClick; get Help; key Escape; get Pause; wait 2; get Time");
        HostRun.Shows(o, "Time: active at (0.0, 0.0, 0.0), text \"0:0\"", "Help: active", "Help: inactive", "Pause: active");
        Assert.DoesNotContain("text \"0:2\"", o);
    }

    [Fact]
    public void TimeRunningOutFailsTheMission()
    {
        // Walking away keeps the mission from finishing, so the limit falls between 299 and 301 s.
        // The failure prints reason 2 and asks for the end-of-gameplay interstitial.
        var o = HostRun.Mission(6, "move Real_Man 0 0 -300; wait 299; get Failed; wait 2; get Failed; get FailedReason");
        HostRun.Shows(o, "Failed: inactive", "LevelFailed 2", "Failed: active", "text \"Time UP\"", "[ads] show interstitial-gameplay-end");
        Assert.Contains("text \"Time UP\"", HostRun.Mission(10, "move Real_Man 0 0 -300; wait 301; get FailedReason"));
    }

    [Fact]
    public void APlayerShotToNoHealthFailsWithPlayerDied()
    {
        // Walking only 10 units in leaves the player in the guards' fire; death within 5 s prints
        // reason 0.
        var o = HostRun.Mission(2, "move Real_Man 0 0 10; wait 5; get FailedReason", HostRun.AllOpen);
        HostRun.Shows(o, "Player_dead Called", "LevelFailed 0", "text \"Player Died\"");
    }

    [Fact]
    public void CompletionUnlocksPaysAndAsksForARatingAfterTwo()
    {
        // With rateus at 2, this completion shows RateUs and resets the counter to 0. It also
        // raises unlockedlevel from 2 to 3 and adds mission 2's 500 to the saved 100.
        var o = HostRun.Mission(2, "move Real_Man 0 0 100; wait 0.5; get RateUs; call Gameplay OnFeedback_Cick; call Gameplay OnReview_Cick; " +
            "call RateUs SetActive false; get Complete; prefs unlockedlevel; prefs moneyTotal; prefs rateus",
            "int = unlockedlevel = 2; int = moneyTotal = 100; int = rateus = 2; int = firsthelp = 1");
        HostRun.Shows(o, "RateUs: active", "Open URL: mailto:support@example.com?subject=Feedback",
            "Open URL: https://play.google.com/store/apps/details?id=com.example.game", "Complete: active", "[ads] show banner",
            "unlockedlevel = 3", "moneyTotal = 600", "rateus = 0");
    }

    [Fact]
    public void ARatingIsRememberedOnLaterLevels()
    {
        // Each pass restarts the same level, closes its objectives and reaches the target again.
        const string again = "call Gameplay OnRestartClick false; call Gameplay OK_run Objectives; move Real_Man 0 0 100; wait 0.5; ";
        var o = HostRun.Mission(2, "move Real_Man 0 0 100; wait 0.5; call Gameplay OnReview_Cick; call RateUs SetActive false; " +
            again + again + again + "prefs israted", HostRun.AllOpen + "; int = rateus = 2");
        // Four completions produce one RateUS line, since israted is saved as yes after the first
        // review.
        Assert.Single(o.Split("RateUS").Skip(1));
        Assert.Equal(4, o.Split("LevelCompleteDialog").Length - 1);
        Assert.Contains("israted = yes", o);
    }

    [Fact]
    public void ReplayingAnOlderLevelUnlocksNothing()
    {
        // Finishing level 2 with level 5 already open leaves the saved value at 5 rather than
        // lowering it.
        var o = HostRun.Mission(2, "move Real_Man 0 0 100; wait 0.5; get Complete; prefs unlockedlevel", "int = unlockedlevel = 5; int = firsthelp = 1");
        HostRun.Shows(o, "Complete: active", "unlockedlevel = 5");
    }

    [Fact]
    public void MoneyAndUnlocksLastBetweenRuns()
    {
        // Both runs share this folder so the second reads the PlayerPrefs.txt the first wrote;
        // Play deletes only folders it made, so this one is removed here.
        var folder = Directory.CreateTempSubdirectory("game").FullName;
        HostRun.Mission(1, "move Real_Man 0 0 100; wait 0.1; move Bike 0 0 200; wait 0.1; move Bike 0 0 600; wait 1", null, folder);
        var o = HostRun.Play("MainMenuPolice", "get LevelLock2; call Canvas OnPlayClicked true; call Canvas Onlevel_click 1; call Canvas Onlevel_select; get Money", null, folder);
        Directory.Delete(folder, true);
        // Mission 1 pays 700 into a fresh game and unlocks level 2, both seen after the host
        // restarts.
        HostRun.Shows(o, "LevelLock2: inactive", "Money: active at (0.0, 0.0, 0.0), text \"700\"");
    }

    [Fact]
    public void RestartMainMenuAndNextLeaveTheLevel()
    {
        // OnRestartClick and OnMainMenuClick each print their ad line. After a completion
        // OnNextCLilck reopens level selection, not the main menu, with last_level 1, and
        // selecting from there plays the level whose objectives start "Police Approached You".
        var o = HostRun.Mission(2, "move Real_Man 0 0 100; wait 0.5; call Gameplay OnRestartClick true; get Complete; " +
            "call Gameplay OnMainMenuClick true; get MainMenu; call Canvas OnPlayClicked false; call Canvas Onlevel_select; call Canvas OnWeapon_select; " +
            "call Gameplay OK_run Objectives; move Real_Man 0 0 100; wait 0.5; call Gameplay OnNextCLilck; get LevelSelection; get MainMenu; " +
            "get Canvas UI_Handler.last_level; call Canvas Onlevel_select; call Canvas OnWeapon_select; get ObjectivesText", HostRun.AllOpen);
        HostRun.Shows(o, "Restart Add", "Complete: inactive", "MainMenu Add", "Canvas/MainMenu: active", "LevelSelection: active",
            "Canvas/MainMenu: inactive", "UI_Handler.last_level = 1", "text \"Police Approached You");
    }
}
