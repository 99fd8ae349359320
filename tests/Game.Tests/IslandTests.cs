/*
 * Exercises the island scene: the pirate rocket's movement, sword, absorb and special move, plus
 * the enemy ship, Punch Man, Bow Man, the door, the fading palm and height-based sorting. Strike,
 * InSight and MakeGhost are shared setups built from the same Place and Run steps the tests use.
 * MakeGhost calls Load itself, so calling it after a test's own Load starts the scene over. Player
 * and Enemy call Get on each access.
 */
using System.Linq;
using Characters.Enemy;
using Characters.Rocket;
using Gameplay;
using UnityEngine;
using Xunit;
using static Scene;

public class IslandTests
{
    const string Rocket = "Rocket - Pirate", Ship = "Enemy Ship";

    static FSMRocketController Player => Get<FSMRocketController>(Rocket);
    static GeneralEnemyController Enemy => Get<GeneralEnemyController>(Ship);

    /// <summary>Swings the sword with the enemy put beside the rocket, then takes the enemy away again.</summary>
    static void Strike(string enemy = Ship)
    {
        Vector3 p = Find(Rocket).transform.position;
        // The enemy is parked 20 units away while C starts the sword, so it can't touch the rocket
        // before the swing is live.
        Place(enemy, p.x + 20, p.y);
        Run("1 C", "2");
        // It is then moved to 0.9 units along +x for two frames, where the swing hits it.
        Place(enemy, p.x + 0.9f, p.y);
        Run("2");
        // A hit may destroy the enemy, so it is moved away only if it still exists. The 60 frames
        // that follow let invincibility and the sword cooldown run out before the next strike.
        if (Find(enemy) != null) Place(enemy, p.x + 20, p.y);
        Run("60");
    }

    /// <summary>Puts the rocket in sight of an enemy: that far along the axis the enemy faces.</summary>
    static void InSight(string enemy, float distance)
    {
        Animator a = Get<Animator>(enemy);
        // The enemy's facing comes from its animator's Look X and Look Y floats.
        Vector2 look = new Vector2(a.GetFloat("Look X"), a.GetFloat("Look Y"));
        // Snaps the facing to its larger axis, with a tie going to y. For example, look (0.3,
        // -0.8) gives axis (0, -1), so a distance of 3 puts the rocket 3 units below the enemy. A
        // zero facing gives axis (0, 0) and places the rocket on the enemy.
        Vector2 axis = Mathf.Abs(look.x) > Mathf.Abs(look.y) ? new Vector2(System.Math.Sign(look.x), 0) : new Vector2(0, System.Math.Sign(look.y));
        Vector2 p = Find(enemy).transform.position;
        Place(Rocket, p.x + axis.x * distance, p.y + axis.y * distance);
    }

    static void MakeGhost()
    {
        Load("island");
        // Two strikes leave the ship at 1 health and yellow, the state the sword test checks
        // before destruction.
        Strike();
        Strike();
        // Q starts absorbing and the ship is then put in reach. Within 200 frames the rocket must
        // return to Idle, holding the ship as a ghost.
        Run("1 Q", "2");
        Vector3 p = Find(Rocket).transform.position;
        Place(Ship, p.x + 0.9f, p.y);
        Run("2");
        Assert.True(Until(() => State(Rocket) == "Idle", 200));
    }

    [Fact]
    public void ArrowsMoveTheRocketAndItKeepsItsLastFacing()
    {
        Load("island");
        // Holding up for twenty frames moves the rocket above y = 1 in Move. Once released it is
        // Idle but keeps facing (0, 1), as the animator's Look Y shows.
        Run("20 Vertical=1");
        Assert.Equal("Move", State(Rocket));
        Assert.True(Find(Rocket).transform.position.y > 1);
        Run("20");
        Assert.Equal("Idle", State(Rocket));
        Assert.Equal(new Vector2(0, 1), Player.lookDirection);
        Assert.Equal(1, Get<Animator>(Rocket).GetFloat("Look Y"));
    }

