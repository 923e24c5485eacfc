/// <summary>The police game's menu scene, MainMenuPolice.</summary>
public class MenuTests
{
    const string Rich = "int = unlockedlevel = 3; int = unlockedweapon = 1; int = pistol = 1; int = moneyTotal = 1500";

    /// <summary>
    /// With no saved prefs file the menu writes its own starting values: level 1 and weapon 1 open,
    /// the pistol owned and zero money, so the lock over level 1 and weapon 1 is hidden and the one
    /// over level 2 and weapon 2 stays shown.
    /// </summary>
    [Fact]
    public void FreshStartSetsUpProgressLocksAndServices()
    {
        var o = HostRun.Play("MainMenuPolice", "prefs unlockedlevel; prefs unlockedweapon; prefs pistol; prefs moneyTotal; get MainMenu; " +
            "get LevelLock1; get LevelLock2; get WeaponLevelLock1; get WeaponLevelLock2");
        // Both service lines are logged while the menu scene starts, before any command runs.
        HostRun.Shows(o, "[ads] banner banner at TOP_CENTER", "[analytics] view MENU_SCREEN");
        HostRun.Shows(o, "unlockedlevel = 1", "unlockedweapon = 1", "pistol = 1", "moneyTotal = 0", "MainMenu: active",
            "LevelLock1: inactive", "LevelLock2: active", "WeaponLevelLock1: inactive", "WeaponLevelLock2: active");
    }

    [Fact]
    public void BackKeyClosesThePopupThenStepsBackThenAsksToExit()
    {
        // Onlevel_click takes a zero-based index, so 4 picks level 5, which a fresh game keeps
        // locked and which raises LevelLocked. The first Escape then closes that popup without
        // leaving LevelSelection, the second steps back to the main menu, and OnYes quits.
        var o = HostRun.Play("MainMenuPolice", "key Escape; get ExitDialog; call Canvas OnNo; get ExitDialog; call Canvas OnPlayClicked true; " +
            "call Canvas Onlevel_click 4; call Canvas Onlevel_select; key Escape; get LevelLocked; get LevelSelection; key Escape; get MainMenu; " +
            "call Canvas OnYes; get MainMenu");
        HostRun.Shows(o, "ExitDialog: active", "ExitDialog: inactive", "LevelLocked: inactive", "LevelSelection: active", "Canvas/MainMenu: active");
        // The quit line must be the last thing printed, so the trailing get MainMenu and standard
        // error add nothing after it.
        Assert.EndsWith("Application.Quit", o.Trim());
    }

    [Fact]
    public void HighlightFollowsTheClickAndOnlyUnlockedLevelsOpenTheWeapons()
    {
        // Rich opens levels up to 3: clicking index 1 after index 2 moves the highlight to level
        // 2. Index 3 is level 4, past the unlocked range, so selecting it raises LevelLocked and
        // leaves WeaponSelection closed.
        var o = HostRun.Play("MainMenuPolice", "call Canvas OnPlayClicked true; call Canvas Onlevel_click 2; call Canvas Onlevel_click 1; " +
            "get Highlight3; get Highlight2; call Canvas Onlevel_select; get WeaponSelection; call Canvas OnWeapon_back; " +
            "call Canvas Onlevel_click 3; call Canvas Onlevel_select; get LevelLocked; get WeaponSelection", Rich);
        HostRun.Shows(o, "Highlight3: inactive", "Highlight2: active", "WeaponSelection: active", "LevelLocked: active", "WeaponSelection: inactive");
    }

