/// <summary>Each police mission played to its completion panel, its score added to the saved money.</summary>
public class MissionTests
{
    static void Completes(string o, int score)
    {
        // AllOpen saves no money, so the game starts at zero and the saved total after one mission
        // equals that mission's score.
        HostRun.Shows(o, "Complete: active", $"Score: active at (0.0, 0.0, 0.0), text \"{score}\"", $"moneyTotal = {score}");
    }

    /// <summary>
    /// Completion is read after the given commands, and every level is open, so any mission can be
    /// picked from the menu.
    /// </summary>
    static string Play(int level, string commands) => HostRun.Mission(level, commands + "; get Complete; get Score; prefs moneyTotal", HostRun.AllOpen);

    /// <summary>
    /// The trailing "; " lets other commands follow; the waits give each death 0.1 s to register
    /// before the next step.
    /// </summary>
    const string KillTwo = "set Guard(Clone) CharacterDamageNew.hitPoints 0; wait 0.1; set Cop(Clone) CharacterDamageNew.hitPoints 0; wait 0.1; ";

    [Fact]
    public void Mission1_DeliveryThenEscapeFromThePolice()
    {
        // The popup text is read once the player reaches the first spot at 100, after which the
        // bike rides to 200 and then 600, the delivery and then the escape.
        var o = Play(1, "move Real_Man 0 0 100; wait 0.5; get ObjectivePopupText; move Bike 0 0 200; wait 1; move Bike 0 0 600; wait 1");
        Assert.Contains("text \"Take The Package To Destination\"", o);
        Completes(o, 700);
    }

    [Fact]
    public void Mission2_RooftopEscapeSendsTheOfficersIdle()
    {
        // Reaching the rooftop sets every cop clone it finds to Idle rather than leaving it to
        // chase.
        var o = Play(2, "move Real_Man 0 0 100; wait 0.5; get Cop(Clone) AIController.currentState");
        Assert.Contains("currentState = Idle", o);
        Completes(o, 500);
    }

    [Fact]
    public void Mission3_ChaseStartsAfterFiveSecondsAndIsEscapedOnceTheSirensStop()
    {
        // At 4.5 s after the objectives no police car exists, and by 5.5 s one has its siren on.
        // Riding 1000 away is still not complete by 15.5 s, but is by 26.5 s.
        var o = Play(3, "wait 4.5; get PoliceCar(Clone); wait 1; get PoliceCar(Clone) CarControllerSight.Siren; move Bike 0 0 1000; wait 10; get Complete; wait 11");
        HostRun.Shows(o, "error: no object PoliceCar(Clone)", "Siren = True", "Complete: inactive");
        Completes(o, 600);
    }

    [Fact]
    public void Mission3_StayingOnTheBikeByThePoliceCarsIsBusted()
    {
        // Sitting on the bike next to the police cars for 16 s ends in Busted instead of
        // completion.
        var o = HostRun.Mission(3, "wait 16; get FailedReason", HostRun.AllOpen);
        HostRun.Shows(o, "Player Busted True", "text \"Busted\"");
    }

    [Fact]
    public void Mission4_BikeToFootThenSafeplace()
    {
        // Riding to 100 drops the player 5 units to the side of the bike and hides it, and cops
        // appear within 10 s.
        var o = Play(4, "move Bike 0 0 100; wait 0.1; get Real_Man; get Bike; wait 10; get Cop(Clone); move Real_Man 0 0 200; wait 0.5");
        HostRun.Shows(o, "Real_Man: active at (5.0, 0.0, 100.0)", "Bike: inactive", "Cop(Clone): active");
        Completes(o, 600);

        // The safeplace reached before the cops come.
        o = Play(4, "move Bike 0 0 100; wait 0.1; move Real_Man 0 0 200; wait 0.5");
        // Reaching the safeplace before any cop has spawned must not throw.
        Assert.DoesNotContain("Exception", o);
        Completes(o, 600);
    }

    [Fact]
    public void Mission5_RooftopThenShootDownTheHelicopter()
    {
        // The helicopter is downed by 100 damage, but completion comes between 6 and 7.5 s later.
        var o = Play(5, "move Real_Man 0 0 100; wait 1; call PoliceHeli(Clone) TakeDamage 100; wait 6; get Complete; wait 1.5");
        Assert.Contains("Complete: inactive", o);
        Completes(o, 600);
    }

    [Fact]
    public void Mission6_TwoCopsDownOpenTheHideout()
    {
        // After the guard alone Target1 stays hidden; the Substring keeps only the cop half of
        // KillTwo, after which Target1 shows.
        var o = Play(6, "set Guard(Clone) CharacterDamageNew.hitPoints 0; wait 0.1; get Target1; " + KillTwo.Substring(KillTwo.IndexOf("set Cop")) +
            "get Target1; move Real_Man 0 0 100; wait 0.5");
        // Shows only checks that both lines are present, not their order.
        HostRun.Shows(o, "Target1: inactive", "Target1: active");
        Completes(o, 520);
    }

    [Fact]
    public void Mission7_GangstersDownThenEscapeTheCops()
    {
        // With both gangsters down a cop has spawned 5.5 s later and the objective text switches
        // to the escape.
        var o = Play(7, "set Gangster1 CharacterDamageNew.hitPoints 0; wait 0.1; set Gangster2 CharacterDamageNew.hitPoints 0; wait 5.5; " +
            "get Cop(Clone); move Real_Man 0 0 100; wait 0.5; get ObjectivePopupText");
        HostRun.Shows(o, "Cop(Clone): active", "text \"Escape The COPS to Destination Before Getting Killed\"");
        Completes(o, 520);
    }

    [Fact]
    public void Mission8_BikeBankThenEscapeOnceTheSirensAreOff()
    {
        // Past the bank the escape is not complete 4 s out, but is within 2 s more.
        var o = Play(8, "move Real_Man 0 0 100; wait 0.1; move Bike 0 0 200; wait 0.1; get ObjectivePopupText; move Bike 0 0 1000; wait 4; get Complete; wait 2");
        HostRun.Shows(o, "text \"Escape The Police Cars Before Getting BUSTED\"", "Complete: inactive");
        Completes(o, 700);
    }

    [Fact]
    public void Mission9_HideoutThenKillEveryCop()
    {
        // The path guard alone leaves the mission open; the cop's death finishes it.
        var o = Play(9, "move Real_Man 0 0 100; wait 0.1; set PathGuard(Clone) CharacterDamageNew.hitPoints 0; wait 0.1; get Complete; " +
            "set Cop(Clone) CharacterDamageNew.hitPoints 0; wait 0.5");
        Assert.Contains("Complete: inactive", o);
        Completes(o, 520);
    }

    [Fact]
    public void Mission10_RooftopHelicopterCopsAndHideout()
    {
        // Every stage in order: rooftop, helicopter, a 7.5 s wait, path guard, guard and cop, then
        // the hideout at 200.
        var o = Play(10, "move Real_Man 0 0 100; wait 0.1; call PoliceHeli(Clone) TakeDamage 100; wait 7.5; set PathGuard(Clone) CharacterDamageNew.hitPoints 0; " +
            "wait 0.1; " + KillTwo + "move Real_Man 0 0 200; wait 0.5");
        Completes(o, 730);
    }
}
