/*
 * Drives the boss fight through the Play and Host helpers: each test calls Play.Start(2), walks
 * the player past the forest enemy to the boss, then advances time with Host.Run or Play.Until and
 * asserts on positions, animator states, health and the restart script. ReachTheBoss and
 * WatchTheIntro build on each other, so most tests begin just after the intro cutscene has raised
 * and cleared its checkpoint. Fighter and BossDistance are getters, so each use reads the current
 * state rather than a value captured earlier.
 */
using UnityEngine;
using Xunit;

public class BossTests
{
    private static attackManager Fighter => Play.Get<attackManager>("Player");

    /// <summary>
    /// Positive while the boss stands right of the player, which is where it waits in these tests.
    /// </summary>
    private static float BossDistance => Play.Position("Boss").x - Play.Position("Player").x;

    /// <summary>
    /// Kills the enemy on the way, then walks on to x.
    /// </summary>
    private static void ReachTheBoss(float x)
    {
        Play.Start(2);
        Play.WalkTo(10);
        // 2.25 is the reach the attack tests use, so the single Mouse0 press brings the enemy's
        // health to 0, as in ForestTests.
        Play.Until(() => Play.Position("Enemy").x - Play.Position("Player").x <= 2.25f, 5);
        Play.Press(KeyCode.Mouse0);
        Play.WalkTo(x);
    }

    /// <summary>
    /// Into the cutscene's trigger, and through the cutscene to its checkpoint.
    /// </summary>
    private static void WatchTheIntro()
    {
        ReachTheBoss(29.1f);
        // 5.1 s covers the intro as traced in the cutscene test: dialogue at 1 s and 2.1 s, panel
        // closed by 4.1 s, boss turned and checkpoint raised by 4.6 s, and the flag cleared by 5.1
        // s.
        Host.Run(5.1f);
    }

    [Fact]
    public void TheBossArrivesAtItsSpawnOnce()
    {
        ReachTheBoss(24);
        // At x 24 the arrival trigger has not been crossed yet, so the boss still sits beyond x
        // 100.
        Assert.True(Play.Position("Boss").x > 100);
        Play.WalkTo(25.2f);
        Assert.InRange(Play.Position("Boss").x, 35.9f, 36);
        // Crossing x 25.2 places the boss at about 36 and disables the trigger, so the second
        // crossing below must not pull the boss back; after a second of movement it stands below
        // 35.5.
        Assert.False(Play.Get<BoxCollider2D>("BossArrival").enabled);
        Host.Run(1);
        Play.WalkTo(24);
        Play.WalkTo(25.2f);
        Assert.True(Play.Position("Boss").x < 35.5f);
    }

    [Fact]
    public void TheIntroCutsceneTypesItsDialogueTurnsTheBossAndSetsTheCheckpoint()
    {
        ReachTheBoss(29.1f);
        Assert.Contains("PlayerIn entered", Play.log.ToString());
        // Entering the cutscene trigger at 29.1 makes the boss wait and opens the panel before any
        // time passes.
        Assert.True(Play.Bool("Boss", "wait"));
        Assert.True(Play.Find("CutscenePanel").activeSelf);
        Assert.True(Play.Bool("CutscenePanel", "isOn"));
        Host.Run(1);
        Assert.Equal("Ты зашёл слишком далеко.", Play.Get<TMPro.TMP_Text>("CutsceneText").text);
        Host.Run(1.1f);
        Assert.StartsWith("Это", Play.Get<TMPro.TMP_Text>("CutsceneText").text);
        Host.Run(2);
        Assert.False(Play.Find("CutscenePanel").activeSelf);
        Assert.False(Play.Bool("CutscenePanel", "isOn"));
        Assert.Equal(180, Play.Find("Boss").transform.eulerAngles.y);
        Host.Run(0.5f);
        // The boss faces 180 while the panel closes and turns to 0 within the next half second,
        // the same moment the checkpoint flag is up.
        Assert.Equal(0, Play.Find("Boss").transform.eulerAngles.y);
        Assert.True(Play.Get<RestartLvl>("Game").checkpointsTrue);
        Host.Run(0.5f);
        // checkpointsTrue is raised for under half a second, and the player's health reads 200 at
        // that point.
        Assert.False(Play.Get<RestartLvl>("Game").checkpointsTrue);
        Assert.Equal(200, Fighter.currHealth);
        Host.Run(1);
        // 6.1 s after the trigger the boss stops waiting and the fight starts.
        Assert.False(Play.Bool("Boss", "wait"));
    }

