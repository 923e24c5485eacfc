/// <summary>Police cars, helicopter, guards, cops, enemy death, boss, bullets, swap, checkpoints, banner, position log.</summary>
public class ActorTests
{
    /// <summary>
    /// In this shared prefix, moving Real_Man to z 100 hands control to Bike (the checkpoint test
    /// shows Real_Man inactive after that move). The two Bike moves then carry the player to z 240.
    /// </summary>
    const string CarsOut = "move Real_Man 0 0 100; wait 0.1; move Bike 0 0 200; move Bike 0 0 240; ";

    [Fact]
    public void PoliceCarsDetectChaseCountStopInRangeAndPatrolWhenLost()
    {
        // The first gets run 1 s in and the next ones 5 s later. The final move puts Bike at z
        // 1000, far from the cars, before the destination is read.
        var o = HostRun.Mission(1, CarsOut + "wait 1; get Gameplay Level_Changer.policeCars; get PoliceCar(Clone) CarControllerSight.playerdetect; " +
            "get PoliceCar(Clone); wait 5; get PoliceCar(Clone) CarControllerSight.playerInSight; get PoliceCar(Clone) NavMeshAgent.isStopped; " +
            "move Bike 0 0 1000; get PoliceCar(Clone) NavMeshAgent.destination", HostRun.AllOpen);
        // Once the player is out at z 1000, the car is expected to head for (-20, 0, 300) and log
        // Patrolling.
        HostRun.Shows(o, "policeCars = 2", "playerdetect = True", "PoliceCar(Clone): active at (-8.8, 0.0, 204.9)",
            "playerInSight = True", "isStopped = True", "destination = (-20.0, 0.0, 300.0)", "[sound] PoliceCar(Clone) plays siren", "Patrolling");

        // Stopped to shoot, then out of its range: it patrols, and goes on from its waypoint.
        o = HostRun.Mission(1, "move Real_Man 0 0 100; wait 0.1; move Bike 0 0 200; set PoliceCar(Clone) CarControllerSight.detectingRange 10; " +
            "move Bike 0 0 250; move PoliceCar(Clone) -20 0 300; wait 5; get PoliceCar(Clone)", HostRun.AllOpen);
        // With detectingRange cut to 10, Bike at z 250 is about 54 units from the car placed at
        // (-20, 0, 300). That puts Bike out of range, and 5 s later the car has moved 8 units
        // along x.
        Assert.Contains("PoliceCar(Clone): active at (-12.0, 0.0, 300.0)", o);
    }

    [Fact]
    public void APoliceCarLeftInRangeBustsThePlayer()
    {
        // Nothing moves the cars away here. Failed is read 6 s in and FailedReason 4 s after that.
        var o = HostRun.Mission(1, CarsOut + "wait 6; get Failed; wait 4; get FailedReason", HostRun.AllOpen);
        HostRun.Shows(o, "Failed: inactive", "Player Busted True", "text \"Busted\"");
    }

    [Fact]
    public void HelicopterClimbsChasesAndCirclesToABust()
    {
        var o = HostRun.Mission(5, "move Real_Man 0 0 100; wait 0.5; get PoliceHeli(Clone); wait 2; get PoliceHeli(Clone); wait 5; get FailedReason", HostRun.AllOpen);
        // Over the 2 s between the two reads, the helicopter climbs from y 7.9 to 18.4. It also
        // closes from z 150 to z 123.5, toward Real_Man at z 100.
        HostRun.Shows(o, "PoliceHeli(Clone): active at (0.0, 7.9, 150.0)", "PoliceHeli(Clone): active at (1.2, 18.4, 123.5)",
            "[sound] PoliceHeli(Clone) plays rotor", "text \"Busted\"");
    }

    [Fact]
    public void ShotDownHelicopterBurnsFallsAndIsGoneAfterSevenSeconds()
    {
        // The two hits add up to 60 + 40 = 100 damage. One second after the second hit,
        // HeliAI.dead still reads False. After 6.5 s more (7.5 s after the hit) it reads True and
        // the helicopter is inactive.
        var o = HostRun.Mission(5, "move Real_Man 0 0 100; wait 1; call PoliceHeli(Clone) TakeDamage 60; get Fire; call PoliceHeli(Clone) TakeDamage 40; " +
            "wait 1; get Fire; get TopFan; get BrokenFan RotateTopFan.rotatator; get PoliceHeli(Clone); get PoliceHeli(Clone) HeliAI.dead; wait 6.5; get PoliceHeli(Clone) HeliAI.dead; get PoliceHeli(Clone)",
            HostRun.AllOpen);
        HostRun.Shows(o, "Fire: inactive at (0.0, 12.9, 150.0)", "Fire: active at", "TopFan: inactive", "rotatator = 0",
            "PoliceHeli(Clone): active at (0.0, 7.9, 150.0)",
            "HeliAI.dead = False", "HeliAI.dead = True", "[sound] PoliceHeli(Clone) plays blast", "PoliceHeli(Clone): inactive");
    }