    [Fact]
    public void SwordHitsTakeAtkOffTheShipUntilItIsAbsorbableThenDestroyed()
    {
        Load("island");
        // With the factor set to 2, the sword cooldown is expected to cut speed from 4 to 2 until
        // it ends.
        Player.cooldownSpeedDecreaseFactor = 2;
        Run("1 C", "2");
        Assert.Equal("Sword", State(Rocket));
        // The ship placed on the live sword drops to 3 health, turns invincible and is tinted red.
        Place(Ship, 0.9f, 0);
        Run("1");
        Assert.Equal(3, Enemy.health);
        Assert.True(Enemy.isInvincible);
        Assert.Equal(Color.red, Get<SpriteRenderer>(Ship).color);
        // Twenty frames on, the rocket is grey and at half speed while its sword cools down.
        Run("20");
        Assert.Equal(Color.grey, Get<SpriteRenderer>(Rocket).color);
        Assert.Equal(2, Player.speed);
        // Sixty frames with the ship out of reach end both the ship's invincibility and the
        // rocket's cooldown.
        Place(Ship, 20, 0);
        Run("60");
        Assert.False(Enemy.isInvincible);
        Assert.Equal(Color.white, Get<SpriteRenderer>(Rocket).color);
        Assert.Equal(4, Player.speed);
        // Further strikes bring the ship to 1 health and yellow, and the next strike destroys it.
        Strike();
        Assert.Equal(1, Enemy.health);
        Assert.Equal(Color.yellow, Get<SpriteRenderer>(Ship).color);
        Strike();
        Assert.Null(Find(Ship));
    }

    [Fact]
    public void AbsorbingTheWeakShipMakesAGhostThatTrailsAndFades()
    {
        MakeGhost();
        GameObject ghost = Find(Ship);
        // An absorbState of 1 marks a held ghost. The ghost has lost its body, collider, sorter
        // and controller, so physics, sorting and enemy logic no longer act on it.
        Assert.Equal(1, Player.absorbState);
        Assert.Null(ghost.GetComponent<Rigidbody2D>());
        Assert.Null(ghost.GetComponent<BoxCollider2D>());
        Assert.Null(ghost.GetComponent<SpriteSorter>());
        Assert.Null(ghost.GetComponent<GeneralEnemyController>());
        Run("1");
        Vector3 rocket = Find(Rocket).transform.position;
        // The ghost trails 1.5 units behind along the rocket's x facing and is drawn white at 0.6
        // alpha.
        Assert.Equal(rocket.x - 1.5f * Player.lookDirection.x, ghost.transform.position.x, 3);
        Assert.Equal(new Color(1, 1, 1, 0.6f), ghost.GetComponent<SpriteRenderer>().color);
        // As absorbTimer counts down, the ghost's green channel first matches yellow (by 9.9) and
        // then matches red (about 25 frames after 4.9). After that the ghost is destroyed, DONE
        // ABSORB is logged and absorbState returns to 0.
        Assert.True(Until(() => Player.absorbTimer <= 9.9f, 1000));
        Assert.Equal(Color.yellow.g, ghost.GetComponent<SpriteRenderer>().color.g);
        Assert.True(Until(() => Player.absorbTimer <= 4.9f, 1000));
        Run("25");
        Assert.Equal(Color.red.g, ghost.GetComponent<SpriteRenderer>().color.g);
        Assert.True(Until(() => Find(Ship) == null, 400));
        Assert.True(Logged("DONE ABSORB"));
        Assert.Equal(0, Player.absorbState);
    }

    [Fact]
    public void AnAbsorbingRocketSpinsThroughItsColours()
    {
        Load("island");
        // Q with no enemy in reach still starts absorbing. After 30 frames the tint is pure red,
        // and isAbsorbing clears once the rocket is Idle again.
        Run("1 Q", "2");
        Assert.Equal("Absorb", State(Rocket));
        Assert.True(Player.isAbsorbing);
        Run("30");
        Assert.Equal(new Color(1, 0, 0), Get<SpriteRenderer>(Rocket).color);
        Assert.True(Until(() => State(Rocket) == "Idle", 100));
        Assert.False(Player.isAbsorbing);
    }

    [Fact]
    public void AbsorbDestroysTheEnemyWhenAGhostIsHeldOrItHasNoState()
    {
        Load("island");
        // absorb called directly with 0 destroys Bow Man and leaves absorbState at 0. Called with
        // 1 while a ghost is held, it destroys Punch Man and keeps the ghost.
        Player.absorb(0, Find("Bow Man"));
        Run("1");
        Assert.Null(Find("Bow Man"));
        Assert.Equal(0, Player.absorbState);
        MakeGhost();
        Player.absorb(1, Find("Punch Man"));
        Run("1");
        Assert.Null(Find("Punch Man"));
        Assert.NotNull(Find(Ship));
    }