    [Fact]
    public void TheBossDashesFromAfarStrikesInReachUnlessParriedAndBlocksBlows()
    {
        WatchTheIntro();
        Play.Until(() => Play.State("Boss") == "rangeAttack", 10);
        // The dash begins between 4 and 4.1 units away, and within 1.5 s of it the player drops to
        // 100, so an unparried dash costs 100 of the 200.
        Assert.InRange(Vector2.Distance(Play.Position("Boss"), Play.Position("Player")), 4, 4.1f);
        Play.Until(() => Fighter.currHealth == 100, 1.5f);

        Play.Until(() => Fighter.isParryWindowOpen, 10);
        Assert.Contains(Play.State("Boss"), new[] { "frontAttack", "upAttack" });
        float x = Play.Position("Boss").x;
        // E during the parry window stuns the boss at once and hides its aura; within a second the
        // boss is pushed back more than 0.5, and no health is lost.
        Play.Press(KeyCode.E);
        Assert.Equal("Stan", Play.State("Boss"));
        Assert.False(Play.Find("BossAura").activeSelf);
        Host.Run(1);
        Assert.True(Play.Position("Boss").x > x + 0.5f);
        Assert.Equal(100, Fighter.currHealth);

        Play.Until(() => BossDistance <= 2.25f, 5);
        Play.Press(KeyCode.Mouse0);
        // A blow in reach lowers bossHelth to 450 and sends the boss into Block.
        Assert.Equal(450, Play.Get<BossHelth>("Boss").bossHelth);
        Assert.Equal("Block", Play.State("Boss"));
    }

    /// <summary>
    /// The jump lands in the cutscene's trigger, which plays again: the boss waits and its dash stops short.
    /// </summary>
    [Fact]
    public void ADashCutShortHitsNoOneLater()
    {
        WatchTheIntro();
        // 4.3 units is just outside the dash's start distance of 4 to 4.1 from the earlier test,
        // so the jump comes before the dash.
        Play.Until(() => BossDistance <= 4.3f, 10);
        Play.Press(KeyCode.Space);
        Play.Until(() => Play.State("Boss") == "rangeAttack", 2);
        Play.Until(() => Play.State("Boss") == "wait", 1);
        // Standing 2.6 left of the stopped boss for half a second must leave health at 200: the
        // dash that was cut short deals no damage afterwards.
        Play.WalkTo(Play.Position("Boss").x - 2.6f);
        Host.Run(0.5f);
        Assert.Equal(200, Fighter.currHealth);
    }

    [Fact]
    public void TheBossDiesOnceAndItsCutsceneFreezesThePlayersHeightForThreeSeconds()
    {
        WatchTheIntro();
        // Worked through: 50 minus one blow is 0, which kills, and the second blow below takes the
        // count to -50, so each blow costs 50 and the count keeps falling after death.
        Play.Get<BossHelth>("Boss").bossHelth = 50;
        Play.Until(() => Play.State("Boss") == "rangeAttack", 10);
        Play.Until(() => BossDistance <= 2.25f, 5);
        Play.Press(KeyCode.Mouse0);
        Assert.Equal("AlreadyDead", Play.State("Boss"));
        // Death goes straight to AlreadyDead without the Block trigger.
        Assert.DoesNotContain("Block", Play.Get<Animator>("Boss").triggers);
        Rigidbody2D body = Play.Get<Rigidbody2D>("Player");
        Assert.Equal(RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation, body.constraints);
        Play.Press(KeyCode.Space);
        Host.Run(0.2f);
        // With Y frozen the jump does not lift the player, who stays at 0.5.
        Assert.Equal(0.5f, Play.Position("Player").y, 3);

        Host.Run(0.6f);
        Play.Press(KeyCode.Mouse0);
        Assert.Equal(-50, Play.Get<BossHelth>("Boss").bossHelth);
        Host.Run(2.2f);
        // After 0.2 + 0.6 + 2.2 = 3 s from the killing blow, only FreezeRotation remains.
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, body.constraints);
        Assert.Equal("AlreadyDead", Play.State("Boss"));
    }

    [Fact]
    public void DeathAfterTheCheckpointRestoresHealthAndPositionsInsteadOfReloading()
    {
        WatchTheIntro();
        Vector3 player = Play.Position("Player"), boss = Play.Position("Boss");
        // Positions are captured just after the checkpoint, and the player then stands still until
        // the boss kills them.
        Play.Until(() => Fighter.currHealth <= 0, 20);
        Assert.True(Play.Bool("Boss", "wait"));
        Assert.False(Play.Get<MainRun>("Player").noDie);
        Host.Run(1.05f);
        // 1.05 s after death the screen is black and both health values are restored: boss 300,
        // player 100.
        Assert.True(Play.Bool("Screen", "Black"));
        Assert.Equal(300, Play.Get<BossHelth>("Boss").bossHelth);
        Assert.Equal(100, Fighter.currHealth);
        Host.Run(2);
        // Two seconds later both are back where they stood after the intro.
        Assert.Equal(player, Play.Position("Player"));
        Assert.Equal(boss, Play.Position("Boss"));
        Host.Run(2);
        Assert.False(Play.Bool("Screen", "Black"));
        Assert.False(Play.Get<MainRun>("Player").noDie);
        Host.Run(1);
        // noDie stays false while the screen clears and turns true a second later, and the single
        // loaded scene shows the level was not reloaded.
        Assert.True(Play.Get<MainRun>("Player").noDie);
        Assert.Single(Play.loaded);
    }
}