    [Fact]
    public void GuardsStopAndFireOncePerSecondInRangeAndWalkOnOutOfIt()
    {
        var o = HostRun.Mission(2, "move Real_Man 0 0 -200; wait 1; get PathGuard(Clone); move Real_Man -20 0 0; wait 2.1; get PathGuard(Clone); " +
            "get PathGuard(Clone) DoneEnemySight.playerInSight; get Real_Man ThirdPersonController.currentHealth; move Real_Man 0 0 -200; wait 1; " +
            "get PathGuard(Clone); set PathGuard(Clone) CharacterDamageNew.hitPoints 0; wait 1; get PathGuard(Clone); move Real_Man 20 0 17; wait 1.5", HostRun.AllOpen);
        // Split gives k + 1 pieces for k occurrences, so Length - 1 counts the reports. Both the 1
        // s read and the read taken 2.1 s after Real_Man moved to (-20, 0, 0) find the guard still
        // at x -18.
        Assert.Equal(2, o.Split("PathGuard(Clone): active at (-18.0, 0.0, 20.0)").Length - 1);
        HostRun.Shows(o, "playerInSight = True", "currentHealth = 62", "Real_Man hit for 70");
        // The third read (1 s after Real_Man left) and the fourth (1 s after hitPoints was set to
        // 0) both give x -15.9. So the guard walked 2.1 units and then stayed put once dead.
        Assert.Equal(2, o.Split("PathGuard(Clone): active at (-15.9, 0.0, 20.0)").Length - 1);
    }

    [Fact]
    public void CopsFireWhenTheShotCurveRisesTurnToThePlayerAndIdleOnOrder()
    {
        var o = HostRun.Mission(2, "move Real_Man 15 0 -30; set Cop(Clone) Animator.Shot 1; wait 0.5; get Cop(Clone) Transform.eulerAngles; wait 0.6; " +
            "set Cop(Clone) Animator.Shot 0; move Real_Man 0 0 100; wait 0.1; get Cop(Clone) AIController.currentState; get Cop(Clone) NavMeshAgent.isStopped",
            HostRun.AllOpen);
        // Exactly two gunshots from (0, 1.5, 19) are expected in the 1.1 s that Shot is held at 1.
        Assert.Equal(2, o.Split("[sound] gunshot at (0.0, 1.5, 19.0)").Length - 1);
        // Yaw 180 means the cop faces -z, toward Real_Man at z -30. After Real_Man moves to z 100,
        // the cop reads Idle and its agent is stopped.
        HostRun.Shows(o, "eulerAngles = (0.0, 180.0, 0.0)", "currentState = Idle", "isStopped = True");
    }

    [Fact]
    public void AnEnemyAtZeroHitPointsDiesAndItsKillCountsOnce()
    {
        var o = HostRun.Mission(6, "set Guard(Clone) CharacterDamageNew.hitPoints 50; wait 0.5; get Score; set Guard(Clone) CharacterDamageNew.hitPoints 0; wait 0.5; " +
            "set Guard(Clone) CharacterDamageNew.hitPoints -10; wait 0.5; get Guard(Clone) CharacterDamageNew.IsDead; get Score", HostRun.AllOpen);
        // Damage down to 50 hit points alone scores nothing, so Score still reads 0.
        Assert.Contains("Score: active at (0.0, 0.0, 0.0), text \"0\"", o);
        // Skip(1) drops the text before the first match, so Single demands exactly one kill log,
        // even though hitPoints was set to 0 and then to -10.
        Assert.Single(o.Split("Guard(Clone) killed").Skip(1));
        // The single kill raises Score from 0 to 10.
        HostRun.Shows(o, "IsDead = True", "Score: active at (0.0, 0.0, 0.0), text \"10\"");
    }

    [Fact]
    public void BossWaitsUntilItsGroupIsHurtThenRunsAndVanishes()
    {
        var o = HostRun.Mission(7, "wait 1; get Boss; set Gangster2 CharacterDamageNew.hitPoints 90; wait 1; get Boss; wait 8; get Boss", HostRun.AllOpen);
        // Hurting Gangster2 down to 90 starts the boss. One second later it has gone from z 50 to
        // z 55, and 8 s after that it is inactive at z 90 with its minimap icon hidden.
        HostRun.Shows(o, "Boss: active at (0.0, 0.0, 50.0)", "Boss: active at (0.0, 0.0, 55.0)", "[minimap] Boss hidden",
            "Boss: inactive at (0.0, 0.0, 90.0)");
    }