    [Fact]
    public void StoneBodyFreezesTheRocketForTenSecondsWithTheGhostOnIt()
    {
        MakeGhost();
        // Q while holding a ghost starts the special: the rocket is frozen and invincible with the
        // ghost on it. Within 600 frames it logs Special done and clears those flags.
        Run("1 Q", "2");
        Assert.Equal("Special", State(Rocket));
        Assert.False(Player.canMove);
        Assert.True(Player.isInvincible);
        Assert.True(Player.specialActive);
        Assert.True(Player.specialTimer < 10);
        Assert.Equal(Find(Rocket).transform.position, Find(Ship).transform.position);
        Assert.True(Until(() => State(Rocket) == "Idle", 600));
        Assert.True(Logged("Special done"));
        Assert.True(Player.canMove);
        Assert.False(Player.isInvincible);
        Assert.False(Player.specialActive);
    }

    [Fact]
    public void TheShipHurtsARocketThatIsNotAttacking()
    {
        Load("island");
        // The ship 1.3 units away reaches the idle rocket within 50 frames. It takes 1 of 10
        // health, and a log line ending in "] 9" records it.
        Place(Ship, 1.3f, 0);
        Assert.True(Until(() => State(Rocket) == "Hurt", 50));
        Assert.Equal(9, Player.currentHealth);
        Assert.True(Logged("] 9"));
        Assert.True(Player.isInvincible);
        // Knockback carries the rocket into negative x, away from the ship. Thirty frames later
        // the rocket is Idle, no longer invincible and white again.
        Run("3");
        Assert.True(Find(Rocket).transform.position.x < 0);
        Run("30");
        Assert.Equal("Idle", State(Rocket));
        Assert.False(Player.isInvincible);
        Assert.Equal(Color.white, Get<SpriteRenderer>(Rocket).color);
    }

    [Fact]
    public void TheShipChasesInRangeAndBendsAwayFromObstacles()
    {
        Load("island");
        // The rock at (4, 0.5) lies in the ship's path. The ship must get past x = 4.5 while
        // dipping below y = -0.05, bending under the rock.
        Place(Ship, 5, 0);
        Place("Rock", 4, 0.5f);
        Run("20");
        Vector3 p = Find(Ship).transform.position;
        Assert.True(p.x < 4.5f);
        Assert.True(p.y < -0.05f);
    }

    [Fact]
    public void TheShipStaysStillOutOfRangeOrWhileTheRocketIsInvincible()
    {
        Load("island");
        Run("20");
        // At (10, 0) the ship is out of range and stays exactly put. At (5, 0) it also holds still
        // while the rocket is invincible.
        Assert.Equal(new Vector3(10, 0), Find(Ship).transform.position);
        Place(Ship, 5, 0);
        Player.isInvincible = true;
        Run("20");
        Assert.Equal(new Vector3(5, 0), Find(Ship).transform.position);

        Find("Rock").tag = "Untagged";
        // The clone at (-10, 10) is out of range, so it must not move even once invincibility is
        // off.
        GameObject clear = Object.Instantiate(Find(Ship), new Vector3(-10, 10), Quaternion.identity);
        Player.isInvincible = false;
        Run("20");
        Assert.Equal(new Vector3(-10, 10), clear.transform.position);
    }

    [Fact]
    public void AHitShipIsKnockedAlongTheRocketsFacing()
    {
        Load("island");
        // Five frames of up input face the rocket up before the swing. The ship, hit 0.9 above,
        // must be pushed more than 0.3 further along +y.
        Run("1 Vertical=1", "5", "1 C", "2");
        Place(Ship, 0, 0.9f);
        Run("1");
        Vector3 hit = Find(Ship).transform.position;
        Run("10");
        Assert.True(Enemy.isInvincible);
        Assert.True(Find(Ship).transform.position.y > hit.y + 0.3f);
    }

