/// <summary>The template game's menus, level screens, controller and missions.</summary>
public class TemplateTests
{
    /// <summary>
    /// The path from the main menu through career mode into the level browser.
    /// </summary>
    const string ToLevels = "call MainMenu PlayButton_MainMenu; call ModeSelection CareerMode; ";

    /// <summary>Picks the level in the browser and plays it past its objectives.</summary>
    static string Mission(int level, string commands)
    {
        // The browser starts on level 1, so level 4 takes three OnForward steps.
        var forward = string.Concat(Enumerable.Repeat("call LevelBrowser OnForward; ", level - 1));
        // AllOpen saves firsthelp, so only the objectives panel needs closing; the trailing wait
        // gives the last step time to complete the level.
        return HostRun.Play("MainMenu", ToLevels + forward + "call LevelBrowser OnSelect; call GamePlay OK_run Objectives; " + commands +
            "; wait 0.5; get Complete; get Level_Name", HostRun.AllOpen);
    }

    static void Completes(string o, int level)
    {
        // Completion is checked by the panel and by the level name, which must read "Level No" and
        // the number played.
        HostRun.Shows(o, "Complete: active", $"Level_Name: active at (0.0, 0.0, 0.0), text \"Level No {level}\"");
    }

    /// <summary>
    /// Kill(2) gives Enemy1 then Enemy2, each followed by a 0.1 s wait.
    /// </summary>
    static string Kill(int n) => string.Concat(Enumerable.Range(1, n).Select(i => $"set Enemy{i} CharacterDamageNew.hitPoints 0; wait 0.1; "));

    [Fact]
    public void MenusMoveBetweenScreens()
    {
        // MoreApps only prints a line here, and free drive skips the browser and goes straight to
        // gameplay.
        var o = HostRun.Play("MainMenu", "key Escape; get ExitDialog; call MainMenu PlayButton_MainMenu; get ModeSelection; call ModeSelection MoreApps; " +
            "call ModeSelection ModeSelection_Back; get MainMenu; call MainMenu PlayButton_MainMenu; call ModeSelection CareerMode; get LevelBrowser; " +
            "call LevelBrowser OnBack; call ModeSelection FreeDriveMode; get GamePlay");
        HostRun.Shows(o, "ExitDialog: active", "ModeSelection: active", "more Apps button", "MainMenu: active", "LevelBrowser: active", "GamePlay: active");
    }

    [Fact]
    public void BrowserShowsLocksAndPlaysThePickedLevel()
    {
        // Only level 1 is open and firsthelp is not saved, so level 2 shows its sprite and lock,
        // selecting it raises BrowserLocked, and level 1 opens behind the Help panel. The second
        // run saves firsthelp, so level 3 is read without closing any panel.
        var o = HostRun.Play("MainMenu", ToLevels + "call LevelBrowser OnForward; get Level_Image_Display Image.sprite; get Level_Locked Image.enabled; " +
            "call LevelBrowser OnSelect; get BrowserLocked; call LevelBrowser OnOK; call LevelBrowser OnBackward; get Level_Locked Image.enabled; " +
            "call LevelBrowser OnSelect; call GamePlay OK_run Help; get Level_Name; get Mission1", "int = unlockedlevel = 1");
        HostRun.Shows(o, "sprite = level2", "Level_Locked Image.enabled = True", "BrowserLocked: active", "Level_Locked Image.enabled = False",
            "text \"Level No 1\"", "Mission1: active");
        o = HostRun.Play("MainMenu", ToLevels + "call LevelBrowser OnForward; call LevelBrowser OnForward; call LevelBrowser OnSelect; get Level_Name; get Mission3",
            "int = unlockedlevel = 3; int = firsthelp = 1");
        HostRun.Shows(o, "text \"Level No 3\"", "Mission3: active");
    }

    [Fact]
    public void GridShowsTheObjectiveLocksAndPlaysThePickedLevel()
    {
        // With level 2 open, picking grid level 3 shows its objective text and display lock but
        // refuses to start it.
        var o = HostRun.Play("MainMenu", ToLevels + "get GridLevelLock2; get GridLevelLock3; call LevelGrid selectLevel GridLevel3; get GridObjective; get GridDisplayLock; " +
            "call LevelGrid OnSelect; get GridLocked; call LevelGrid OnOK; call LevelGrid selectLevel GridLevel2; call LevelGrid OnSelect; get Level_Name; get Mission2",
            "int = unlockedlevel = 2; int = firsthelp = 1");
        HostRun.Shows(o, "GridLevelLock2: inactive", "GridLevelLock3: active", "text \"Hello This is level three objectives\"", "GridDisplayLock: active",
            "GridLocked: active", "text \"Level No 2\"", "Mission2: active");
    }

