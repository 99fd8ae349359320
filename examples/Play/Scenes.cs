// The scenes, built in code as Unity's scene and animator-controller assets would hold them:
// objects, components, inspector values and state graphs.
using System;
using System.Collections.Generic;
using System.Linq;
using Characters.Enemy;
using Characters.NPC;
using Characters.Rocket;
using chessBasedTEST;
using Cinemachine;
using freeBattleTEST;
using Gameplay;
using MoreMountains.Feedbacks;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The order here must match the builders array in `Register`, which pairs the two by index.
    /// </summary>
    public static readonly string[] Names = { "island", "village", "workshop", "ocean", "chess", "battle" };

    public static void Register()
    {
        Action[] builders = { Island, Village, Workshop, Ocean, Chess, Battle };
        // Only the builder delegates are stored here; `Host.LoadScene` runs one later, with the
        // host in building mode.
        for (int i = 0; i < Names.Length; i++) Host.RegisterScene(Names[i], builders[i]);
    }

    /// <summary>
    /// The parent is set before the position, so x and y are offsets from the parent rather than
    /// world coordinates.
    /// </summary>
    static GameObject Obj(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    /// <summary>
    /// The setter runs right after the component is added, so inspector values are in place before
    /// `LoadScene` wakes the scene's objects.
    /// </summary>
    static T Add<T>(GameObject g, Action<T> set = null) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    static Rigidbody2D Body(GameObject g, float mass = 1, float drag = 0) => Add<Rigidbody2D>(g, b => { b.mass = mass; b.drag = drag; });
    static BoxCollider2D Box(GameObject g, float w = 1, float h = 1, bool trigger = false) => Add<BoxCollider2D>(g, b => { b.size = new Vector2(w, h); b.isTrigger = trigger; });
    static SpriteRenderer Look(GameObject g) => Add<SpriteRenderer>(g, s => s.sprite = new Sprite(g.name));
    /// <summary>
    /// Damage(6) gives six sprites named "damage 0" through "damage 5".
    /// </summary>
    static List<Sprite> Damage(int n) => Enumerable.Range(0, n).Select(i => new Sprite("damage " + i)).ToList();

    /// <summary>An object with a dynamic body, a box and a sprite.</summary>
    static GameObject Solid(string name, float x, float y, float mass, float drag, string tag = "Untagged")
    {
        // Body, a 1 by 1 box, then a sprite named after the object, added in that order.
        GameObject g = Obj(name, x, y, null, tag);
        Body(g, mass, drag);
        Box(g);
        Look(g);
        return g;
    }

    // island: the pirate rocket, the enemy ship, Punch Man, Bow Man, a palm and a door.
    static void Island()
    {
        GameObject rocket = Solid("Rocket - Pirate", 0, 0, 1, 5, "Player");
        Add<SpriteSorter>(rocket);
        Add<FSMRocketController>(rocket, r => { r.speed = 4; r.lookDirection = new Vector2(1, 0); r.cooldownSpeedDecreaseFactor = 1; r.maxHealth = 10; r.absorbTimeLimit = 20; r.ghostspacing = 1.5f; });
        // "Idle" is added first, so it is the default state the animator enters on its first tick.
        Animator a = Add<Animator>(rocket);
        a.AddState("Idle", new FSMIdleRocket());
        a.AddState("Move", new FSMMoveRocket());
        a.AddState("Sword", new FSMSword { atk = 2, cooldown = 0.5f });
        a.AddState("Absorb", new FSMAbsorb());
        a.AddState("Special", new FSMSpecialMove());
        a.AddState("Hurt", new FSMHurt { recoil = 2 });
        // Any-state transitions are checked before the current state's own, so a pending Hit wins
        // over an Attack trigger set in the same frame.
        a.AddTransition("Any", "Hurt", trigger: "Hit");
        foreach (string from in new[] { "Idle", "Move" })
        {
            a.AddTransition(from, "Sword", trigger: "Attack");
            a.AddTransition(from, "Absorb", trigger: "Absorb");
            a.AddTransition(from, "Special", trigger: "Special");
        }
        // With a threshold of 0.1 on both sides, Speed exactly 0.1 counts as idle: Idle stays, and
        // Move goes back to Idle.
        a.AddTransition("Idle", "Move", when: x => x.GetFloat("Speed") > 0.1f);
        a.AddTransition("Move", "Idle", when: x => x.GetFloat("Speed") <= 0.1f);
        a.AddTransition("Sword", "Idle", exitTime: 0.4f);
        a.AddTransition("Absorb", "Idle", exitTime: 2);
        // Unlike Sword, Absorb and Hurt, which leave after a fixed time in the state, Special only
        // returns when something sets the SpecialOver trigger.
        a.AddTransition("Special", "Idle", trigger: "SpecialOver");
        a.AddTransition("Hurt", "Idle", exitTime: 0.5f);

        GameObject ship = Solid("Enemy Ship", 10, 0, 1, 0);
        Add<SpriteSorter>(ship);
        Add<Animator>(ship);
        // The ship is given the rocket as its player.
        Add<GeneralEnemyController>(ship, e => { e.player = rocket; e.absorbState = 1; e.MaxHealth = 5; e.Speed = 5000; e.searchRange = 8; e.hitRecoil = 10000; e.atk = 1; e.invincibleTimer = 0.5f; });

        // The rock has a collider and sprite but no body, and is tagged "Obstacle".
        GameObject rock = Obj("Rock", 6, 4, null, "Obstacle");
        Box(rock);
        Look(rock);

        // The arrow starts at (1000, 1000) with a 0.3 box and is handed to both enemies through
        // their `externalGameobjects` list.
        GameObject arrow = Solid("Arrow", 1000, 1000, 1, 0);
        arrow.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
        Add<ArrowShot>(arrow, s => s.dmg = 2);

        // Punch Man passes no shot state, so `Enemy` returns before adding Aim and Shot; Bow Man
        // also has the larger search radius.
        Enemy("Punch Man", -10, 0, 6, arrow, new punchSearchFSM(), new punchChase(), null);
        Enemy("Bow Man", 0, -12, 10, arrow, new bowSearch(), new bowChase(), new bowShot { launchSpeed = 500 });

        GameObject palm = Obj("Palm", -4, 4);
        Look(palm);
        // The palm's 2 by 2 box is a trigger, so it overlaps rather than blocks.
        Box(palm, 2, 2, true);
        Add<FadingSprite>(palm);

        GameObject door = Obj("Door", 4, -6);
        Look(door);
        Box(door);
        // "village" is one of the registered names, so this door names a scene the host can load.
        Add<SceneJump>(door, s => s.sceneName = "village");
    }

    /// <summary>
    /// Builds the shared enemy graph: the caller supplies the search and chase behaviours (and, for
    /// a ranged enemy, the shot), and the rest use the punch behaviours. "Search" is the default
    /// state.
    /// </summary>
    static void Enemy(string name, float x, float y, float searchRadius, GameObject arrow, StateMachineBehaviour search, StateMachineBehaviour chase, StateMachineBehaviour shot)
    {
        GameObject g = Solid(name, x, y, 1, 2);
        Add<EnemyController>(g, e => { e.EnemyName = name; e.maxHealth = 3; e.speed = 5; e.recoil = 10; e.searchRadius = searchRadius; e.moveTimer = 3; e.externalGameobjects.Add(arrow); });
        Animator a = Add<Animator>(g);
        a.AddState("Search", search);
        a.AddState("Found", new punchFound());
        a.AddState("Chase", chase);
        a.AddState("Punch", new punchAtk());
        a.AddState("Hurt", new punchHurt());
        a.AddState("Dead", new punchDead());
        a.AddState("Gone");
        // Both Any transitions are tried in this order. If a Hit trigger is pending and Dead is
        // true in the same tick, Hurt is entered first, and Dead follows on the next tick because
        // its target is no longer the current state.
        a.AddTransition("Any", "Hurt", trigger: "Hit");
        a.AddTransition("Any", "Dead", when: x => x.GetBool("Dead"));
        a.AddTransition("Search", "Found", when: x => x.GetBool("found"));
        a.AddTransition("Found", "Chase", exitTime: 0.2f);
        // This check comes before the Punch trigger, so if found turns false while Punch is
        // pending, the enemy goes back to Search and the trigger stays set.
        a.AddTransition("Chase", "Search", when: x => !x.GetBool("found"));
        a.AddTransition("Chase", "Punch", trigger: "Punch");
        a.AddTransition("Punch", "Chase", exitTime: 0.3f);
        a.AddTransition("Hurt", "Chase", exitTime: 0.3f);
        a.AddTransition("Dead", "Gone", exitTime: 0.5f);
        // Aim and Shot exist only when a shot behaviour is given.
        if (shot == null) return;
        a.AddState("Aim", new bowShotPosition());
        a.AddState("Shot", shot);
        a.AddTransition("Chase", "Aim", trigger: "Shot");
        a.AddTransition("Aim", "Shot", trigger: "Fire");
        a.AddTransition("Shot", "Chase", exitTime: 0.1f);
    }

    // village: the real rocket, a villager who talks and the UI.
    static void Village()
    {
        GameObject rocket = Solid("Rocket - Real", 0, 0, 1, 5, "Player");
        Add<FSMRocketController>(rocket, r => { r.speed = 4; r.lookDirection = new Vector2(1, 0); r.cooldownSpeedDecreaseFactor = 1; r.maxHealth = 10; });
        Animator a = Add<Animator>(rocket);
        a.AddState("Idle", new FSMRealIdle());
        a.AddState("Move", new FSMRealMove());
        a.AddState("Sleep", new FSMSleep());
        // An unset bool reads as false, so unless something sets canMove to true, the animator
        // leaves Idle for Sleep on its second tick.
        a.AddTransition("Any", "Sleep", when: x => !x.GetBool("canMove"));
        a.AddTransition("Sleep", "Idle", when: x => x.GetBool("canMove"));
        a.AddTransition("Idle", "Move", when: x => x.GetFloat("Speed") > 0.1f);
        a.AddTransition("Move", "Idle", when: x => x.GetFloat("Speed") <= 0.1f);

        GameObject villager = Obj("Villager", 6, 0);
        Body(villager, 1, 3);
        Look(villager);
        Add<NPCMovement>(villager, n => { n.speed = 3; n.moveTimer = 3; });
        // Hierarchy: Villager > Villager Talk > Dialogue > Dialogue Box, with the Talk Zone as a
        // second child of Villager Talk.
        GameObject talk = Obj("Villager Talk", 0, 0, villager);
        GameObject manager = Obj("Dialogue", 0, 0, talk);
        GameObject box = Obj("Dialogue Box", 0, 0, manager);
        Text text = Add<Text>(box);
        // The box starts inactive, so its `Text` gets no messages until the box is activated.
        box.SetActive(false);
        DialogueManager dialogue = Add<DialogueManager>(manager, d => { d.dBox = box; d.dText = text; d.dialogLines = new[] { "..." }; });
        GameObject holder = Obj("Talk Zone", 0, 0, talk);
        Box(holder, 3, 3, true);
        // The talk zone's trigger box is 3 by 3, and its holder points at the `DialogueManager` on
        // the Dialogue object.
        Add<DialogueHolder>(holder, h => { h.dMan = dialogue; h.dialogueLines = new[] { "Ahoy, little rocket.", "Pirates took the island.", "Mind the ship on the shore." }; });

        GameObject ui = Obj("UI", 0, 0);
        // `UIManager` and `CutsceneManager` share one object.
        Add<UIManager>(ui);
        Add<CutsceneManager>(ui);
    }

    /// <summary>The workshop's weighted tile, painted by the host when the scene loads.</summary>
    public static WeightedRandomTile Tile;

    /// <summary>The sprite name GetTileData gives each cell of a w x h block, one row a string.</summary>
    public static string[] Paint(WeightedRandomTile tile, int w, int h) =>
        Enumerable.Range(0, h).Select(y => string.Join(" ", Enumerable.Range(0, w).Select(x =>
        {
            var data = new TileData();
            tile.GetTileData(new Vector3Int(x, y, 0), new ITilemap(), ref data);
            return data.sprite.name;
        }))).ToArray();

    // workshop: the keyboard rocket, a crate, the feedback demos and a weighted tile.
    static void Workshop()
    {
        GameObject rocket = Solid("Rocket", 0, 0, 1, 0, "Player");
        Add<Animator>(rocket);
        Add<PlayerController>(rocket, p => { p.cooldownSpd = 1.5f; });

        GameObject crate = Solid("Crate", 0, 4, 10, 5);
        Add<movetest>(crate);

        GameObject feedbacks = Obj("Ball Feedbacks", 0, 0);
        MMFeedbacks death = Add<MMFeedbacks>(feedbacks);
        GameObject ball = Obj("DemoBall", -4, 0);
        Look(ball);
        Add<DemoBall>(ball, b => b.DeathFeedback = death);
        GameObject ghost = Obj("DemoGhost", 4, 0);
        Look(ghost);
        Add<DemoGhost>(ghost);
        Add<Clip>(ghost, c => c.length = 1.5f);

        Tile = new WeightedRandomTile
        {
            sprite = new Sprite("plain"),
            Sprites = new[] { new WeightedSprite { Sprite = new Sprite("grass"), Weight = 3 }, new WeightedSprite { Sprite = new Sprite("flower"), Weight = 1 } },
        };
        // These rows are printed while the scene is being built, before its objects are woken.
        foreach (string row in Paint(Tile, 6, 3)) Console.WriteLine("tiles: " + row);
    }

    /// <summary>Host side of an animation clip: sends OnAnimationEnd when it has played through, as Unity's animation event would.</summary>
    public class Clip : MonoBehaviour
    {
        public float length;
        float played;

        /// <summary>
        /// Once the summed delta time reaches length, the count restarts from zero rather than
        /// carrying the excess. With length 1.5, the message goes out on the first frame where the
        /// sum reaches 1.5.
        /// </summary>
        void Update()
        {
            played += Time.deltaTime;
            if (played < length) return;
            played = 0;
            // Goes to every enabled behaviour on the clip's object, so `DemoGhost` on the same
            // object can receive it.
            Host.SendToObject(gameObject, "OnAnimationEnd");
        }
    }

    // ocean: the world's wind, the player's ship with sail, flag and cannons, an enemy ship and a wheel-steered boat.
    static void Ocean()
    {
        GameObject world = Obj("World", 0, 0);
        // The air object sits at (5000, 5000) with a trigger box and is passed to `OceanicWorld`
        // as its air bubble.
        GameObject air = Obj("Air", 5000, 5000);
        Body(air, 1, 1);
        Box(air, 1, 1, true);
        Add<air>(air, b => { b.windForce = 0.01f; b.timeActive = 10; });

        GameObject ship = Solid("Ship", 0, 0, 100, 2);
        ship.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        // The ship's body is handed to the sail and to both side colliders, which reference it
        // directly.
        Rigidbody2D shipBody = ship.GetComponent<Rigidbody2D>();
        Add<AudioSource>(ship);
        Add<ShipController>(ship, s => { s.speed = 20; s.turnspeed = 20; s.MaxHealth = 20; s.SpriteList = Damage(6); });
        Add<OceanicWorld>(world, w => { w.player = ship; w.airBubble = air; w.airBubbleAmount = 5; w.creationDistance = 20; w.variability = 5; });

        GameObject sail = Obj("Sail", 0, 0.3f, ship);
        Body(sail, 10, 10);
        Look(sail);
        Add<Sail>(sail, s => { s.sailScale = 100; s.parentBody = shipBody; });
        // `foreach` gives each pass its own right variable, so each side's setter sees its own
        // value.
        foreach (bool right in new[] { false, true })
        {
            GameObject side = Obj(right ? "Sail Right" : "Sail Left", right ? 0.6f : -0.6f, 0, sail);
            Box(side, 0.6f, 0.6f, true);
            Add<SailCollider>(side, s => { s.right = right; s.shipBody = shipBody; s.sailBody = sail.GetComponent<Rigidbody2D>(); });
        }
        GameObject flag = Obj("Windflag", 0, -0.8f, ship);
        Look(flag);
        Add<Windflag>(flag);

        GameObject ball = Obj("Cannonball", 0, 0);
        Body(ball, 5, 0);
        Box(ball, 0.4f, 0.4f);
        Look(ball);
        Add<AudioSource>(ball);
        Add<CannonBall>(ball, c => { c.radiusOfExistence = 30; c.shipTransform = ship.transform; });
        Animator boom = Add<Animator>(ball);
        boom.AddState("Fly");
        boom.AddState("Boom", new CannonballBoom());
        boom.AddState("Done");
        boom.AddTransition("Fly", "Boom", trigger: "Hit");
        boom.AddTransition("Boom", "Done", exitTime: 0.5f);
        // Deactivated after its animator is built, so the cannonball is not woken at load. Every
        // cannon, the player's and the enemy's, references this one object.
        ball.SetActive(false);
        // The front cannon is turned a quarter so that its right axis, along which it fires, points ahead.
        foreach (var (name, x, y, angle) in new[] { ("Front Cannon", 0f, 1.2f, 90f), ("Right Cannon", 0.6f, 0f, 0f), ("Left Cannon", -0.6f, 0f, 0f) })
        {
            GameObject cannon = Obj(name, x, y, ship);
            cannon.transform.localRotation = Quaternion.Euler(0, 0, angle);
            Look(cannon);
            // All three player cannons share the cannonball and the same attack, speed and
            // cooldown values.
            Add<Cannon>(cannon, c => { c.cannonBall = ball; c.baseColor = Color.white; c.atk = 4; c.launchSpeed = 7000; c.cooldown = 1; });
        }

        GameObject enemy = Solid("Enemy Ship", 0, 20, 100, 1);
        enemy.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        // The enemy's two cannons are collected here so the list can be passed whole to
        // `EnemyShipController`.
        var cannons = new List<EnemyCannon>();
        foreach (float x in new[] { 0.6f, -0.6f })
        {
            GameObject cannon = Obj(x > 0 ? "Enemy Cannon R" : "Enemy Cannon L", x, 0, enemy);
            Look(cannon);
            cannons.Add(Add<EnemyCannon>(cannon, c => { c.cannonBall = ball; c.cooldown = 2; c.atk = 2; }));
        }
        Add<EnemyShipController>(enemy, e => { e.speed = 25000; e.turnspeed = 2000; e.searchDistance = 15; e.proximityDistance = 8; e.maxSpeed = 4; e.cannons = cannons; e.RocketShip = ship; e.marginOfError = 10; e.SpriteList = Damage(6); e.MaxHealth = 20; });
        Animator ea = Add<Animator>(enemy);
        ea.AddState("Searching", new EnemyShipSearching());
        ea.AddState("Chasing", new EnemyShipChasing());
        ea.AddState("Proximity", new ProximityEnemy());
        // "Searching" is the default state.
        ea.AddTransition("Searching", "Chasing", when: x => x.GetBool("Found"));
        // Listed before the proximity check, so losing Found wins if both change in the same tick.
        ea.AddTransition("Chasing", "Searching", when: x => !x.GetBool("Found"));
        ea.AddTransition("Chasing", "Proximity", when: x => x.GetBool("InProximity"));
        ea.AddTransition("Proximity", "Chasing", when: x => !x.GetBool("InProximity"));

        GameObject boat = Solid("Boat", -50, -40, 10, 1);
        ShipControl control = Add<ShipControl>(boat, s => { s.forwardScaleFactor = 2500; s.rotationScaleFactor = 500; s.maxSpeed = 5; });
        // The wheel is a separate object, not a child of the boat; it reaches the boat through the
        // `ShipControl` and transform it is given.
        GameObject wheel = Obj("Wheel", -50, -50);
        Look(wheel);
        Add<ShipWheel>(wheel, w => { w.rotateSpeed = 5; w.maxAngle = 90; w.turnSpeed = 5; w.ship = control; w.shipTransform = boat.transform; });
        Add<EventSystem>(Obj("EventSystem", 0, 0));
    }

    // chess: two pieces that take turns moving over a grid of markers.
    static void Chess()
    {
        Add<BattleController>(Obj("Battle Controller", 0, 0));
        GameObject marker = Obj("Marker", 1000, 1000);
        // The marker starts far off at (1000, 1000) with a trigger box.
        Box(marker, 1, 1, true);
        Look(marker);
        Add<markerController>(marker);
        // Knight and Rook each get their own animator and the same marker, range and move
        // duration.
        foreach (var (name, x) in new[] { ("Knight", 0f), ("Rook", 2f) })
        {
            GameObject piece = Solid(name, x, 0, 1, 0, "Player");
            Add<allyMovementController>(piece, p => { p.marker = marker; p.range = 2; p.durationOfMovement = 0.5f; });
            Animator a = Add<Animator>(piece);
            a.AddState("Idle", new chessBasedTEST.Idle { transitionColor = Color.gray, transitionTimer = 0.5f });
            a.AddState("ClickedOn");
            a.AddState("Move", new moveToPointFSM());
            a.AddState("Waiting");
            // Moves go Idle to ClickedOn to Move to Waiting on triggers, and Waiting returns to
            // Idle only while the active bool is true.
            a.AddTransition("Idle", "ClickedOn", trigger: "ClickedOn");
            a.AddTransition("ClickedOn", "Move", trigger: "Point Chosen");
            a.AddTransition("Move", "Waiting", trigger: "Reached");
            a.AddTransition("Waiting", "Idle", when: x => x.GetBool("active"));
        }
    }

    // battle: a hero and a grunt, with tactics mode and a draggable camera.
    static void Battle()
    {
        // The battle controller is on its own object at the origin.
        Add<FreeBattleController>(Obj("Battle Controller", 0, 0));
        GameObject camera = Obj("Main Camera", 0, 0);
        Add<Camera>(camera);
        Add<CinemachineBrain>(camera);
        Add<CameraDrag>(camera);
        GameObject slash = Obj("Slash", 1000, 1000);
        Box(slash);
        Look(slash);
        Add<Slash>(slash);

        GameObject hero = Solid("Hero", 0, 0, 1, 5, "Player");
        // One attack, bound to the X key, under the name "Attack", the same name as the trigger
        // below.
        Add<playerController>(hero, p => { p.speed = 10; p.maxHealth = 10; p.attackList = new List<PlayerAttack> { new PlayerAttack(3, "Attack", 1, 5, KeyCode.X) }; });
        Animator a = Add<Animator>(hero);
        a.AddState("Move", new fsmPlayerMove());
        a.AddState("Attack", new fsmPlayerAttack());
        a.AddState("Hurt");
        // "Move" is the hero's default state, and Any to Hurt is checked before Move to Attack.
        a.AddTransition("Any", "Hurt", trigger: "Hurt");
        a.AddTransition("Move", "Attack", trigger: "Attack");
        a.AddTransition("Attack", "Move", exitTime: 0.3f);
        a.AddTransition("Hurt", "Move", exitTime: 0.2f);
        // The slider bar sits 1 above the hero and the fill 1.2 above, both as children so they
        // follow it.
        GameObject bar = Obj("Healthbar", 0, 1, hero);
        Add<Slider>(bar);
        Add<healthbar>(bar);
        Add<healthbarnoslider>(Obj("Healthbar Fill", 0, 1.2f, hero));

        GameObject grunt = Solid("Grunt", 5, 0, 1, 5);
        Add<enemyController>(grunt, e => { e.searchRadius = 6; e.searchAngle = 45; e.speed = 8; e.maxHealth = 10;
            // Both attacks are named "attack", which matches the trigger that takes the grunt from
            // Chase to Slash.
            e.attackList = new List<EnemyAttack> { new EnemyAttack(1, 2.5f, 45, "attack", 2, 3), new EnemyAttack(3, 1.2f, 45, "attack", 1, 6) }; });
        Animator g = Add<Animator>(grunt);
        g.AddState("Wander", new fsmEnemyMoveRandom());
        g.AddState("Chase", new fsmEnemyChase());
        g.AddState("Slash", new fsmEnemySlash());
        g.AddState("Hurt");
        // "Wander" is the default state. Chase is entered only on the "Target Found" trigger, and
        // Hurt leads back to Wander after 0.2 s rather than to Chase.
        g.AddTransition("Any", "Hurt", trigger: "Hurt");
        g.AddTransition("Wander", "Chase", trigger: "Target Found");
        g.AddTransition("Chase", "Slash", trigger: "attack");
        g.AddTransition("Slash", "Chase", exitTime: 0.3f);
        g.AddTransition("Hurt", "Wander", exitTime: 0.2f);
        Add<healthbarnoslider>(Obj("Grunt Healthbar", 0, 1, grunt));
    }
}
