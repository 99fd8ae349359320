/*
 * Tests the workshop rocket's walking, its roll on C, the Stoneman power gained by absorb and used
 * with Q, and its damage, recoil and death, plus the crate, the demo ball and the weighted random
 * tile. Each test starts from a fresh Load and mostly reads the rocket's sprite colour as the sign
 * of its current mode.
 */
using System.Linq;
using Characters.Rocket;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;
using static Scene;

public class WorkshopTests
{
    static PlayerController Player => Get<PlayerController>("Rocket");
    static float X => Find("Rocket").transform.position.x;

    [Fact]
    public void TheRocketMovesAtSpdKeepsItsFacingAndHaltsWhenItCannotMove()
    {
        Load("workshop");
        Run("50 Horizontal=1");
        // Fifty frames end at x 2.94, about 0.059 per frame; the roll test uses this pace as its
        // yardstick during cooldown.
        Assert.Equal(2.94f, X, 2);
        Run("10 Vertical=-1", "5");
        Assert.Equal(-1, Get<Animator>("Rocket").GetFloat("Look Y"));
        Player.canMove = false;
        float halted = X;
        Run("20 Horizontal=1");
        Assert.Equal(halted, X);
    }

    [Fact]
    public void ARollDashesThreeUnitsOutAndBackThenCoolsDown()
    {
        Load("workshop");
        Run("1 C");
        // With no input held, the roll goes out to about x 3 and comes back near 0, each within 30
        // frames.
        Assert.True(Until(() => X >= 2.9f, 30));
        Assert.True(Until(() => X < 0.2f, 30));
        Run("2");
        Assert.Equal(Player.cooldownClr, Get<SpriteRenderer>("Rocket").color);
        float from = X;
        Run("30 Horizontal=1");
        // At the walking pace above, 30 frames would cover about 1.76, so a distance of 0.8 to
        // 0.95 shows that movement is slowed during cooldown.
        Assert.InRange(X - from, 0.8f, 0.95f);
        Run("30");
        Assert.Equal(Color.white, Get<SpriteRenderer>("Rocket").color);
    }

    [Fact]
    public void ARollTurnsBackEarlyWhenItHitsAnEnemy()
    {
        Load("workshop");
        Run("1 C", "10");
        // Setting enemyHit ten frames into the roll must send the rocket back past its start to a
        // negative x.
        Player.enemyHit = true;
        Run("40");
        Assert.True(X < 0);
    }

    [Fact]
    public void StonemanFreezesTheRocketThenCoolsDownUntilThePowerRunsOut()
    {
        Load("workshop");
        // absorb grants the power, shown as green. Q turns it on, shown as yellow, and makes the
        // body Static, so 100 frames of input leave x at 0.
        Run("send Rocket absorb 1", "1");
        Assert.Equal(Color.green, Get<SpriteRenderer>("Rocket").color);
        Run("1 Q", "2");
        Assert.Equal(Color.yellow, Get<SpriteRenderer>("Rocket").color);
        Assert.Equal(RigidbodyType2D.Static, Get<Rigidbody2D>("Rocket").bodyType);
        Run("100 Horizontal=1");
        Assert.Equal(0, X);
        Assert.True(Player.stoneManActive);
        Assert.True(Until(() => !Player.stoneManActive, 200));
        Assert.Equal(RigidbodyType2D.Dynamic, Get<Rigidbody2D>("Rocket").bodyType);
        Run("1");
        Assert.Equal(Player.cooldownClr, Get<SpriteRenderer>("Rocket").color);
        // After the cooldown the colour goes back to green while the power is still held. It turns
        // white only once the power runs out, within the next 2600 frames.
        Run("300");
        Assert.Equal(Color.green, Get<SpriteRenderer>("Rocket").color);
        Run("2600");
        Assert.Equal(Color.white, Get<SpriteRenderer>("Rocket").color);
    }

    [Fact]
    public void DamageRecoilsFlickersAndIsIgnoredWhileRecoiling()
    {
        Load("workshop");
        // A hit of -3 from direction 1,0 leaves 7 of 10 and pushes the rocket to a negative x. A
        // second hit during recoil changes nothing, and a hit of -9 after recoil ends removes the
        // rocket.
        Run("send Rocket ChangeHealth -3 1,0", "1");
        Assert.True(Logged("HP:7/10"));
        Assert.True(Player.recoil);
        Color first = Get<SpriteRenderer>("Rocket").color;
        Run("1");
        Assert.NotEqual(first, Get<SpriteRenderer>("Rocket").color);
        Assert.True(X < 0);
        Run("send Rocket ChangeHealth -3 1,0");
        Assert.Equal(7, Player.health);
        Run("100");
        Assert.False(Player.recoil);
        Assert.Equal(Color.white, Get<SpriteRenderer>("Rocket").color);
        Run("send Rocket ChangeHealth -9 1,0", "1");
        Assert.Null(Find("Rocket"));
    }

    [Fact]
    public void DamageIsIgnoredWhileRollingOrInStoneman()
    {
        Load("workshop");
        Run("1 C", "5", "send Rocket ChangeHealth -3 1,0");
        Assert.Equal(10, Player.health);
        Run("100", "send Rocket absorb 1", "1 Q", "3", "send Rocket ChangeHealth -3 1,0");
        Assert.Equal(10, Player.health);
    }

    [Fact]
    public void TheCrateIsPushedByTheAxes()
    {
        Load("workshop");
        Run("20 Vertical=1");
        Assert.True(Find("Crate").transform.position.y > 5);
    }

    [Fact]
    public void TheDemoBallDiesWithItsFeedbackAndTheGhostLeavesWhenItsClipEnds()
    {
        Load("workshop");
        Run("100");
        // At frame 100 the ghost is gone, but the ball and its feedback are not. One more frame
        // destroys the ball and logs the feedback.
        Assert.Null(Find("DemoGhost"));
        Assert.NotNull(Find("DemoBall"));
        Assert.False(Logged("feedbacks played"));
        Run("1");
        Assert.Null(Find("DemoBall"));
        Assert.True(Logged("Ball Feedbacks: feedbacks played"));
    }

    [Fact]
    public void TheWeightedTileGivesEachCellItsOwnSpriteByWeight()
    {
        Load("workshop");
        string[] cells = Scenes.Paint(Scenes.Tile, 20, 20).SelectMany(r => r.Split(' ')).ToArray();
        int grass = cells.Count(c => c == "grass"), flower = cells.Count(c => c == "flower");
        Assert.Equal(400, grass + flower);
        Assert.InRange(grass, 250, 350);
        // Drawing from the shared generator before repainting shows that each cell's sprite does
        // not depend on that generator's position.
        Random.Range(0, 100);
        Assert.Equal(cells, Scenes.Paint(Scenes.Tile, 20, 20).SelectMany(r => r.Split(' ')).ToArray());
    }

    [Fact]
    public void AllWeightsZeroKeepTheTilesSprite()
    {
        Load("workshop");
        WeightedRandomTile tile = Scenes.Tile;
        tile.Sprites[0].Weight = 0;
        tile.Sprites[1].Weight = 0;
        Assert.All(Scenes.Paint(tile, 5, 5), row => Assert.Equal("plain plain plain plain plain", row));
    }
}