    [Fact]
    public void BulletsHurtTheRigTheyHitAndAreGone()
    {
        var o = HostRun.Mission(2, "move Real_Man 0 0 -30; call Gameplay swap; set Cop(Clone) Animator.Shot 1; get Bullet(Clone)#3; wait 1; get Bullet(Clone)#3; " +
            "get FPS_Player FPSPlayer.hitPoints", HostRun.AllOpen);
        // The third bullet clone is read at (0, 1.5, 19), the cop's gunshot point, and is gone 1 s
        // later. Over the same second the first-person rig takes a 120 hit.
        HostRun.Shows(o, "Bullet(Clone): active at (0.0, 1.5, 19.0)", "FPS_Player hit for 120", "error: no object Bullet(Clone)#3",
            "hitPoints = -20");
    }

    [Fact]
    public void SwapKeepsPlaceHealthCrouchAndUi()
    {
        var o = HostRun.Mission(2, "move Real_Man 0 0 -100; set Real_Man ThirdPersonController.crouch true; set Real_Man ThirdPersonController.currentHealth 80; " +
            "call Gameplay swap; get Real_Man; get FPS_Player; get FPS_Player FPSPlayer.hitPoints; get FPS_Player InputControl.crouchHold; get UI_FPS; " +
            "move FPS_Player 10 0.9 -100; set FPS_Player FPSPlayer.hitPoints 50; call Gameplay swap; get Real_Man; get Real_Man ThirdPersonController.currentHealth; " +
            "get UI_TPS; get FPS", HostRun.AllOpen);
        // Crouch and the health of 80 carry over to FPS_Player, which is placed 0.9 above
        // Real_Man's (0, 0, -100). After FPS_Player moves to (10, 0.9, -100) and the rigs swap
        // back, Real_Man lands at (10, 0, -100) with the 0.9 dropped, and hitPoints 50 becomes
        // currentHealth 50.
        HostRun.Shows(o, "Real_Man: inactive", "FPS/FPS_Player: active at (0.0, 0.9, -100.0)", "hitPoints = 80", "crouchHold = True",
            "UI_FPS: active", "Real_Man: active at (10.0, 0.0, -100.0)", "currentHealth = 50", "UI_TPS: active", "FPS: inactive");
    }

    [Fact]
    public void CheckpointsSwapRigsAndMarkTheirGoal()
    {
        var o = HostRun.Mission(1, "move Real_Man 0 0 100; get Real_Man; get Bike; get Bike BikeControl.activeControl; get Target1; wait 0.1; get Target2; get Element; " +
            "move Bike 0 0 200; get Target2; get Mission1/Target2 Target_Achieve.done", HostRun.AllOpen);
        // Bike is read at (5, 0, 100) right after Real_Man reaches z 100. Target2 is active until
        // Bike reaches z 200, after which its done flag is True.
        HostRun.Shows(o, "Real_Man: inactive", "Bike: active at (5.0, 0.0, 100.0)", "activeControl = True", "Target1: inactive",
            "Target2: active", "Element: active at (0.0, 0.0, 200.0)", "Target2: inactive", "Target_Achieve.done = True");
    }

    [Fact]
    public void ObjectiveBannerSoundsMasksAndHidesAfterThreeSeconds()
    {
        var o = HostRun.Mission(1, "move Real_Man 0 0 100; get ObjectivePopup; get Mask; wait 2.9; get ObjectivePopup; wait 0.2; get ObjectivePopup; get Mask", HostRun.AllOpen);
        // Two button sounds are expected over the whole run.
        Assert.Equal(2, o.Split("[sound] AudioManager plays button").Length - 1);
        // Both the first read and the one at 2.9 s find the popup active. By 3.1 s the popup and
        // Mask are inactive.
        Assert.Equal(2, o.Split("ObjectivePopup: active").Length - 1);
        HostRun.Shows(o, "ObjectivePopup: inactive", "Mask: inactive");
    }

    [Fact]
    public void FirstPersonPositionLogsItsOffsetEachFrameOnceEnabled()
    {
        var o = HostRun.Mission(2, "move Real_Man 0 0 -100; call Gameplay swap; wait 0.1; set FPS_Player_Position FPS_Player_Position.enabled true; move FPS_Player 3 0.9 -100",
            HostRun.AllOpen);
        // Only output before the echoed set command is checked. IndexOf must find that text, or
        // Substring throws on -1.
        Assert.DoesNotContain("Position : (0.0, 0.9, 0.0)", o.Substring(0, o.IndexOf("set FPS_Player_Position")));
        // FPS_Player moves from (0, 0.9, -100) to (3, 0.9, -100), so the logged update is the
        // 3-unit offset along x.
        HostRun.Shows(o, "Position : (0.0, 0.9, -100.0)", "PLayer Update : (3.0, 0.0, 0.0)");
    }
}
