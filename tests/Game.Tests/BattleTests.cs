/*
 * Drives the battle scene end to end through the Scene helpers. Load builds a fresh scene and Run
 * advances it; each string passed to Run reads as a frame count followed by the inputs held for
 * those frames. Find, Get, State and Logged then read back objects, components, state names and
 * log lines. Hero, Grunt and View call Get on every access, so they still resolve after a Load.
 */
using System.Linq;
using Cinemachine;
using freeBattleTEST;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class BattleTests
{
    static playerController Hero => Get<playerController>("Hero");
    static enemyController Grunt => Get<enemyController>("Grunt");
    static Camera View => Get<Camera>("Main Camera");

    [Fact]
    public void TacticsModeHoldsUnitsAndCooldownsAndFreesTheCamera()
    {
        Load("battle");
        // Starting the first attack's cooldown first gives the test a running duration that must
        // stay frozen once tactics mode is on.
        Hero.attackList[0].setCooldown();
        Run("1 Tab");
        Assert.True(Logged("Tactics Mode: True"));
        float cooldown = Hero.attackList[0].cooldown.duration;
        Vector3 hero = Find("Hero").transform.position, grunt = Find("Grunt").transform.position;
        // Twenty frames of held movement input. Neither unit may move and the cooldown duration
        // must not change.
        Run("20 Horizontal=1");
        Assert.Equal(hero, Find("Hero").transform.position);
        Assert.Equal(grunt, Find("Grunt").transform.position);
        Assert.Equal(cooldown, Hero.attackList[0].cooldown.duration);
        Assert.False(Get<CinemachineBrain>("Main Camera").enabled);

        // Dragging pans the freed camera opposite to the mouse: ten frames with Mouse_X at 10 are
        // expected to leave it at x = -5.
        Run("10 click mouse=0,0 Mouse_X=10");
        Assert.Equal(-5, Find("Main Camera").transform.position.x, 3);
        // From the starting size of 5, a scroll of -10 would pass below 1 and a scroll of 60 would
        // pass 30. These steps expect the size held at the bounds 1 and 30.
        Run("1 scroll=-10");
        Assert.Equal(1, View.orthographicSize);
        Run("1 scroll=60");
        Assert.Equal(30, View.orthographicSize);

        // Leaving tactics mode must restore the camera to the origin, set its size back to 5 and
        // re-enable the brain.
        Run("1 Tab");
        Assert.True(Logged("Tactics Mode: False"));
        Assert.Equal(Vector3.zero, Find("Main Camera").transform.position);
        Assert.Equal(5, View.orthographicSize);
        Assert.True(Get<CinemachineBrain>("Main Camera").enabled);
    }

    [Fact]
    public void TheHerosSlashHurtsAndKnocksBackTheGruntThenCoolsDown()
    {
        Load("battle");
        // The diagonal input has the larger horizontal part, and lookDir is expected to snap to
        // (1, 0).
        Run("2 Horizontal=1 Vertical=0.5");
        Assert.Equal(new Vector2(1, 0), Hero.lookDir);
        Vector3 p = Find("Hero").transform.position;
        // The grunt is put 1.4 units ahead along that facing, inside the slash's reach.
        Place("Grunt", p.x + 1.4f, p.y);
        Run("1 X", "2");
        GameObject slash = Find("Slash(Clone)");
        // The slash is a blue child of the hero. One hit takes the grunt from 10 to 7 health,
        // knocks it along +x faster than 3 units per second and puts it in Hurt.
        Assert.Equal(Color.blue, slash.GetComponent<SpriteRenderer>().color);
        Assert.Equal("Hero", slash.transform.parent.gameObject.name);
        Assert.Equal(7, Grunt.currentHealth);
        Assert.True(Get<Rigidbody2D>("Grunt").velocity.x > 3);
        Assert.Equal("Hurt", State("Grunt"));
        // After twenty frames the slash is gone, the active attack is back to the one named None
        // and the cooldown is running.
        Run("20");
        Assert.DoesNotContain(Host.Objects, g => g.name == "Slash(Clone)" && g.transform.parent == Find("Hero").transform);
        Assert.Equal("None", Hero.activeAtk.name);
        Assert.True(Hero.attackList[0].cooldown.cooldownActive);
        // Pressing X during the cooldown must not start another attack, so the hero stays in Move.
        Run("1 X", "1");
        Assert.Equal("Move", State("Hero"));
    }

    [Fact]
    public void TheGruntFindsChasesAndSlashesTheHeroWithItsShortestAttack()
    {
        Load("battle");
        // The grunt carries two attacks, with radii 1.2 and 2.5 in that order.
        Assert.Equal(new[] { 1.2f, 2.5f }, Grunt.attackList.Select(a => a.attackRadius));
        // With the hero far off at (30, 30), the grunt must wander and leave its starting point
        // within 50 frames.
        Place("Hero", 30, 30);
        Vector3 start = Find("Grunt").transform.position;
        Run("50");
        Assert.Equal("Wander", State("Grunt"));
        Assert.NotEqual(start, Find("Grunt").transform.position);
        // Three units along the grunt's facing is in sight. Within three frames it must chase with
        // the hero as its target, and within 500 it must land a hit that leaves the hero at 7 and
        // Hurt.
        Vector2 sight = (Vector2)Find("Grunt").transform.position + Grunt.lookDir * 3;
        Place("Hero", sight.x, sight.y);
        Assert.True(Until(() => State("Grunt") == "Chase", 3));
        Assert.Same(Find("Hero"), Grunt.target);
        Assert.True(Until(() => Hero.currentHealth < 10, 500));
        Assert.Equal(7, Hero.currentHealth);
        Assert.Equal("Hurt", State("Hero"));
    }

    [Fact]
    public void TheGruntWaitsWhileTheHeroIsMidAttack()
    {
        Load("battle");
        // One frame runs before lookDir is read, so the hero is placed along the facing as it
        // stands after an update.
        Run("1");
        Vector2 sight = (Vector2)Find("Grunt").transform.position + Grunt.lookDir * 3;
        Place("Hero", sight.x, sight.y);
        Assert.True(Until(() => State("Grunt") == "Chase", 3));
        // Setting activeAtk directly makes the hero count as mid-attack without any input.
        Hero.activeAtk = Hero.attackList[0];
        Run("2");
        // Two frames settle the grunt before its position is sampled. The 0.05 margin allows for
        // residual motion over the next twenty frames.
        Vector3 held = Find("Grunt").transform.position;
        Run("20");
        Assert.True((Find("Grunt").transform.position - held).magnitude < 0.05f);
    }

    [Fact]
    public void TheHealthBarsFollowHealth()
    {
        Load("battle");
        // The hero loses 4 of 10 and the grunt loses 5 of 10. After one frame the hero's slider
        // reads 6 of 10, its fill is scaled to 0.6 and the grunt's bar is scaled to 0.5.
        Hero.changeHealth(-4, Find("Grunt"), 0, Vector2.zero);
        Grunt.changeHealth(-5, Find("Hero"), Vector2.zero, 0);
        Run("1");
        Assert.Equal(6, Get<Slider>("Healthbar").value);
        Assert.Equal(10, Get<Slider>("Healthbar").maxValue);
        Assert.Equal(0.6f, Find("Healthbar Fill").transform.localScale.x, 3);
        Assert.Equal(0.5f, Find("Grunt Healthbar").transform.localScale.x, 3);
    }
}