    [Fact]
    public void ControllerHelpClockPauseFailureCompletionAndLeaving()
    {
        // One fresh run through the template controller: Help shows first, the clock text starts
        // "0:1:5" after 1.5 s, and Escape pauses. Completing level 1 saves level 2 as open,
        // restart plays again until Time UP at 301 s, and next returns to the main menu, where
        // both level screens show level 2 open.
        var o = HostRun.Play("MainMenu", ToLevels + "call LevelBrowser OnSelect; get Help; call GamePlay OK_run Help; get ObjectivesText; call GamePlay OK_run Objectives; " +
            "wait 1.5; get Time; call GamePlay OnPauseClick; get Pause; call GamePlay OnResumeClick; key Escape; get Pause; call GamePlay OnResumeClick; " +
            "move Real_Man 0 0 100; wait 0.1; " + Kill(2) + "move Bike 0 0 200; wait 0.5; get Complete; prefs unlockedlevel; call GamePlay OnRestartClick true; " +
            "get Complete; call GamePlay OK_run Objectives; wait 301; get FailedReason; " + string.Concat(Enumerable.Repeat("call GamePlay add_level; ", 4)) +
            "get Mission4; get Mission5; call GamePlay OnNextCLilck; get MainMenu; call MainMenu PlayButton_MainMenu; call ModeSelection CareerMode; " +
            "get GridLevelLock2; call LevelBrowser OnForward; get Level_Locked Image.enabled");
        HostRun.Shows(o, "Help: active", "text \"Go and Get Weapon For Delivery", "text \"0:1:5", "Pause: active", "Complete: active",
            "unlockedlevel = 2", "Restart Add", "Complete: inactive", "text \"Time UP\"", "Mission4: inactive", "Mission5: active", "MainMenu: active", "GridLevelLock2: inactive", "Level_Locked Image.enabled = False");
    }

    [Fact]
    public void APlayerShotToNoHealthFailsWithPlayerDied()
    {
        // Stopping 20 units in leaves the player under fire long enough to die within 5 s.
        var o = Mission(1, "move Real_Man 0 0 20; wait 5; get FailedReason");
        HostRun.Shows(o, "Player_dead Called", "text \"Player Died\"");
    }

    /// <summary>
    /// Each mission is played from the browser with its own order of bike rides, kills and target
    /// moves, and must end complete with its number shown.
    /// </summary>
    [Fact] public void Mission1_BikeThenTwoKillsThenTarget() => Completes(Mission(1, "move Real_Man 0 0 100; wait 0.1; " + Kill(2) + "move Bike 0 0 200"), 1);
    [Fact] public void Mission2_TwoKillsThenTarget() => Completes(Mission(2, Kill(2) + "move Real_Man 0 0 100"), 2);
    [Fact] public void Mission3_TwoKillsBikeThenTarget() => Completes(Mission(3, Kill(2) + "move Real_Man 0 0 100; wait 0.1; move Bike 0 0 200"), 3);
    [Fact] public void Mission4_BikeTwoKillsThenTarget() => Completes(Mission(4, "move Real_Man 0 0 100; wait 0.1; " + Kill(2) + "move Bike 0 0 200"), 4);
    [Fact] public void Mission5_OneKillThenTarget() => Completes(Mission(5, Kill(1) + "move Real_Man 0 0 100"), 5);
    /// <summary>
    /// Mission 6 finishes on the kill alone, with no move afterwards.
    /// </summary>
    [Fact] public void Mission6_OneKill() => Completes(Mission(6, Kill(1)), 6);
    /// <summary>
    /// The player reaches the bike at 100, rides it to 200, and the kill comes last.
    /// </summary>
    [Fact] public void Mission7_BikeThereAndBackThenOneKill() => Completes(Mission(7, "move Real_Man 0 0 100; wait 0.1; move Bike 0 0 200; wait 0.1; " + Kill(1)), 7);
    [Fact] public void Mission8_BikeTwoKillsThenTarget() => Completes(Mission(8, "move Real_Man 0 0 100; wait 0.1; " + Kill(2) + "move Bike 0 0 200"), 8);
    [Fact] public void Mission9_TwoKillsThenHideout() => Completes(Mission(9, Kill(2) + "move Real_Man 0 0 200"), 9);
    [Fact] public void Mission10_TwoKillsBikeThenTarget() => Completes(Mission(10, Kill(2) + "move Real_Man 0 0 100; wait 0.1; move Bike 0 0 200"), 10);
}
