/*
 * Covers the forest part of the level through the Play and Host helpers: each test calls
 * Play.Start(2), moves the player with Play.WalkTo, Input.horizontal or Play.Press, advances time
 * with Host.Run, Host.Frame or Play.Until, and then checks positions, animator states, health and
 * component flags. MeetTheEnemy is shared by the fight tests and returns as soon as the enemy
 * comes within the given distance, so whether the following attack or parry lands depends on that
 * distance. EnemyDistance and Fighter are getters and read the current state on each use.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ForestTests
{
    /// <summary>
    /// Positive while the enemy stands right of the player, as it does here, with the enemy near x
    /// 14 and the player coming from the left.
    /// </summary>
    private static float EnemyDistance => Play.Position("Enemy").x - Play.Position("Player").x;

    private static attackManager Fighter => Play.Get<attackManager>("Player");

    /// <summary>
    /// Into the enemy's zone, outside the bush, then waits for the enemy to come within dx.
    /// </summary>
    private static void MeetTheEnemy(float dx)
    {
        Play.Start(2);
        Play.WalkTo(10);
        Play.Until(() => EnemyDistance <= dx, 5);
    }

    [Fact]
    public void ThePlayerRunsTurnsAndJumpsOnlyFromTheGround()
    {
        Play.Start(2);
        Input.horizontal = 1;
        Host.Run(1);
        Assert.Equal(3, Play.Position("Player").x, 1);
        // Running right reports a y angle of 180 and running left 0, and one frame after the input
        // flips is enough for the turn.
        Assert.Equal(180, Play.Find("Player").transform.eulerAngles.y);
        Assert.True(Play.Bool("Player", "isRunning"));
        Input.horizontal = -1;
        Host.Frame();
        Assert.Equal(0, Play.Find("Player").transform.eulerAngles.y);
        Input.horizontal = 0;

        Play.Press(KeyCode.Space);
        Host.Run(0.3f);
        Assert.True(Play.Bool("Player", "jump"));
        Assert.False(Play.Bool("Player", "isRunning"));
        float rising = Play.Get<Rigidbody2D>("Player").velocity.y;
        Play.Press(KeyCode.Space);
        // A second Space while still airborne must not add a jump: the vertical speed keeps
        // falling below the value read 0.3 s in.
        Assert.True(Play.Get<Rigidbody2D>("Player").velocity.y < rising);
        Host.Run(2);
        // Two seconds later the player is back at height 0.5 and the jump flag is cleared.
        Assert.Equal(0.5f, Play.Position("Player").y, 3);
        Assert.False(Play.Bool("Player", "jump"));
    }

    [Fact]
    public void AnAttackHitsTheEnemyInReachForFiftyShakesTheCameraAndShowsTheSlash()
    {
        MeetTheEnemy(2.25f);
        Play.Press(KeyCode.Mouse0);
        // One blow from 2.25 away leaves the enemy at 0.
        Assert.Equal(0, Play.Get<enemyFight>("Enemy").currHealth);
        Assert.Equal(5, Play.Get<Cinemachine.CinemachineBasicMultiChannelPerlin>("CM vcam").m_AmplitudeGain);
        Assert.True(Play.Find("Slash").activeSelf);
        Host.Run(0.12f);
        // The camera shake of amplitude 5 is gone within 0.12 s, and the slash hides within a
        // further 0.2 s.
        Assert.Equal(0, Play.Get<Cinemachine.CinemachineBasicMultiChannelPerlin>("CM vcam").m_AmplitudeGain);
        Host.Run(0.2f);
        Assert.False(Play.Find("Slash").activeSelf);
    }

    [Fact]
    public void WithADirectionHeldTheFrontAttackReachesFarther()
    {
        MeetTheEnemy(2.8f);
        Input.horizontal = 1;
        // With right held, the same click becomes frontAttack_trigger and still kills from 2.8
        // away, beyond the 2.25 used for the plain attack.
        Play.Press(KeyCode.Mouse0);
        Assert.Equal("frontAttack_trigger", Play.State("Player"));
        Assert.Equal(0, Play.Get<enemyFight>("Enemy").currHealth);
    }

    [Fact]
    public void TheCooldownHoldsASecondClick()
    {
        Play.Start(2);
        Play.Press(KeyCode.Mouse0);
        Assert.Equal("attack_trigger", Play.State("Player"));
        Host.Run(0.4f);
        // A click 0.4 s after the first is ignored and one 0.8 s after it goes through, so the
        // cooldown ends somewhere between the two.
        Play.Press(KeyCode.Mouse0);
        Assert.Equal("Idle", Play.State("Player"));
        Host.Run(0.4f);
        Play.Press(KeyCode.Mouse0);
        Assert.Equal("attack_trigger", Play.State("Player"));
    }

    [Fact]
    public void TheEnemyWaitsThenChasesFacingThePlayerAndItsBlowLandsUnparried()
    {
        Play.Start(2);
        Play.WalkTo(7.4f);
        Host.Run(1);
        // At x 7.4 the enemy stays at its spot at 14 for a full second; only once the player is at
        // x 10 does it move.
        Assert.Equal(14, Play.Position("Enemy").x);
        Play.WalkTo(10);
        Host.Run(0.5f);
        Assert.True(Play.Position("Enemy").x < 14);
        // The attack point lies left of the enemy, on the player's side, so the enemy faces the
        // player.
        Assert.True(Play.Get<EnemyChase>("Enemy").attackPoint.position.x < Play.Position("Enemy").x);
        Assert.True(Play.Bool("Enemy", "isRunning"));
        Play.Until(() => Fighter.isParryWindowOpen, 3);
        Assert.Equal(100, Fighter.currHealth);
        Host.Run(0.6f);
        // Without a parry the player goes from 100 to 0 within 0.6 s of the window opening, so one
        // enemy blow takes all of it.
        Assert.Equal(0, Fighter.currHealth);
    }

    [Fact]
    public void AParryInsideTheWindowStunsTheEnemyAndSavesTheBlow()
    {
        MeetTheEnemy(3);
        Play.Press(KeyCode.E);
        // E pressed before the window opens does not count as a parry.
        Assert.False(Play.Get<EnemyChase>("Enemy").succsesParry);
        Play.Until(() => Play.State("Enemy") == "TriggerAttack", 3);
        Assert.True(Fighter.isParryWindowOpen);
        float x = Play.Position("Enemy").x;
        Play.Press(KeyCode.E);
        Assert.Equal("Stan", Play.State("Enemy"));
        Assert.False(Play.Get<EnemyChase>("Enemy").canAttack);
        Host.Run(0.7f);
        Assert.False(Fighter.isParryWindowOpen);
        // Within 0.7 s the window has closed, the stunned enemy has been pushed more than 0.5
        // away, and the player keeps 100.
        Assert.True(Play.Position("Enemy").x > x + 0.5f);
        Assert.Equal(100, Fighter.currHealth);
        Host.Run(1.3f);
        // canAttack comes back within 2 s of the parry.
        Assert.True(Play.Get<EnemyChase>("Enemy").canAttack);
    }

    [Fact]
    public void ADeadEnemyStopsKeepsItsAnimatorAndIsLeftAlone()
    {
        MeetTheEnemy(2.25f);
        Play.Press(KeyCode.Mouse0);
        Assert.Equal("isDead", Play.State("Enemy"));
        Host.Run(0.1f);
        GameObject enemy = Play.Find("Enemy");
        // A tenth of a second after death, every Behaviour except the Animator is disabled and the
        // body is no longer simulated.
        Assert.All(enemy.GetComponents<Behaviour>(), b => Assert.Equal(b is Animator, b.enabled));
        Assert.False(enemy.GetComponent<Rigidbody2D>().simulated);
        Host.Run(1);
        Assert.Equal("isDead", Play.State("Enemy"));
        Assert.Equal(100, Fighter.currHealth);
        Play.Press(KeyCode.Mouse0);
        Play.Press(KeyCode.E);
        // Later clicks and parries change nothing: health stays 0 and the state stays isDead.
        Assert.Equal(0, Play.Get<enemyFight>("Enemy").currHealth);
        Assert.Equal("isDead", Play.State("Enemy"));
    }

    [Fact]
    public void HidingInTheBushKeepsTheEnemyFromRunningAtThePlayer()
    {
        Play.Start(2);
        Play.WalkTo(7);
        Assert.True(Play.Get<CoverTrigger>("Bush").isInCover);
        Play.Press(KeyCode.E);
        // E inside the bush hides the player, shown by the bush's alpha dropping to 0.5.
        Assert.Equal(0.5f, Play.Get<SpriteRenderer>("Bush").color.a);
        Play.WalkTo(8.2f);
        Host.Run(1);
        Assert.True(Play.Get<EnemyCheck>("Enemy").isChasing);
        Assert.Equal(14, Play.Position("Enemy").x);
        // At 8.2 the enemy is chasing, yet it stays at 14 and does not run while the player is
        // hidden.
        Assert.False(Play.Bool("Enemy", "isRunning"));

        Play.Press(KeyCode.E);
        Assert.Equal(1, Play.Get<SpriteRenderer>("Bush").color.a);
        Host.Run(0.5f);
        // Leaving hiding with E sets alpha back to 1, and the enemy moves off 14 within half a
        // second.
        Assert.True(Play.Position("Enemy").x < 14);

        Play.Press(KeyCode.E);
        Assert.False(Play.Get<EnemyChase>("Enemy").IsVis);
        Play.WalkTo(6);
        // Walking out to 6 while hidden ends the cover: the player is visible again, the chase
        // stops and the bush is opaque.
        Assert.True(Play.Get<EnemyChase>("Enemy").IsVis);
        Assert.False(Play.Get<CoverTrigger>("Bush").isInCover);
        Assert.False(Play.Get<EnemyCheck>("Enemy").isChasing);
        Assert.Equal(1, Play.Get<SpriteRenderer>("Bush").color.a);
    }

    [Fact]
    public void TheStealthGuardChasesInsideItsZoneAndHits()
    {
        Play.Start(2);
        Play.WalkTo(-6.2f);
        Host.Run(0.5f);
        // At -6.2 the guard stays at -10; at -6.8 it leaves that spot, faces right (180) and kills
        // the player within 3 s.
        Assert.Equal(-10, Play.Position("Guard").x);
        Play.WalkTo(-6.8f);
        Play.Until(() => Fighter.currHealth == 0, 3);
        Assert.True(Play.Position("Guard").x > -10);
        Assert.Equal(180, Play.Find("Guard").transform.eulerAngles.y);
    }

    [Fact]
    public void DeathLocksInputMakesTheBossWaitAndReloadsLevel2ThreeSecondsLater()
    {
        Play.Start(2);
        Play.WalkTo(-6.8f);
        Play.Until(() => Fighter.currHealth <= 0, 3);
        // At death the player moves left, gets the Death trigger, and the boss is set to wait.
        Assert.True(Play.Get<Rigidbody2D>("Player").velocity.x < 0);
        Assert.Contains("Death", Play.Get<Animator>("Player").triggers);
        Assert.True(Play.Bool("Boss", "wait"));
        Input.horizontal = 1;
        Host.Run(2.9f);
        // Holding right for 2.9 s does not move the player right of -6.8, so input is locked.
        Assert.True(Play.Position("Player").x < -6.8f);
        Assert.Single(Play.loaded);
        Host.Run(0.1f);
        // At 3 s Level2 is loaded a second time and timeScale is back to 1.
        Assert.Equal(new[] { "Level2", "Level2" }, Play.loaded);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheCorpseKeepsItsDeadPose()
    {
        Play.Start(2);
        // The corpse has its AlreadyDead flag from the start.
        Assert.True(Play.Bool("Corpse", "AlreadyDead"));
    }
}
