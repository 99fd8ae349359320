/*
 * Checks the ocean scene: wind bubbles, the player ship's thrust, turning, burst and sail, its
 * cannons, the enemy ship's states and damage sprites, and a wheel-steered boat. Several tests
 * Load more than once to compare runs with and without an input. ShipBody, Forward and Enemy call
 * the lookups afresh each time, so they resolve in the new scene. Forward is the velocity's
 * component along the ship's up axis, so it measures headway whatever the heading.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class OceanTests
{
    static Rigidbody2D ShipBody => Get<Rigidbody2D>("Ship");
    static float Forward => Vector2.Dot(ShipBody.velocity, Find("Ship").transform.up);
    static EnemyShipController Enemy => Get<EnemyShipController>("Enemy Ship");

    [Fact]
    public void BubblesAppearUpwindDriftWithTheWindAndAreReplaced()
    {
        Load("ocean");
        Assert.InRange(OceanicWorld.wind.x, -500, 500);
        Assert.InRange(OceanicWorld.wind.y, -500, 500);
        var seen = new HashSet<GameObject>();
        // Over 300 frames, each new bubble must first appear upwind of the ship and then keep
        // moving with the wind. airCount must equal the live count and stay from 0 to 5.
        for (int i = 0; i < 300; i++)
        {
            Run("1");
            Vector3 ship = Find("Ship").transform.position;
            foreach (GameObject bubble in Host.Objects.Where(g => g.name == "Air(Clone)"))
            {
                if (seen.Add(bubble)) Assert.True(Vector2.Dot(bubble.transform.position - ship, OceanicWorld.wind) < 0);
                Assert.True(Vector2.Dot(bubble.GetComponent<Rigidbody2D>().velocity, OceanicWorld.wind) > 0);
            }
            Assert.Equal(OceanicWorld.airCount, Count("Air(Clone)"));
            Assert.InRange(OceanicWorld.airCount, 0, 5);
        }
        // More than five distinct bubbles over the run shows that old ones are replaced.
        Assert.True(seen.Count > 5);
    }

    [Fact]
    public void TheWindPushesAndTurnsTheShipAndUpThrustsWithItsSound()
    {
        Load("ocean");
        // After 50 idle frames the wind has pushed the ship downwind. Its spin has the same sign
        // as the angle from its heading to the wind, and the sound is silent.
        Run("50");
        Assert.True(Vector2.Dot(ShipBody.velocity, OceanicWorld.wind) > 0);
        Assert.Equal(System.Math.Sign(Vector2.SignedAngle(Find("Ship").transform.up, OceanicWorld.wind)), System.Math.Sign(ShipBody.angularVelocity));
        Assert.False(Get<AudioSource>("Ship").isPlaying);
        float drift = Forward;
        // A fresh load with up held for the same 50 frames must beat the drift by more than 1
        // along the heading and start the sound.
        Load("ocean");
        Run("50 Vertical=1");
        Assert.True(Forward > drift + 1);
        Assert.True(Get<AudioSource>("Ship").isPlaying);
    }

    [Fact]
    public void LeftAndRightTurnTheShipAndSpaceTurnsHarder()
    {
        Load("ocean");
        // Three fresh runs: straight, right, and right with Space. Right lowers angular velocity
        // by over 5 and Space by over 5 more; in Unity 2D negative means clockwise.
        Run("20 Vertical=1");
        float straight = ShipBody.angularVelocity;
        Load("ocean");
        Run("20 Vertical=1 Horizontal=1");
        float turned = ShipBody.angularVelocity;
        Load("ocean");
        Run("20 Vertical=1 Horizontal=1 Space");
        Assert.True(turned < straight - 5);
        Assert.True(ShipBody.angularVelocity < turned - 5);

        // Letting Space go starts its cooldown: held again at once, it turns no harder.
        float Again(string last) { Load("ocean"); Run("20 Vertical=1 Horizontal=1 Space", "1 Vertical=1", last); return ShipBody.angularVelocity; }
        // Each call to Again builds its own scene. Because the turns are negative, this checks
        // that holding Space again turns no more than 5 harder than not holding it.
        Assert.True(Again("20 Vertical=1 Horizontal=1 Space") > Again("20 Vertical=1 Horizontal=1") - 5);
    }

    [Fact]
    public void RightShiftBurstsOnceInFifteenSeconds()
    {
        Load("ocean");
        float before = Forward;
        // RightShift adds over 20 to headway in one frame. A second press 100 frames later adds
        // under 5, because the burst is still cooling down.
        Run("1 Vertical=1 RightShift");
        Assert.True(Forward > before + 20);
        Run("100");
        before = Forward;
        Run("1 Vertical=1 RightShift");
        Assert.True(Forward < before + 5);
    }

    [Fact]
    public void TheSailSwingsScalesFreezesAndPushesTheShip()
    {
        Load("ocean");
        // Disabling the Sail component gives a baseline. With it enabled, the velocity after the
        // same 20 frames must differ by over 0.1.
        Get<Sail>("Sail").enabled = false;
        Run("20");
        Vector2 without = ShipBody.velocity;
        Load("ocean");
        Run("20");
        Assert.True((ShipBody.velocity - without).magnitude > 0.1f);

        // A scroll of 2 sets sailScale to 300 and right input swings the sail clockwise. Space
        // freezes its rotation, and the windflag lines up with the wind to within 1 degree.
        Run("1 scroll=2");
        Assert.Equal(300, Get<Sail>("Sail").sailScale);
        Run("10 Horizontal=1");
        Assert.True(Get<Rigidbody2D>("Sail").angularVelocity < -10);
        Run("1 Space");
        Assert.True(Get<Rigidbody2D>("Sail").freezeRotation);
        Run("2");
        Assert.Equal(0, Vector2.Angle(Find("Windflag").transform.right, OceanicWorld.wind), 1);
    }

    [Fact]
    public void ABubbleInASailColliderPushesTheShip()
    {
        // Holds the first bubble on the right sail collider (offset 0) or 2 units to its right for
        // ten frames, re-placing it each frame against its drift, then returns the ship's
        // velocity. Only the bubble inside the collider may push.
        Vector2 Pushed(float outside)
        {
            Load("ocean");
            Assert.True(Until(() => Count("Air(Clone)") > 0, 10));
            GameObject bubble = Find("Air(Clone)");
            for (int i = 0; i < 10; i++)
            {
                bubble.transform.position = Find("Sail Right").transform.position + new Vector3(outside, 0);
                Run("1");
            }
            return ShipBody.velocity;
        }
        Assert.True((Pushed(0) - Pushed(2)).magnitude > 0.1f);
    }

    [Fact]
    public void EachCannonFiresOnItsKeyAndGreysWhileReloading()
    {
        Load("ocean");
        Vector3 up = Find("Ship").transform.up, right = Find("Ship").transform.right;
        // Each key fires along one ship axis: Space forward, E along -right and Q along right. The
        // newest ball must move over 10 along that axis, and its cannon greys while reloading.
        foreach (var (key, cannon, along) in new[] { ("Space", "Front Cannon", up), ("E", "Left Cannon", -right), ("Q", "Right Cannon", right) })
        {
            Run("1 " + key);
            GameObject ball = Host.Objects.Last(g => g.name == "Cannonball(Clone)");
            Run("1");
            Assert.True(Vector2.Dot(ball.GetComponent<Rigidbody2D>().velocity, along) > 10);
            Assert.Equal(Color.gray, Get<SpriteRenderer>(cannon).color);
        }
        // Sixty frames later the front cannon is white again and every ball has been destroyed and
        // logged.
        Run("60");
        Assert.Equal(Color.white, Get<SpriteRenderer>("Front Cannon").color);
        Assert.True(Logged("Destroyed Cannonball"));
        Assert.Equal(0, Count("Cannonball(Clone)"));
    }

    [Fact]
    public void ABallHittingTheEnemyShipDamagesItAndExplodes()
    {
        Load("ocean");
        Transform ship = Find("Ship").transform;
        // Five units off the ship's right side is where the Q cannon's ball lands. The hit drops
        // the enemy to 16 and shows damage 1, and the ball plays Boom with its sound before being
        // removed.
        Vector3 target = ship.position + ship.right * 5;
        Place("Enemy Ship", target.x, target.y);
        Run("1 Q");
        GameObject ball = Find("Cannonball(Clone)");
        Assert.True(Until(() => Logged("Enemy hp 16"), 30));
        Assert.Equal(16, Enemy.currentHealth);
        Assert.Equal("damage 1", Get<SpriteRenderer>("Enemy Ship").sprite.name);
        Run("1");
        Assert.Equal("Boom", ball.GetComponent<Animator>().CurrentState);
        Assert.True(ball.GetComponent<AudioSource>().isPlaying);
        Assert.True(Until(() => Count("Cannonball(Clone)") == 0, 40));

        // With health set to 4, the next hit must sink the enemy. The target is recomputed because
        // the ship has moved during the 50 frames, and no logged line may contain Exception.
        Enemy.currentHealth = 4;
        Run("50");
        target = ship.position + ship.right * 5;
        Place("Enemy Ship", target.x, target.y);
        Run("1 Q");
        Assert.True(Until(() => Find("Enemy Ship") == null, 30));
        Assert.True(Until(() => Count("Cannonball(Clone)") == 0, 40));
        Assert.False(Logged("Exception"));
    }

    [Fact]
    public void TheEnemyShipWandersFindsChasesAndFiresBroadsides()
    {
        Load("ocean");
        Vector3 start = Find("Enemy Ship").transform.position;
        // Left alone, the enemy searches and moves over 1 unit. Placed 12 above the ship, it
        // chases within 5 frames, reaches Proximity within 500 and then hits the player, logged as
        // Rocket HP.
        Run("50");
        Assert.Equal("Searching", State("Enemy Ship"));
        Assert.True((Find("Enemy Ship").transform.position - start).magnitude > 1);
        Vector3 ship = Find("Ship").transform.position;
        Place("Enemy Ship", ship.x, ship.y + 12);
        Assert.True(Until(() => State("Enemy Ship") == "Chasing", 5));
        Assert.True(Until(() => State("Enemy Ship") == "Proximity", 500));
        Assert.True(Until(() => Logged("Rocket HP"), 1500));
        Assert.True(Get<ShipController>("Ship").currentHealth < 20);
        Assert.False(Logged("Exception"));
    }

    [Fact]
    public void TheEnemyShipGivesUpFarAwayOrAfterTwentySeconds()
    {
        Load("ocean");
        Vector3 ship = Find("Ship").transform.position;
        Place("Enemy Ship", ship.x, ship.y + 12);
        Assert.True(Until(() => State("Enemy Ship") == "Chasing", 5));
        // Moved 30 above the ship, the enemy drops back to Searching within two frames.
        Place("Enemy Ship", ship.x, ship.y + 30);
        Run("2");
        Assert.Equal("Searching", State("Enemy Ship"));

        Place("Enemy Ship", ship.x, ship.y + 12);
        Assert.True(Until(() => State("Enemy Ship") == "Chasing", 5));
        int frames = 0;
        // Keep re-places the enemy 12 above the ship every frame, so distance never ends the
        // chase. It must still be chasing after 950 frames and give up within the next 100.
        Assert.False(Until(() => { frames++; Keep(); return State("Enemy Ship") != "Chasing"; }, 950));
        Assert.True(Until(() => { Keep(); return State("Enemy Ship") == "Searching"; }, 100));

        void Keep()
        {
            Vector3 s = Find("Ship").transform.position;
            Place("Enemy Ship", s.x, s.y + 12);
        }
    }

    [Fact]
    public void DamageSpritesRoundTheLostHealthAndZeroHealthSinksTheShip()
    {
        Load("ocean");
        // Losing 6 shows damage 2 on the ship and losing 2 shows damage 0 on the enemy. An
        // overkill stops at damage 5, and both ships are gone one frame later.
        Get<ShipController>("Ship").changeHealth(-6);
        Enemy.changeHealth(-2);
        Assert.Equal("damage 2", Get<SpriteRenderer>("Ship").sprite.name);
        Assert.Equal("damage 0", Get<SpriteRenderer>("Enemy Ship").sprite.name);
        Enemy.changeHealth(-100);
        Get<ShipController>("Ship").changeHealth(-100);
        Assert.Equal("damage 5", Get<SpriteRenderer>("Ship").sprite.name);
        Run("1");
        Assert.Null(Find("Enemy Ship"));
        Assert.Null(Find("Ship"));
    }

    [Fact]
    public void TheWheelTurnsByDragOrKeysSpringsBackAndSteersTheBoat()
    {
        Load("ocean");
        ShipControl boat = Get<ShipControl>("Boat");
        // Dragging from (-50, -50) turns the wheel -50 degrees and sets turnMagnitude to -50/90,
        // about -0.556.
        Run("5 click mouse=-50,-50 Mouse_X=2");
        Assert.Equal(-50f / 90, boat.turnMagnitude, 3);
        Assert.Equal(-50, Vector2.SignedAngle(new Vector2(0, 1), Find("Wheel").transform.up), 3);
        // Once released, the wheel springs back to 0. A drag starting at (-70, -70) must leave it
        // untouched.
        Run("30");
        Assert.Equal(0, boat.turnMagnitude);
        Run("5 click mouse=-70,-70 Mouse_X=2");
        Assert.Equal(0, boat.turnMagnitude);
        // Five frames of right input turn the wheel to -25 degrees, a magnitude of -25/90. After
        // release and a brief partial input, it is centred again.
        Run("5 Horizontal=1");
        Assert.Equal(-25f / 90, boat.turnMagnitude, 3);
        Run("30", "1 Horizontal=0.6", "5");
        Assert.Equal(0, boat.turnMagnitude);
        Assert.Equal(0, Vector2.SignedAngle(new Vector2(0, 1), Find("Wheel").transform.up), 3);
        Vector3 start = Find("Boat").transform.position;
        // Holding up and right for 50 frames must move the boat more than 1 unit down and spin it
        // clockwise.
        Run("50 Vertical=1 Horizontal=1");
        Assert.True(Find("Boat").transform.position.y < start.y - 1);
        Assert.True(Get<Rigidbody2D>("Boat").angularVelocity < 0);
    }
}
