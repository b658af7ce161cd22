/*
 * Runs the game's enemy, fight and projectile scripts on the frame loop and checks what they leave
 * behind: animator flags, tags, positions, audio one-shots and how many tagged clones
 * FindGameObjectsWithTag finds. Each test builds its objects with the Scene helpers Play, Spawn
 * and Make, then advances time with Frames. Collide stands in for the physics engine by sending
 * OnCollisionEnter by name. Several tests set static fields of the game scripts (isFlying,
 * isMachineGun, enemyTag, targetPoint and others) before frames run. Fight and Emits hold setup
 * that several tests share.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

// Enemies, the punch fight and projectiles on the frame loop, with the
// collisions and raycast targets the engine would give them.
public class EnemyTests : Scene
{
    /// <summary>
    /// Gives null when the object has no Animator, so a check on a missing one fails with a
    /// NullReferenceException rather than a false assertion.
    /// </summary>
    static Animator Animator(GameObject g)
    {
        return g.GetComponent<Animator>();
    }

    /// <summary>
    /// Engine.Prefab builds the original that the scripts clone. Its tag lets the checks count the
    /// clones, and the checks that expect none before firing rely on the prefab itself not being
    /// counted.
    /// </summary>
    static GameObject Tagged(string tag)
    {
        GameObject g = Engine.Prefab(tag);
        g.tag = tag;
        return g;
    }

    /// <summary>
    /// SendMessage only logs a no-receiver error when the target has no OnCollisionEnter handler;
    /// it does not fail. The ?? works because this GetComponent returns a plain null when the other
    /// object has no collider, and a CapsuleCollider is then added to it.
    /// </summary>
    static void Collide(GameObject target, GameObject with)
    {
        target.SendMessage("OnCollisionEnter", new Collision(with.GetComponent<Collider>() ?? with.AddComponent<CapsuleCollider>()));
    }

    [Fact]
    public void AnEnemyChasesAttacksChangesMaterialsAndDies()
    {
        Level level = Play(4);
        EnemyController prefab = level.enemyPrefab.GetComponent<EnemyController>();
        // The dead body left on death gets its own tag, so the final check can count exactly one.
        prefab.deadcharacter.tag = "Dead";
        // Ten units is inside the 15-unit chase range that the theory below names, so the first
        // checks expect running toward the hero's position.
        GameObject enemy = Spawn(level, new Vector3(10, 0, 0));
        Frames(0.04f);
        Assert.True(Animator(enemy).GetBool("isRunning"));
        Assert.Equal(level.hero.transform.position, enemy.GetComponent<NavMeshAgent>().destination);
        // Moving the enemy close is expected to switch it from running to isAttack1.
        enemy.transform.position = new Vector3(1, 0, 0);
        Frames(0.04f);
        Assert.True(Animator(enemy).GetBool("isAttack1"));
        EnemyController controller = enemy.GetComponent<EnemyController>();
        // With three lives left, the checks expect the body's third child to wear newmaterial and
        // its fourth to have no material.
        controller.enemylifecount = 3;
        Frames(0.02f);
        Transform body = enemy.transform.GetChild(0);
        Assert.Same(prefab.newmaterial, body.GetChild(2).GetComponent<Renderer>().material);
        Assert.Null(body.GetChild(3).GetComponent<Renderer>().material);
        // At zero lives the enemy is destroyed. enemy == null uses the Object operator, which is
        // true for a destroyed object even though the test still holds the reference.
        controller.enemylifecount = 0;
        Frames(0.02f);
        Assert.True(enemy == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("Dead"));
        // KilledEnemyCount is static, so the expected 1 holds only if it starts at zero for this
        // test.
        Assert.Equal(1, HeroController.KilledEnemyCount);
    }

    [Theory]
    [InlineData(4, 20, false, false)]
    [InlineData(13, 20, false, true)]
    [InlineData(4, 10, true, false)]
    public void AnEnemyChasesWithin15UnitsOr55OnLevels13To17UnlessTheHeroFlies(int index, float distance, bool flying, bool chases)
    {
        // The rows trace the rule. On level 4 an enemy 20 units off stays idle. On level 13 the
        // same 20 units is within 55, so it runs. On level 4 an enemy 10 units off still stays
        // idle while isFlying is set.
        Level level = Play(index);
        GameObject enemy = Spawn(level, new Vector3(distance, 0, 0));
        // Set before any frames run, so the first update already sees the flag.
        HeroController.isFlying = flying;
        Frames(0.04f);
        Assert.Equal(chases, Animator(enemy).GetBool("isRunning"));
        Assert.Equal(!chases, Animator(enemy).GetBool("isidle"));
    }

    [Fact]
    public void AnEnemyGoesForTheCompanionWhenItIsNearer()
    {
        Level level = Play(4);
        // The companion, tagged CPlayer, stands 4 units from the enemy at 10, and the check
        // expects it as the destination instead of the hero.
        GameObject companion = Make("companion", "CPlayer", null, new Vector3(6, 0, 0));
        companion.AddComponent<Animator>();
        GameObject enemy = Spawn(level, new Vector3(10, 0, 0));
        Frames(0.04f);
        Assert.Equal(companion.transform.position, enemy.GetComponent<NavMeshAgent>().destination);
    }

    [Fact]
    public void AnEnemyFiresOneChunkPerFireRateAtTheEndOfItsAttackClip()
    {
        GameObject shooter = Make("shooter");
        shooter.AddComponent<Animator>().SetBool("isAttack1", true);
        fireControllerEnemy gun = shooter.AddComponent<fireControllerEnemy>();
        gun.chunks = Tagged("Chunk");
        gun.bulletPos = Make("muzzle").transform;
        Frames(0.02f);
        gun.fireRate = 2;
        // Counting from the gun's creation, there is no chunk by 0.94 s, one by 1.00 s, none again
        // by 1.50 s, none by 2.90 s and one by 3.10 s. So the second chunk follows the first by
        // about the fireRate of 2 seconds.
        Frames(0.92f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Chunk"));
        Frames(0.06f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Chunk"));
        Frames(0.5f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Chunk"));
        Frames(1.4f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Chunk"));
        Frames(0.2f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Chunk"));
    }

    [Fact]
    public void TheCompanionPunchesAnEnemyInReach()
    {
        GameObject hero = Make("hero", "Player");
        GameObject companion = Make("companion");
        companion.AddComponent<Animator>();
        companion.AddComponent<NavMeshAgent>();
        CompanionController controller = companion.AddComponent<CompanionController>();
        controller.player = hero.transform;
        controller.hitsound = new AudioClip();
        GameObject enemy = Make("enemy", "Enemy", null, new Vector3(0, 0, -1));
        // The enemy is one unit behind the companion, less than the 1.5 stoppingDistance on its
        // agent. The checks expect the companion to punch and face it, and the enemy to react and
        // play hitsound.
        enemy.AddComponent<NavMeshAgent>().stoppingDistance = 1.5f;
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        Frames(0.04f);
        Assert.True(Animator(companion).GetBool("isPunch"));
        Assert.Equal(new Vector3(0, 0, -1), companion.transform.forward);
        Assert.True(Animator(enemy).GetBool("isReact"));
        Assert.Contains(controller.hitsound, enemy.GetComponent<AudioSource>().oneShots);
        // At two units, past 1.5, the punch flag is expected to clear.
        enemy.transform.position = new Vector3(0, 0, -2);
        Frames(0.02f);
        Assert.False(Animator(companion).GetBool("isPunch"));
    }

    [Fact]
    public void ABulletKillsACitizenAndAnythingElseLeavesItAlone()
    {
        GameObject citizen = Make("citizen");
        citizen.AddComponent<CharterScript>();
        citizen.AddComponent<Animation>();
        CitizensController controller = citizen.AddComponent<CitizensController>();
        controller.killmessage = Level.Make("killmessage", "Untagged", null, false).AddComponent<Text>();
        Frames(0.02f);
        // An Untagged collider must leave the citizen alive with CharterScript on; only the object
        // tagged Bullet kills it. citizenslife is static, so the expected 1 assumes it starts at
        // one.
        Collide(citizen, Make("stone", "Untagged"));
        Assert.Equal(1, CitizensController.citizenslife);
        Assert.True(citizen.GetComponent<CharterScript>().enabled);
        Collide(citizen, Make("bullet", "Bullet"));
        Assert.False(citizen.GetComponent<CharterScript>().enabled);
        Assert.True(citizen.GetComponent<Animation>().IsPlaying("death"));
        Assert.Equal(0, CitizensController.citizenslife);
        Assert.True(controller.killmessage.gameObject.activeSelf);
        Assert.Equal("You Shot on Citizen !", controller.killmessage.text);
    }

    [Fact]
    public void ABulletBlastsACarUpAndAnythingElseLeavesItAlone()
    {
        GameObject car = Make("car", "Untagged", null, new Vector3(3, 0, 0));
        car.AddComponent<BlastCarsController>().blast = Tagged("Blast");
        Frames(0.02f);
        // The stone adds no Rigidbody. The bullet is expected to add one with a single upward
        // force of 0.1 and to place one Blast clone at the car, gone again 2.02 s later.
        Collide(car, Make("stone", "Untagged"));
        Assert.Null(car.GetComponent<Rigidbody>());
        Collide(car, Make("bullet", "Bullet"));
        GameObject blast = Assert.Single(GameObject.FindGameObjectsWithTag("Blast"));
        Assert.Equal(car.transform.position, blast.transform.position);
        Assert.Equal(new Vector3(0, 0.1f, 0), Assert.Single(car.GetComponent<Rigidbody>().forces));
        Frames(2.02f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Blast"));
    }

    [Fact]
    public void TheEnemyAttackRayIsCastEachFrameWithoutEffect()
    {
        GameObject attacker = Make("attacker");
        attacker.AddComponent<EnemyAttackController>().raycube = Make("raycube");
        GameObject hero = Make("hero", "Player", null, new Vector3(0, 0, 1));
        hero.AddComponent<CapsuleCollider>();
        // An empty log also means no SendMessage reported a missing receiver. The hero, one unit
        // ahead with a collider, is expected not to move.
        Frames(0.1f);
        Assert.Empty(Debug.logs);
        Assert.Equal(new Vector3(0, 0, 1), hero.transform.position);
    }

    // The punch fight: the hero, the fight's controller and one enemy with its three parts.
    static enemyDetector Fight(out GameObject hero, out GameObject enemy)
    {
        // The fight is set up as on level 3, with DetectEnemyNum.enemyTag equal to the enemy's
        // PlayerDetector value of 1.
        Application.loadedLevel = 3;
        DetectEnemyNum.enemyTag = 1;
        hero = Make("hero", "Player");
        hero.AddComponent<Animation>();
        enemy = Make("enemy", "Enemy", null, new Vector3(0, 0, 1));
        enemy.AddComponent<Animation>();
        // PlayerDetector declares its own numeric tag member, which hides Component.tag, so the
        // GameObject keeps its Enemy tag.
        enemy.AddComponent<PlayerDetector>().tag = 1;
        GameObject body = Make("body", "Untagged", enemy);
        // The body is the enemy's first child, and part0 to part2 are its children 0 to 2, which
        // the punch checks index into.
        for (int i = 0; i < 3; i++) Make("part" + i, "Untagged", body);
        GameObject controller = Make("fight");
        controller.AddComponent<AudioSource>();
        controller.AddComponent<LookAtTarget2>();
        enemyDetector fight = controller.AddComponent<enemyDetector>();
        fight.player = hero;
        fight.Enemies = new[] { enemy };
        // Frames run here so the new scripts have run before a test calls btn_Punch.
        Frames(0.04f);
        return fight;
    }

    [Fact]
    public void ThreePunchesInRangeHideTwoPartsAndKillTheEnemy()
    {
        GameObject hero, enemy;
        enemyDetector fight = Fight(out hero, out enemy);
        Transform body = enemy.transform.GetChild(0);
        fight.btn_Punch();
        Frames(0.04f);
        Assert.False(body.GetChild(1).gameObject.activeSelf);
        Assert.True(body.GetChild(2).gameObject.activeSelf);
        // A second punch straight after the first is expected to leave part 2 showing; only after
        // a 2.2 s wait does the next punch hide it.
        fight.btn_Punch();
        Frames(0.04f);
        Assert.True(body.GetChild(2).gameObject.activeSelf);
        Frames(2.2f);
        fight.btn_Punch();
        Frames(0.04f);
        Assert.False(body.GetChild(2).gameObject.activeSelf);
        Frames(2.2f);
        // The fourth call is the third that counts. The enemy is retagged Done, its body is
        // hidden, enemyCounter reaches 1 and death plays; 2.02 s later the enemy is destroyed.
        fight.btn_Punch();
        Frames(0.04f);
        Assert.Equal("Done", enemy.tag);
        Assert.False(body.gameObject.activeSelf);
        Assert.Equal(1, enemyDetector.enemyCounter);
        Assert.True(enemy.GetComponent<Animation>().IsPlaying("death"));
        Frames(2.02f);
        Assert.True(enemy == null);
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void TheEnemyStrikesTheHeroOnlyWhenNotPunchedFirst(bool punch, bool struck)
    {
        GameObject hero, enemy;
        enemyDetector fight = Fight(out hero, out enemy);
        fight.punchSound = new AudioClip();
        Assert.True(bar2.playerHealth);
        // When a row punches, it does so 0.5 s in. 0.8 s later, only the row without a punch
        // expects the hero to be playing hit, and both rows expect exactly one punchSound
        // one-shot.
        Frames(0.5f);
        if (punch) fight.btn_Punch();
        Frames(0.8f);
        Assert.Equal(struck, hero.GetComponent<Animation>().IsPlaying("hit"));
        Assert.Single(fight.GetComponent<AudioSource>().oneShots, clip => clip == fight.punchSound);
    }

    [Theory]
    [InlineData(1.4f, 1)]
    [InlineData(1.6f, 0)]
    public void TheFightResetsAtARangeOf1Point5(float range, int punchesCounted)
    {
        GameObject hero, enemy;
        enemyDetector fight = Fight(out hero, out enemy);
        fight.btn_Punch();
        Frames(0.04f);
        // After one counted punch, moving the enemy to 1.4 keeps enemyLifeCount at 1 and
        // LookAtTarget2 on. Moving it to 1.6, past 1.5, resets the count to 0 and turns
        // LookAtTarget2 off.
        enemy.transform.position = new Vector3(0, 0, range);
        Frames(0.04f);
        Assert.Equal(punchesCounted, enemyDetector.enemyLifeCount);
        Assert.Equal(punchesCounted == 1, fight.GetComponent<LookAtTarget2>().enabled);
    }

    [Theory]
    [InlineData(3, 2)]
    [InlineData(4, 1)]
    public void TheHerosRayPicksTheEnemyToFightOnLevels3And8And13(int index, int enemyTag)
    {
        Application.loadedLevel = index;
        GameObject hero = Make("hero", "Player");
        hero.AddComponent<CapsuleCollider>();
        hero.AddComponent<DetectEnemyNum>();
        // The enemy is 1.2 units straight ahead of the hero, both have colliders, and its
        // PlayerDetector value is 2.
        GameObject enemy = Make("enemy", "Enemy", null, new Vector3(0, 0, 1.2f));
        enemy.AddComponent<CapsuleCollider>();
        enemy.AddComponent<PlayerDetector>().tag = 2;
        enemy.AddComponent<CharterScript>();
        enemy.AddComponent<Animation>();
        enemyDetector.canPunch = false;
        Frames(0.04f);
        // On level 3, enemyTag is expected to take the enemy's 2, with canPunch set, idle2 playing
        // and CharterScript off. On level 4 none of that happens, and enemyTag is expected to be
        // 1.
        Assert.Equal(enemyTag, DetectEnemyNum.enemyTag);
        Assert.Equal(index == 3, enemyDetector.canPunch && enemy.GetComponent<Animation>().IsPlaying("idle2"));
        Assert.Equal(index != 3, enemy.GetComponent<CharterScript>().enabled);
        // With the enemy retagged, the next frame is expected to clear bar2.playerHealth on both
        // levels.
        enemy.tag = "Untagged";
        bar2.playerHealth = true;
        Frames(0.02f);
        Assert.False(bar2.playerHealth);
    }

    [Theory]
    [InlineData("Enemy", false, 5)]
    [InlineData("PoliceMan", false, 6)]
    [InlineData("PoliceMan", true, 5)]
    public void AGunShotFliesAndHurtsEnemiesButPolicemenOnlyWithTheMachineGun(string tag, bool machineGun, int lifeLeft)
    {
        Level level = Play(4);
        // Spawn's third argument gives the target its tag, 30 units out.
        GameObject target = Spawn(level, new Vector3(30, 0, 0), tag);
        GameObject gun = Make("gun");
        gun.AddComponent<AudioSource>();
        fireController shooter = gun.AddComponent<fireController>();
        shooter.chunks = Tagged("Muzzle");
        shooter.bullets = Tagged("Bullet");
        shooter.bullethit = Tagged("BulletHit");
        shooter.bulletPos = Make("bulletPos", "Untagged", null, new Vector3(0, 1, 0)).transform;
        Frames(0.04f);
        // One frame after this is set, the bullet is expected 12 units along z from bulletPos at
        // (0, 1, 0), with one shot sound and one Muzzle clone. Both clones are expected gone half
        // a second later.
        fireController.isBulletFired = true;
        Frames(0.04f);
        GameObject bullet = Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
        Assert.Equal(new Vector3(0, 1, 12), bullet.transform.position);
        Assert.Single(gun.GetComponent<AudioSource>().oneShots);
        Assert.Single(GameObject.FindGameObjectsWithTag("Muzzle"));
        Frames(0.5f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Muzzle"));
        HeroController.isMachineGun = machineGun;
        // The collision goes to the gun, not the target. An Enemy loses one of its 6 lives either
        // way, and a PoliceMan only with isMachineGun set. One BulletHit clone appears exactly
        // when a life is lost.
        Collide(gun, target);
        Assert.Equal(lifeLeft, target.GetComponent<EnemyController>().enemylifecount);
        Assert.Equal(lifeLeft == 5, GameObject.FindGameObjectsWithTag("BulletHit").Length == 1);
    }

    [Fact]
    public void BulletFireClonesABulletOneUnitForward()
    {
        GameObject bullet = Tagged("Bullet");
        // A 90-degree yaw on the prefab turns forward (0, 0, 1) into (1, 0, 0), so the clone is
        // expected at (1, 0, 0).
        bullet.transform.rotation = Quaternion.Euler(0, 90, 0);
        Make("gun").AddComponent<BulletFire>().bullet = bullet;
        Frames(0.02f);
        BulletFire.isfired = true;
        Frames(0.02f);
        Assert.Equal(new Vector3(1, 0, 0), Assert.Single(GameObject.FindGameObjectsWithTag("Bullet")).transform.position);
        // The flag is expected back at false after the shot, so setting it once fires once.
        Assert.False(BulletFire.isfired);
    }

    [Fact]
    public void ABulletMovesAtScaledSpeedForTwoRealSeconds()
    {
        GameObject bullet = Make("bullet");
        bullet.AddComponent<Bullet>();
        // Time.timeScale is static. The bullet is expected at z 0.4 after 1 s and destroyed
        // between 1.98 s and 2.04 s, so its lifetime does not stretch with the halved scale.
        Time.timeScale = 0.5f;
        Frames(1f);
        Assert.Equal(0.4f, bullet.transform.position.z, 3);
        Frames(0.98f);
        Assert.True(bullet != null);
        Frames(0.06f);
        Assert.True(bullet == null);
    }

    [Fact]
    public void BulletDestroyRemovesAnEnabledBulletAfterTwoSecondsButNotADisabledOne()
    {
        GameObject bullet = Make("bullet");
        bullet.AddComponent<BulletDestroy>();
        GameObject kept = Make("kept");
        kept.AddComponent<BulletDestroy>();
        Frames(1f);
        // Deactivated at 1 s, the second bullet is expected to survive past 4 s, while the first
        // is destroyed between 1.98 s and 2.02 s.
        kept.SetActive(false);
        Frames(0.98f);
        Assert.True(bullet != null);
        Frames(0.04f);
        Assert.True(bullet == null);
        Frames(2f);
        Assert.True(kept != null);
    }

    [Fact]
    public void AMissileHeadsForTheTargetPointAndGoesOnCollision()
    {
        // targetPoint is static and set before the missile exists. After 0.04 s the missile is
        // expected at 14 on its way to 20, and one frame after hitting a plain wall it is
        // destroyed.
        destroyOnCollision.targetPoint = new Vector3(20, 0, 0);
        GameObject missile = Make("missile");
        missile.AddComponent<destroyOnCollision>();
        Frames(0.04f);
        Assert.Equal(new Vector3(14, 0, 0), missile.transform.position);
        Collide(missile, Make("wall"));
        Frames(0.02f);
        Assert.True(missile == null);
    }

    /// <summary>
    /// Fields are set by name through reflection, so each type needs public instance fields Missile
    /// and MissilePos and a public static chunkschk; a missing one makes GetField give null and the
    /// call throw. Counting from when chunkschk is set, a missile sits at z = push at 0.02 s. None
    /// is left at period minus 0.04 s, and a new one exists by period plus 0.04 s.
    /// </summary>
    static void Emits(Type type, float period, float push)
    {
        GameObject emitter = Make("emitter");
        Component script = Add(emitter, type);
        type.GetField("Missile").SetValue(script, Tagged("Missile"));
        type.GetField("MissilePos").SetValue(script, Make("muzzle"));
        Frames(0.02f);
        type.GetField("chunkschk").SetValue(null, true);
        Frames(0.02f);
        Assert.Equal(push, Assert.Single(GameObject.FindGameObjectsWithTag("Missile")).transform.position.z);
        Frames(period - 0.06f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Missile"));
        Frames(0.08f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Missile"));
    }

    [Theory]
    [InlineData(typeof(chunks))]
    [InlineData(typeof(chunks1))]
    [InlineData(typeof(chunks2))]
    public void PushingChunkEmittersFireAgainEvery2Point5Seconds(Type type)
    {
        // Pushing emitters leave the missile one unit along z and fire again every 2.5 s.
        Emits(type, 2.5f, 1f);
    }

    [Theory]
    [InlineData(typeof(chunks3))]
    [InlineData(typeof(chunks4))]
    [InlineData(typeof(chunks5))]
    [InlineData(typeof(chunks6))]
    [InlineData(typeof(chunks7))]
    [InlineData(typeof(chunks8))]
    [InlineData(typeof(chunks35))]
    [InlineData(typeof(chunks36))]
    [InlineData(typeof(chunks37))]
    [InlineData(typeof(chunks38))]
    [InlineData(typeof(chunks39))]
    [InlineData(typeof(chunks40))]
    public void StillChunkEmittersFireAgainEveryThreeSeconds(Type type)
    {
        // Still emitters leave the missile at z 0 and fire again every 3 s.
        Emits(type, 3f, 0f);
    }
}
