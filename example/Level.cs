/*
 * Builds one level's scene for the host. The constructor makes the UI, hero, enemy, key and door
 * objects with Make, fills the scripts' public fields and puts the level scripts on the main
 * camera. BuildHero and BuildEnemyPrefab run partway through because of build order: the hero
 * needs the key and bar icons made before it, and the spawner and lvlStart need hero and
 * enemyPrefab. The enemy, its corpse and the blood are prefab assets that are copied later; the
 * rest is built into the scene. Start and Update first run on the host's first Engine.Step, not
 * here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

// The host's part: builds the objects a level's scripts reach, from the game's own classes, as the
// scene holds them (children reached by index come in that order). Hero and HUD start hidden, as
// lvlStart expects; spawner, timer and door script start disabled.
public class Level
{
    /// <summary>
    /// Each field is a scene object that Program reads back after frames have run; most are also
    /// handed to a script field of the same name.
    /// </summary>
    public GameObject camera, rig, hero, btns, joystick, pause, map, md, lifebg, target, timebg, carcontrols;
    public GameObject healthbar, cashbar, mainbar, failedDialog, successDialog, enemyFake, enemyPrefab, key, door;
    public GameObject rightpunch, leftpunch, rightkick, leftkick, keyused, hammerused, rodused, cutterused;
    public GameObject barrod, barhammer, barkey, bargun, barcutter, gunleft, gunpick, bombMessage;
    /// <summary>
    /// The camera's and hero's scripts, kept so the host can read their state.
    /// </summary>
    public lvlStart start;
    public herohealth health;
    public HeroController heroScript;
    public GameDialogs dialogs;

    public Level(int index)
    {
        // Set first, so any script reading Application.loadedLevel sees this level's index from
        // its first frame.
        Application.loadedLevel = index;
        // Tagged MainCamera, and given a Camera on the next line, because Camera.main finds the
        // object by that tag and then takes its Camera; the level scripts are added to this object
        // below.
        camera = Make("Main Camera", "MainCamera");
        camera.AddComponent<Camera>();
        rig = Make("CameraRig", "maincamera2");
        btns = Make("btns", "mybtns");
        for (int i = 0; i < 20; i++) Make("btn" + i, "Untagged", btns);
        joystick = Make("joystick");
        pause = Make("pause");
        // The MD panel starts inactive; Program prints whether the intro has shown it.
        md = Make("MD", "Untagged", null, false);
        lifebg = Make("lifebg");
        target = Make("target");
        timebg = Make("timebg");
        carcontrols = Make("carcontrols");
        cashbar = Make("cashbar");
        healthbar = Make("healthbar");
        healthbar.AddComponent<Image>();
        mainbar = Make("mainbar");
        mainbar.AddComponent<Image>();
        // The five slots come first, so slot0 to slot4 are mainbar's children 0 to 4, and the
        // weapon icons that follow are children 5 (barrod) to 9 (barcutter).
        for (int i = 0; i < 5; i++) Make("slot" + i, "Untagged", mainbar);
        // Weapon icons start hidden; Program reads barkey to see that the key was picked up.
        barrod = Make("barrod", "Untagged", mainbar, false);
        barhammer = Make("barhammer", "Untagged", mainbar, false);
        barkey = Make("barkey", "Untagged", mainbar, false);
        bargun = Make("bargun", "Untagged", mainbar, false);
        barcutter = Make("barcutter", "Untagged", mainbar, false);
        // Hidden; its Text is the one later handed to HeroController.BombMessage.
        bombMessage = Make("BombMessage", "Untagged", null, false);
        bombMessage.AddComponent<Text>();
        // Both dialogs start hidden; GameDialogs shows them, and Program judges the outcome by
        // which one is active.
        failedDialog = Make("LevelFailed", "Untagged", null, false);
        successDialog = Make("LevelComplete", "Untagged", null, false);

        // The minimap: child 0 and its children, reached by index.
        map = Make("map");
        // Indices: frame is map's child 0, view is frame's child 0, mask and arrow are view's
        // children 0 and 1, and border is frame's child 1.
        GameObject frame = Make("frame", "Untagged", map);
        frame.AddComponent<Image>();
        frame.AddComponent<MapCanvasController>();
        GameObject view = Make("view", "Untagged", frame);
        view.AddComponent<Image>();
        Make("mask", "Untagged", view);
        Make("arrow", "Untagged", view).AddComponent<Image>();
        Make("border", "Untagged", frame).AddComponent<Image>();

        // The fake enemy that lvlStart.LevelFailed plays dead.
        enemyFake = Make("enemyFake");
        Make("fake0", "Untagged", enemyFake).AddComponent<Animator>();
        Make("fake1", "Untagged", enemyFake).AddComponent<Animator>();

        // Hidden at (3,0,3) until the fight reveals it; Program's fight loop ends when it becomes
        // active, and Program then walks to within 1 unit of it.
        key = Make("Key", "Key", null, false, new Vector3(3, 0, 3));
        key.AddComponent<CapsuleCollider>();
        // The hero comes after the key and bar icons and before the camera scripts, because
        // HeroController is handed those icons and lvlStart is handed the hero.
        BuildHero();
        // Built before the spawner, which is given it as its enemy.
        BuildEnemyPrefab();

        // Active at (0,0,12) with a trigger collider; Program sends OnTriggerEnter with this
        // collider, then checks that DoorRotate got enabled and reads isKinematic.
        door = Make("Door", "Door", null, true, new Vector3(0, 0, 12));
        door.AddComponent<BoxCollider>().isTrigger = true;
        door.AddComponent<Rigidbody>().isKinematic = true;
        door.AddComponent<DoorRotate>().enabled = false;

        // The level scripts share the camera object: TimeController calls GetComponent<lvlStart>()
        // on its own object, so lvlStart has to be here too.
        health = camera.AddComponent<herohealth>();
        health.healthbar = healthbar;
        health.buttons = btns;
        health.joystick = joystick;
        health.pausebtn = pause;
        health.carcontrols = carcontrols;
        dialogs = camera.AddComponent<GameDialogs>();
        dialogs.failedDialog = failedDialog;
        dialogs.successDialog = successDialog;
        // Disabled so that the 180-second countdown in TimeController.seconds does not run during
        // the intro; Program prints that it is enabled after Btn_Play.
        camera.AddComponent<TimeController>().enabled = false;
        // Once enabled, EnemySpawnerBase copies enemyPrefab at both spawn points every spawnTime,
        // 3 s by default, so two enemies appear every 3 seconds.
        EnemySpawner spawner = camera.AddComponent<EnemySpawner>();
        spawner.enabled = false;
        spawner.enemy = enemyPrefab;
        spawner.spawnPoints = new[] { Make("spawn1", "Untagged", null, true, new Vector3(8, 0, 0)).transform, Make("spawn2", "Untagged", null, true, new Vector3(-6, 0, 6)).transform };

        // Added last, so within each frame its Start and Update run after those of the camera's
        // other scripts, because Step visits components in the order they were added.
        start = camera.AddComponent<lvlStart>();
        start.hero = hero;
        start.buttons = btns;
        start.joyssticks = joystick;
        start.MD = md;
        start.timebg = timebg;
        start.target = target;
        start.lifebg = lifebg;
        start.pause = pause;
        start.map = map;
        start.mainCamera2 = rig;
        start.enemyFake = enemyFake;
    }

    void BuildHero()
    {
        // Tagged Player, the tag that PlayerDetector looks up with FindWithTag.
        hero = Make("Hero", "Player", null, false);
        Animator animator = hero.AddComponent<Animator>();
        // IsTag("Action") is true only while the state is one of these five; this animator has no
        // transitions, so its state changes only through Play.
        foreach (string move in new[] { "punch", "attack1", "attack2", "attack4", "Key" }) animator.stateTags[move] = "Action";
        hero.AddComponent<AudioSource>();
        hero.AddComponent<CapsuleCollider>();
        hero.AddComponent<CharacterController>();
        // Children 0 to 4 are reached by index; 4 holds the aiming line.
        for (int i = 0; i < 5; i++) Make("part" + i, "Untagged", hero);
        hero.transform.GetChild(4).gameObject.AddComponent<LineRenderer>();
        rightpunch = Limb("rightpunch", true);
        leftpunch = Limb("leftpunch", true);
        rightkick = Limb("rightkick", true);
        leftkick = Limb("leftkick", true);
        // The tools-in-hand start hidden; Program reads keyused after BarKey to see the key in
        // hand.
        keyused = Limb("keyused", false);
        hammerused = Limb("hammerused", false);
        rodused = Limb("rodused", false);
        cutterused = Limb("cutterused", false);
        gunleft = Make("gunleft", "Untagged", hero, false);
        gunpick = Make("gunpick", "Untagged", hero, false);
        gunpick.AddComponent<TargetDefiner1>();

        // Added after all of its targets exist; its fields are filled here, before the first
        // Engine.Step, which is where Start first runs.
        heroScript = hero.AddComponent<HeroController>();
        heroScript.btns = btns;
        heroScript.pasuebtn = pause;
        heroScript.joysticks = joystick;
        heroScript.cashbar = cashbar;
        heroScript.mainbar = mainbar;
        // A new top-level object made just for this field.
        heroScript.KilledEnemies = Make("KilledEnemies").AddComponent<Text>();
        heroScript.BombMessage = bombMessage.GetComponent<Text>();
        heroScript.keycollect = key;
        heroScript.rightpunch = rightpunch;
        heroScript.leftpunch = leftpunch;
        heroScript.rightkick = rightkick;
        heroScript.leftkick = leftkick;
        heroScript.keyused = keyused;
        heroScript.hammerused = hammerused;
        heroScript.rodused = rodused;
        heroScript.cutterused = cutterused;
        heroScript.gunleft = gunleft;
        heroScript.gunpick = gunpick;
        heroScript.barrod = barrod;
        heroScript.barhammer = barhammer;
        heroScript.barkey = barkey;
        heroScript.bargun = bargun;
        heroScript.barcutter = barcutter;
        heroScript.helijoy1 = Make("helijoy1");
        heroScript.bloodscreen = Make("bloodscreen", "Untagged", null, false);
        // Engine.Prefab marks it as an asset, so it stays out of the running scene and serves as
        // the source for copies.
        heroScript.bloodparticles = Engine.Prefab("blood");
    }

    GameObject Limb(string name, bool active)
    {
        // Each limb's collider starts disabled, so Physics.Raycast skips the limb until a script
        // enables the collider.
        GameObject limb = Make(name, "Untagged", hero, active);
        limb.AddComponent<CapsuleCollider>().enabled = false;
        limb.AddComponent<AudioSource>();
        return limb;
    }

    void BuildEnemyPrefab()
    {
        // An asset, not in the scene: Raycast skips objects outside the scene, so only the copies
        // that the spawner makes can be hit.
        enemyPrefab = Engine.Prefab("Enemy");
        enemyPrefab.tag = "Enemy";
        Animator animator = enemyPrefab.AddComponent<Animator>();
        // Tick takes the first listed bool that is true, so with isAttack1 and isRunning both true
        // the enemy plays attack; when none is true it keeps its current state.
        animator.transitions.Add(new KeyValuePair<string, string>("isAttack1", "attack"));
        animator.transitions.Add(new KeyValuePair<string, string>("isRunning", "run"));
        animator.transitions.Add(new KeyValuePair<string, string>("isidle", "idle"));
        // When its destination is the hero, the agent stops 1.5 units away, which is inside the
        // 1.8-unit reach that Program punches from.
        enemyPrefab.AddComponent<NavMeshAgent>().stoppingDistance = 1.5f;
        enemyPrefab.AddComponent<CapsuleCollider>();
        enemyPrefab.AddComponent<AudioSource>();
        // Child 0 holds the six body parts that change material; child 1 the hit sound.
        GameObject body = Make("body", "Untagged", enemyPrefab);
        for (int i = 0; i < 6; i++) Make("part" + i, "Untagged", body).AddComponent<Renderer>();
        Make("voice", "Untagged", enemyPrefab).AddComponent<AudioSource>();
        EnemyController controller = enemyPrefab.AddComponent<EnemyController>();
        // Clone remaps only references into the copied tree, so every spawned enemy shares this
        // corpse prefab, the hurt material and the blood prefab.
        controller.deadcharacter = Engine.Prefab("DeadEnemy");
        controller.newmaterial = new Material { name = "hurt" };
        controller.bloodparticles = Engine.Prefab("blood");
    }

    /// <summary>
    /// With the defaults it makes an active, untagged, top-level object at the origin. The active
    /// state is set last; an object made inactive keeps its components out of Start and Update
    /// until it is shown, because Step runs only behaviours that are active and enabled.
    /// </summary>
    public static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, bool active = true, Vector3 position = default(Vector3))
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.position = position;
        g.SetActive(active);
        return g;
    }
}