    [Fact]
    public void PunchManChasesPunchesAndDiesToTheSword()
    {
        Load("island");
        var punch = Get<EnemyController>("Punch Man");
        Vector3 start = Find("Punch Man").transform.position;
        // Punch Man wanders off its start within ten frames. Put 3 units in sight, it targets the
        // rocket within two frames and punches it to 7 health.
        Run("10");
        Assert.NotEqual(start, Find("Punch Man").transform.position);
        InSight("Punch Man", 3);
        Assert.True(Until(() => punch.target != null, 2));
        Assert.True(Until(() => State(Rocket) == "Hurt", 500));
        Assert.Equal(7, Player.currentHealth);
        // canAttack must drop after the punch and come back within 30 frames each, which marks a
        // cooldown.
        Assert.True(Until(() => !punch.canAttack, 30));
        Assert.True(Until(() => punch.canAttack, 30));

        // The Strike steps are written out here so Hurt and invincibility can be checked between
        // the hit and the recovery frames.
        Run("40");
        Vector3 p = Find(Rocket).transform.position;
        Place("Punch Man", p.x + 20, p.y);
        Run("1 C", "2");
        Place("Punch Man", p.x + 0.9f, p.y);
        Run("2");
        Assert.Equal("Hurt", State("Punch Man"));
        Assert.True(punch.isInvincible);
        Run("60");
        // A second strike kills Punch Man within 100 frames.
        Strike("Punch Man");
        Assert.True(Until(() => Find("Punch Man") == null, 100));
    }

    [Fact]
    public void BowManLinesUpAndItsArrowHurtsTheRocket()
    {
        Load("island");
        // Six units along Bow Man's facing, the rocket draws an arrow that costs 2 health. One
        // frame after the hit no arrow remains.
        Run("2");
        InSight("Bow Man", 6);
        Assert.True(Until(() => Count("Arrow(Clone)") > 0, 300));
        Assert.True(Until(() => Player.currentHealth < 10, 300));
        Assert.Equal(8, Player.currentHealth);
        Run("1");
        Assert.Equal(0, Count("Arrow(Clone)"));

        Assert.True(Until(() => State("Bow Man") == "Chase", 300));
        // Both bodies are made static so collisions can't shift them. The rocket is then placed
        // off both of the archer's axes at (3, 4), and the archer must still reach Aim and then
        // Shot.
        Get<Rigidbody2D>("Bow Man").bodyType = Get<Rigidbody2D>(Rocket).bodyType = RigidbodyType2D.Static;
        Vector3 archer = Find("Bow Man").transform.position;
        Place(Rocket, archer.x + 3, archer.y + 4);
        Assert.True(Until(() => State("Bow Man") == "Aim", 300));
        Assert.True(Until(() => State("Bow Man") == "Shot", 160));
    }

    [Fact]
    public void TheDoorLoadsTheVillage()
    {
        Load("island");
        // Walking down from (4, -4.5) reaches the door. The village then replaces the island, so
        // the real rocket exists and the pirate one is gone.
        Place(Rocket, 4, -4.5f);
        Run("30 Vertical=-1");
        Assert.NotNull(Find("Rocket - Real"));
        Assert.Null(Find(Rocket));
    }

    [Fact]
    public void ThePalmFadesWhileTheRocketIsUnderIt()
    {
        Load("island");
        // The palm lists itself in Instances. With the rocket under it at (-4, 3) its alpha is
        // 0.3, and at (-4, 0) it is back to 1.
        Assert.Contains(Get<FadingSprite>("Palm"), FadingSprite.Instances);
        Place(Rocket, -4, 3);
        Run("2");
        Assert.Equal(0.3f, Get<SpriteRenderer>("Palm").color.a);
        Place(Rocket, -4, 0);
        Run("2");
        Assert.Equal(1, Get<SpriteRenderer>("Palm").color.a);
    }

    [Fact]
    public void DisablingTrackedSpritesOutOfOrderLeavesOnlyTheEnabledOnes()
    {
        Load("island");
        FadingSprite palm = Get<FadingSprite>("Palm");
        // Disabling the palm and then clone b, not in the order they were added, must leave only
        // clone a listed.
        FadingSprite a = Object.Instantiate(palm, palm.transform.position, Quaternion.identity), b = Object.Instantiate(palm, palm.transform.position, Quaternion.identity);
        palm.enabled = false;
        b.enabled = false;
        Assert.Equal(new[] { a }, FadingSprite.Instances);
    }

    [Fact]
    public void SortingOrderFollowsTheHeight()
    {
        Load("island");
        // At y = 3.7 the order is 496 and at y = -2.5 it is 502, so sprites higher up sort lower
        // and draw behind.
        Place(Rocket, 0, 3.7f);
        Run("1");
        Assert.Equal(496, Get<SpriteRenderer>(Rocket).sortingOrder);
        Place(Rocket, 0, -2.5f);
        Run("1");
        Assert.Equal(502, Get<SpriteRenderer>(Rocket).sortingOrder);
    }
}
