/*
 * Drives the village scene through its dialogue and movement. Talk loads the scene, sets the
 * rocket beside the villager and opens the dialogue, and each test then checks the shown text, the
 * rocket's Animator state and who may move. The properties look objects up again on every use, so
 * they reach whatever scene the last Load built.
 */
using Characters.NPC;
using Characters.Rocket;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class VillageTests
{
    const string Rocket = "Rocket - Real";

    static FSMRocketController Player => Get<FSMRocketController>(Rocket);
    static DialogueManager Manager => Get<DialogueManager>("Dialogue");
    static string Shown => Manager.dText.text;

    /// <summary>
    /// Places the rocket one unit left of the villager. The two idle frames let the talk zone
    /// register it before Space is pressed, and the assert stops the test early if it never did.
    /// </summary>
    static void Talk()
    {
        Load("village");
        Vector3 v = Find("Villager").transform.position;
        Place(Rocket, v.x - 1, v.y);
        Run("2");
        Assert.True(Get<DialogueHolder>("Talk Zone").PlayerNear);
        Run("1 Space", "2");
    }

    [Fact]
    public void SpaceNearTheVillagerRunsTheDialogueLineByLine()
    {
        Talk();
        Assert.True(Manager.dBox.activeInHierarchy);
        Assert.Equal("Ahoy, little rocket.", Shown);
        Assert.False(Player.canMove);
        Assert.Equal("Sleep", State(Rocket));
        Assert.False(Get<NPCMovement>("Villager").canMove);
        Run("1 Space", "1");
        Assert.Equal("Pirates took the island.", Shown);
        // Two more Space presses pass the remaining lines. Closing the box frees the rocket and
        // also clears PlayerNear.
        Run("1 Space", "1", "1 Space", "2");
        Assert.False(Manager.dBox.activeInHierarchy);
        Assert.False(Manager.dialogActive);
        Assert.True(Player.canMove);
        Assert.False(Get<DialogueHolder>("Talk Zone").PlayerNear);
        Assert.Equal("Idle", State(Rocket));
    }

    [Fact]
    public void APausedGameHoldsTheDialogueOnItsLine()
    {
        Talk();
        // Setting the flag directly stands in for a pause, so Space then leaves the first line
        // showing.
        Get<UIManager>("UI").gameIsPaused = true;
        Run("1 Space", "1");
        Assert.Equal("Ahoy, little rocket.", Shown);
    }

    [Fact]
    public void TheRealRocketIsPushedBySpeedAndStopsDeadInIdle()
    {
        Load("village");
        Run("20 Horizontal=1");
        Assert.Equal("Move", State(Rocket));
        Assert.True(Find(Rocket).transform.position.x > 0.5f);
        // Three frames without input must reach Idle with a velocity of exactly zero, not one that
        // is still coasting.
        Run("3");
        Assert.Equal("Idle", State(Rocket));
        Assert.Equal(Vector2.zero, Get<Rigidbody2D>(Rocket).velocity);
    }

    [Fact]
    public void TheVillagerWandersOnlyWhileItCanMove()
    {
        Load("village");
        Vector3 start = Find("Villager").transform.position;
        Run("100");
        Assert.True((Find("Villager").transform.position - start).magnitude > 0.5f);
        // One frame lets the stop take effect; the 50 frames after it must leave the position
        // exactly unchanged.
        Get<NPCMovement>("Villager").canMove = false;
        Run("1");
        Vector3 stopped = Find("Villager").transform.position;
        Run("50");
        Assert.Equal(stopped, Find("Villager").transform.position);
    }
}