    [Fact]
    public void ShopWrapsShowsPriceAndSellsOnlyWhatTheMoneyBuys()
    {
        // Stepping -1 from the first weapon lands on Weapon4 and +2 from there on Weapon2, so the
        // steps wrap around four weapons. Weapon4 costs $4000 against Rich's 1500, which raises
        // OutOfCash. Weapon2 can be bought: its lock and the Buy button go and shotgun is saved as
        // 1.
        var o = HostRun.Play("MainMenuPolice", "call Canvas OnPlayClicked true; call Canvas Onlevel_click 2; call Canvas Onlevel_select; get Hint; " +
            "call WeaponSelection OnClickWeaponNext -1; get Weapon4; get Price; get Damage Slider.value; call WeaponSelection OnClickBuy; get OutOfCash; " +
            "call Canvas OnOk_Click OutOfCash; call WeaponSelection OnClickWeaponNext 2; get Weapon2; call WeaponSelection OnClickBuy; " +
            "get Money; get WeaponLock2; prefs shotgun; get Buy", Rich);
        HostRun.Shows(o, "text \"Use Shotgun for Ease\"", "Weapon4: active", "text \"$ 4000\"", "Damage Slider.value = 9",
            "OutOfCash: active", "Weapon2: active", "text \"500\"", "WeaponLock2: inactive", "shotgun = 1", "Buy: inactive");
    }

    [Fact]
    public void PlayLoadsTheChosenLevelWithTheChosenWeaponOrShowsTheLock()
    {
        // Stepping +3 reaches a weapon that Rich does not own. OnWeapon_select and OnWeaponSelect
        // both refuse it with the same popup, and stepping back two starts the level.
        var o = HostRun.Play("MainMenuPolice", "call Canvas OnPlayClicked true; call Canvas Onlevel_click 2; call Canvas OnLevelSelect; " +
            "call WeaponSelection OnClickWeaponNext 3; call Canvas OnWeapon_select; get WeaponLocked; call Canvas OnOk_Click WeaponLocked; " +
            "call Canvas OnWeaponSelect; get WeaponLocked; call Canvas OnOk_Click WeaponLocked; call WeaponSelection OnClickWeaponNext -2; " +
            "call Canvas OnWeapon_select; get Weapons PlayerWeapons.firstWeapon; get ObjectivesText", Rich);
        // Splitting on a phrase gives one piece more than its count, so the popup must appear
        // exactly twice.
        Assert.Equal(2, o.Split("WeaponLocked: active").Length - 1);
        HostRun.Shows(o, "firstWeapon = 2", "text \"Feel Free and Explore The City");
    }

    [Fact]
    public void GridsUnlockPickAndPlay()
    {
        // Rich with weapon 2 open: the grid lock of level 3 is hidden and that of level 4 shown,
        // picking level 5 or weapon 3 raises the grid lock popups, and picking an open cell swaps
        // in its pressed sprite. LevelGrid OnPlay then starts the picked level 3 with firstWeapon
        // 3.
        var o = HostRun.Play("MainMenuPolice", "call Canvas OnPlayClicked true; get GridLevelLock3; get GridLevelLock4; call LevelGrid GetlevelSetImage GridLevel5; " +
            "get GridLocked; call LevelGrid OnOK; call LevelGrid GetlevelSetImage GridLevel3; get GridLevel3 Image.sprite; call Canvas OnLevelSelect; " +
            "call WeaponGrid GetlevelSetImage GridWeapon3; get GridWeaponLocked; call WeaponGrid OnOK; " +
            "call WeaponGrid GetlevelSetImage GridWeapon2; get GridWeapon2 Image.sprite; call WeaponGrid OnPlay; call Canvas OnWeapon_back; " +
            "call LevelGrid OnPlay; get Weapons PlayerWeapons.firstWeapon; get ObjectivesText", Rich.Replace("unlockedweapon = 1", "unlockedweapon = 2"));
        HostRun.Shows(o, "GridLevelLock3: inactive", "GridLevelLock4: active", "GridLocked: active", "GridWeaponLocked: active", "sprite = level pressed 3",
            "sprite = weapon pressed 2", "firstWeapon = 3", "text \"Feel Free and Explore The City");
    }

    [Fact]
    public void StoreOpensAndMoreAppsOpensTheStudioPage()
    {
        // OnMoreApps only prints the store page it would open; no browser runs.
        var o = HostRun.Play("MainMenuPolice", "call Canvas OnStoreClick; get Store; call Canvas OnMoreApps");
        HostRun.Shows(o, "Store: active", "Open URL: https://play.google.com/store/apps/developer?id=Example+Games+Studio");
    }
}
