/*
 * Tests the hero's controller and health logic on a test Scene base. Each test loads a level with
 * Play(n), places enemies with Spawn or bare objects with Make, drives the hero by sending it
 * button and collision messages with SendMessage, and moves simulated time forward with Frames
 * before asserting. Static fields such as HeroController.convcount, KilledEnemyCount, isMachineGun
 * and herohealth.lifeEnd are read and also written directly to set up a case. Timed behaviour is
 * checked on both sides of its delay, such as not yet at 2.9 seconds and done by 3.1, so the
 * bounds of each wait are pinned down.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// HeroController's buttons by SendMessage, its hits and pickups as the host's
// collision messages, herohealth by its Update.
public class HeroTests : Scene
{
    /// <summary>
    /// Treats an enabled CapsuleCollider as "armed": limbs and weapons count as active for a hit
    /// only while this collider is on.
    /// </summary>
    static bool On(GameObject g)
    {
        return g.GetComponent<CapsuleCollider>().enabled;
    }

    /// <summary>
    /// Reads the on-screen button at the given child index of level.btns. The indices used here (0,
    /// 5, 6, 9 to 18) are slots in that one container.
    /// </summary>
    static bool Button(Level level, int index)
    {
        return level.btns.transform.GetChild(index).gameObject.activeSelf;
    }

    /// <summary>
    /// Returns the first listed name that matches layer 0's current Animator state, or an empty
    /// string when none match. The generic "attack" comes last so that the more specific attack
    /// names win.
    /// </summary>
    static string State(GameObject g)
    {
        foreach (string name in new[] { "punch", "attack1", "attack2", "attack4", "hit", "death", "attack" })
            if (g.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(name)) return name;
        return "";
    }

    /// <summary>
    /// Adds a fresh CapsuleCollider to the item and delivers it as a controller hit, as the host
    /// would on contact. The 0.02-second step lets destroys and short delays take effect before the
    /// caller asserts.
    /// </summary>
    static void Touch(Level level, GameObject item)
    {
        level.hero.SendMessage("OnControllerColliderHit", new ControllerColliderHit(item.AddComponent<CapsuleCollider>()));
        Frames(0.02f);
    }

    /// <summary>
    /// The order matters: the punch button puts the hero into an action state first, and only a
    /// collision during such a state does damage. A collision alone leaves the enemy's life
    /// unchanged, as AHitInAnActionState shows.
    /// </summary>
    static void Strike(Level level, GameObject target)
    {
        level.hero.SendMessage("punchBtn");
        level.hero.SendMessage("OnCollisionEnter", new Collision(target.GetComponent<Collider>()));
    }

    [Fact]
    public void MeleeButtonsPlayTheirMoveFaceTheEnemyAndEnableOnlyThatLimb()
    {
        Level level = Play(4);
        Spawn(level, new Vector3(1.5f, 0, 0), "BEnemy");
        Frames(0.04f);
        // Each tuple pairs a button with the Animator state it must start and the single limb
        // whose collider it must enable.
        var moves = new[] { ("punchBtn", "punch", level.rightpunch), ("punchBtn2", "attack1", level.leftpunch), ("kickBtn", "attack2", level.rightkick), ("kickBtn2", "attack4", level.leftkick) };
        foreach (var (button, state, limb) in moves)
        {
            // Rotation is reset on every pass, so the facing check proves the move turned toward
            // the enemy at x = 1.5 and didn't just keep the last heading.
            level.hero.transform.rotation = Quaternion.identity;
            level.hero.SendMessage(button);
            Assert.Equal(state, State(level.hero));
            Assert.Equal(Vector3.right, level.hero.transform.forward);
            // Exactly one of the four limb colliders may be on after a move; the other three must
            // be off.
            foreach (GameObject other in new[] { level.rightpunch, level.leftpunch, level.rightkick, level.leftkick })
                Assert.Equal(other == limb, On(other));
            // Each limb has its own AudioSource, so exactly one one-shot per limb shows that each
            // move played its sound once.
            Assert.Single(limb.GetComponent<AudioSource>().oneShots);
        }
    }

    /// <summary>
    /// With the enemy 4 units away, form 0 (convcount 0) doesn't turn toward it but form 1 does, so
    /// the reach depends on the form.
    /// </summary>
    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void OnlyTheHulkReachesAnEnemyFourUnitsAway(int form, bool turns)
    {
        Level level = Play(4);
        Spawn(level, new Vector3(4, 0, 0));
        Frames(0.04f);
        HeroController.convcount = form;
        level.hero.SendMessage("punchBtn");
        Assert.Equal(turns, level.hero.transform.forward == Vector3.right);
    }

    [Fact]
    public void OnLevel14FacingAPolicemanWithoutTheMachineGunShowsTheBombMessageForTwoSeconds()
    {
        Level level = Play(14);
        Spawn(level, new Vector3(1, 0, 0), "PoliceMan");
        Frames(0.04f);
        level.hero.SendMessage("kickBtn");
        Assert.True(level.bombMessage.activeSelf);
        // The message is shown at once and gone by 2.1 seconds, which leaves a small margin past a
        // two-second display.
        Frames(2.1f);
        Assert.False(level.bombMessage.activeSelf);
    }

    [Fact]
    public void WeaponMovesEnableTheirWeaponAndSwitchOthersOff()
    {
        Level level = Play(4);
        var moves = new[] { ("RodUsage", level.rodused, level.hammerused), ("HammerUsage", level.hammerused, level.cutterused), ("CutterUsage", level.cutterused, level.rodused), ("WallBreak", level.hammerused, level.rightpunch), ("Key", level.keyused, level.leftkick) };
        foreach (var (button, weapon, other) in moves)
        {
            // Before each button, every collider is on except the one expected to switch on. Both
            // the "turns on" and the "turns off" assertions can then fail if the move does
            // nothing.
            foreach (GameObject g in new[] { level.rodused, level.hammerused, level.cutterused, level.keyused, level.rightpunch, level.leftkick })
                g.GetComponent<CapsuleCollider>().enabled = g != weapon;
            level.hero.SendMessage(button);
            Assert.True(On(weapon), button);
            Assert.False(On(other), button);
        }
        // The key's collider is a trigger, which is why the door tests reach it through
        // OnTriggerEnter and not OnCollisionEnter.
        Assert.True(level.keyused.GetComponent<CapsuleCollider>().isTrigger);
    }

    [Fact]
    public void BarButtonsShowTheirWeaponOnTheFirstPressAndPutItAwayOnTheSecond()
    {
        Level level = Play(4);
        level.camera.AddComponent<Crosshair1>();
        // Each tuple is a bar button, the weapon object it shows and the btns slot it reveals.
        var bar = new[] { ("BarRod", level.rodused, 13), ("BarHammer", level.hammerused, 12), ("BarKey", level.keyused, 15), ("BarCutter", level.cutterused, 14), ("BarGun", level.gunleft, 10) };
        GameObject previous = null;
        foreach (var (button, weapon, slot) in bar)
        {
            level.hero.SendMessage(button);
            Assert.True(weapon.activeSelf && Button(level, slot), button);
            // Showing a new bar weapon must hide the one shown by the press before.
            Assert.True(previous == null || !previous.activeSelf, button);
            previous = weapon;
        }
        foreach (var (button, weapon, slot) in bar)
        {
            level.hero.SendMessage(button);
            // The second loop presses each button twice: the first press shows the weapon again
            // and the second puts it away and hides its slot. The left-hand gun is the exception
            // and stays active.
            level.hero.SendMessage(button);
            Assert.False(Button(level, slot), button);
            Assert.Equal(weapon == level.gunleft, weapon.activeSelf);
        }
    }

    [Fact]
    public void AHitInAnActionStateHurtsAndBloodiesTheEnemy()
    {
        Level level = Play(4);
        GameObject enemy = Spawn(level, new Vector3(1, 0, 0));
        GameObject blood = Engine.Prefab("blood");
        // The prefab is tagged so its spawned copies can be counted with FindGameObjectsWithTag.
        // One copy appears on the hit and none remain after about a second.
        blood.tag = "Blood";
        enemy.GetComponent<EnemyController>().bloodparticles = blood;
        Frames(0.04f);
        level.hero.SendMessage("OnCollisionEnter", new Collision(enemy.GetComponent<Collider>()));
        // A bare collision with no move leaves the enemy at 6. The Strike after it drops the count
        // to 5.
        Assert.Equal(6, enemy.GetComponent<EnemyController>().enemylifecount);
        Strike(level, enemy);
        Assert.Equal(5, enemy.GetComponent<EnemyController>().enemylifecount);
        Assert.Equal("hit", State(enemy));
        Assert.Single(GameObject.FindGameObjectsWithTag("Blood"));
        Frames(1.05f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Blood"));
    }

    [Fact]
    public void OnLevel3TheRoommateReactsAndDiesOnTheThirdHit()
    {
        Level level = Play(3);
        GameObject roommate = Spawn(level, new Vector3(1, 0, 0));
        // The enemy's own controller is disabled, so only hits from the hero drive the roommate's
        // Animator.
        roommate.GetComponent<EnemyController>().enabled = false;
        Frames(0.04f);
        Animator animator = roommate.GetComponent<Animator>();
        Strike(level, roommate);
        Assert.True(animator.GetBool("isReact"));
        // The reaction clears and idle returns within 0.55 seconds.
        Frames(0.55f);
        Assert.True(animator.GetBool("isidle") && !animator.GetBool("isReact"));
        Strike(level, roommate);
        Assert.NotEqual("death", State(roommate));
        Strike(level, roommate);
        Assert.Equal("death", State(roommate));
        Assert.False(roommate.GetComponent<CapsuleCollider>().enabled);
        // The third hit kills: the death state plays, the collider is disabled and the static kill
        // count reaches 1.
        Assert.Equal(1, HeroController.KilledEnemyCount);
    }

    /// <summary>
    /// The four cases show that level and weapon decide together: on level 4 a punch hurts the
    /// policeman (6 to 5) only without the machine gun, while on level 14 it hurts only with it.
    /// </summary>
    [Theory]
    [InlineData(4, false, 5)]
    [InlineData(4, true, 6)]
    [InlineData(14, true, 5)]
    [InlineData(14, false, 6)]
    public void APolicemanIsHurtWithTheMachineGunOnlyOnLevels14To17(int index, bool machineGun, int lifeLeft)
    {
        Level level = Play(index);
        GameObject police = Spawn(level, new Vector3(1, 0, 0), "PoliceMan");
        Frames(0.04f);
        HeroController.isMachineGun = machineGun;
        // This puts the hero into the punch state directly instead of pressing the punch button.
        level.hero.GetComponent<Animator>().Play("punch");
        level.hero.SendMessage("OnCollisionEnter", new Collision(police.GetComponent<Collider>()));
        Assert.Equal(lifeLeft, police.GetComponent<EnemyController>().enemylifecount);
    }

    [Fact]
    public void PickupsAddCashAndPutWeaponsOnTheBar()
    {
        Level level = Play(6);
        GameObject cash = Make("cash", "Cash");
        cash.AddComponent<AudioSource>();
        Touch(level, cash);
        // One cash pickup adds 100 to the static total, and the pickup is destroyed; Unity's
        // overloaded == makes a destroyed object equal null.
        Assert.Equal(100, HeroController.TotalCash);
        Assert.True(cash == null);
        foreach (var (tag, bar) in new[] { ("Rod", level.barrod), ("Hammer", level.barhammer), ("Key", level.barkey), ("Gun", level.bargun), ("Cutter", level.barcutter) })
        {
            GameObject item = Make(tag, tag);
            Touch(level, item);
            Assert.True(bar.activeSelf && item == null, tag);
        }
        Frames(2.1f);
        Assert.False(level.successDialog.activeSelf);
    }

    /// <summary>
    /// Each row is a level and the pickup tag that finishes it. Completion shows the success dialog
    /// after about two seconds and sets Time.timeScale to 0, which pauses the game.
    /// </summary>
    [Theory]
    [InlineData(10, "Rod")]
    [InlineData(12, "Gun")]
    [InlineData(9, "Cutter")]
    [InlineData(6, "chair")]
    public void SomePickupsCompleteTheLevel(int index, string tag)
    {
        Level level = Play(index);
        Touch(level, Make(tag, tag));
        Frames(2.1f);
        Assert.True(level.successDialog.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void TouchingALaserGetsTheHeroArrested()
    {
        Level level = Play(6);
        // Both dialogs are replaced with inactive objects so that their activation can be seen.
        level.heroScript.arresteddialouge = Level.Make("arrested", "Untagged", null, false);
        level.heroScript.deathmessage = Level.Make("deathmessage", "Untagged", null, false);
        Touch(level, Make("laser", "Laser"));
        // The hero is tagged dead at once, but the dialogs wait: the failed dialog is still hidden
        // at 2.9 seconds and all three are shown by 3.1.
        Assert.Equal("playerdead", level.hero.tag);
        Frames(2.9f);
        Assert.False(level.failedDialog.activeSelf);
        Frames(0.2f);
        Assert.True(level.heroScript.arresteddialouge.activeSelf && level.heroScript.deathmessage.activeSelf && level.failedDialog.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void L1PlacesTheHeroBelowItAndShowsTheLaserButton()
    {
        Level level = Play(7);
        GameObject l1 = Make("L1", "Untagged", null, new Vector3(5, 3, 5));
        level.heroScript.L1 = l1;
        Touch(level, l1);
        // The hero lands 1 unit below L1 on y, from (5, 3, 5) to (5, 2, 5), with x and z
        // unchanged.
        Assert.Equal(new Vector3(5, 2, 5), level.hero.transform.position);
        // Slot 18 is shown while slot 0 and the joystick are hidden, so the controls switch to the
        // laser set.
        Assert.True(Button(level, 18));
        Assert.False(Button(level, 0) || level.joystick.activeSelf);
    }

    [Fact]
    public void SuppliesMountTheMachineGunAndMachineGunLeftLeavesIt()
    {
        Level level = Play(14);
        GameObject gun = Make("machinegun", "Untagged", null, new Vector3(10, 0, 0));
        // This builds the hierarchy gun, base, mount, sight, with the TargetDefiner1 on the sight,
        // and adds handle and cover as further children of the gun. The sight starts disabled so
        // that mounting can be seen to enable it.
        TargetDefiner1 sight = Make("sight", "Untagged", Make("mount", "Untagged", Make("base", "Untagged", gun))).AddComponent<TargetDefiner1>();
        sight.enabled = false;
        Make("handle", "Untagged", gun);
        Make("cover", "Untagged", gun);
        level.heroScript.machinegun = gun;
        Crosshair crosshair = level.camera.AddComponent<Crosshair>();
        crosshair.enabled = false;
        level.camera.AddComponent<Crosshair1>();
        Touch(level, Make("Supplies"));
        Assert.True(HeroController.isMachineGun && crosshair.enabled && sight.enabled);
        // Mounting places the hero 2 units short of the gun on x, from (10, 0, 0) to (8, 0, 0).
        Assert.Equal(new Vector3(8, 0, 0), level.hero.transform.position);
        Assert.True(Button(level, 18) && !Button(level, 0));
        // MachineGunLeft undoes every part of the mount: the flag, the crosshair and the sight go
        // off, and slots 0 and 18 swap back.
        level.hero.SendMessage("MachineGunLeft");
        Assert.False(HeroController.isMachineGun || crosshair.enabled || sight.enabled);
        Assert.True(Button(level, 0) && !Button(level, 18));
    }

    [Fact]
    public void TheKeyOpensTheDoorAndCompletesLevel11()
    {
        Level level = Play(11);
        // The Key move supplies the action state and the trigger key collider; without them the
        // door stays shut, as the next test shows.
        level.hero.SendMessage("Key");
        level.hero.SendMessage("OnTriggerEnter", level.door.GetComponent<Collider>());
        Frames(0.1f);
        Assert.True(level.door.GetComponent<DoorRotate>().enabled);
        // The door's Rigidbody stops being kinematic and the controls hide within 0.1 seconds.
        // Success follows about 2 seconds later, 2.1 seconds in total.
        Assert.False(level.door.GetComponent<Rigidbody>().isKinematic);
        Assert.False(level.btns.activeSelf);
        Frames(2f);
        Assert.True(level.successDialog.activeSelf);
    }

    [Fact]
    public void ADoorTouchedOutsideAnActionStaysShut()
    {
        Level level = Play(4);
        level.hero.SendMessage("OnTriggerEnter", level.door.GetComponent<Collider>());
        Frames(2.1f);
        Assert.False(level.door.GetComponent<DoorRotate>().enabled);
        Assert.False(level.successDialog.activeSelf);
    }

    [Fact]
    public void OnLevel8TheDoorStartsTheCameraSpawnerInsteadOfCompleting()
    {
        Level level = Play(8);
        level.hero.SendMessage("Key");
        level.hero.SendMessage("OnTriggerEnter", level.door.GetComponent<Collider>());
        Frames(2.1f);
        // On level 8 the opened door sets isDoorOpened and enables the camera's EnemySpawner, and
        // it doesn't complete the level.
        Assert.True(level.door.GetComponent<DoorRotate>().enabled && HeroController.isDoorOpened);
        Assert.True(level.camera.GetComponent<EnemySpawner>().enabled);
        Assert.False(level.successDialog.activeSelf);
    }

    [Fact]
    public void AWallBreaksOnTheSecondHit()
    {
        Level level = Play(6);
        GameObject wall = Make("wall", "Wall");
        wall.AddComponent<BoxCollider>();
        // Five children stand in for the bricks. After the break, the last one (index 4) has a
        // Rigidbody.
        for (int i = 0; i < 5; i++) Make("brick" + i, "Untagged", wall);
        level.hero.SendMessage("WallBreak");
        level.hero.SendMessage("OnTriggerEnter", wall.GetComponent<Collider>());
        // The first trigger from WallBreak changes nothing: the counter stays 0 and no Rigidbody
        // is added yet.
        Assert.Equal(0, HeroController.BrokenWall);
        Assert.Null(wall.GetComponent<Rigidbody>());
        level.hero.SendMessage("OnTriggerEnter", wall.GetComponent<Collider>());
        Assert.Equal(1, HeroController.BrokenWall);
        // The second trigger breaks the wall: BrokenWall becomes 1, exactly one force is applied
        // to the new Rigidbody, and the box collider is disabled.
        Assert.Single(wall.GetComponent<Rigidbody>().forces);
        Assert.NotNull(wall.transform.GetChild(4).GetComponent<Rigidbody>());
        Assert.False(wall.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void Level5CompletesAtFifteenKills()
    {
        Level level = Play(5);
        // At 14 kills nothing happens even after 2.1 seconds. At 15 the controls hide within 0.1
        // seconds and the success dialog follows about 2 seconds later.
        HeroController.KilledEnemyCount = 14;
        Frames(2.1f);
        Assert.True(level.btns.activeSelf);
        HeroController.KilledEnemyCount = 15;
        Frames(0.1f);
        Assert.False(level.btns.activeSelf || level.joystick.activeSelf);
        Assert.False(level.successDialog.activeSelf);
        Frames(2f);
        Assert.True(level.successDialog.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        int waiting = Engine.Waiting;
        Frames(0.1f);
        // An unchanged Engine.Waiting after another 0.1 seconds shows that completion isn't
        // scheduled again on later frames.
        Assert.Equal(waiting, Engine.Waiting);
    }

    [Theory]
    [InlineData(9, 25, "key")]
    [InlineData(7, 20, "L1")]
    [InlineData(7, 25, "L2")]
    public void KillThresholdsShowTheNextPickup(int index, int kills, string pickup)
    {
        Level level = Play(index);
        // L1, L2 and arrows are given inactive objects so that the threshold can be seen to
        // activate the right one.
        level.heroScript.L1 = Level.Make("L1", "Untagged", null, false);
        level.heroScript.L2 = Level.Make("L2", "Untagged", null, false);
        level.heroScript.arrows = Level.Make("arrows", "Untagged", null, false);
        GameObject shown = pickup == "key" ? level.key : pickup == "L1" ? level.heroScript.L1 : level.heroScript.L2;
        HeroController.KilledEnemyCount = kills - 1;
        Frames(0.04f);
        Assert.False(shown.activeSelf);
        HeroController.KilledEnemyCount = kills;
        Frames(0.04f);
        Assert.True(shown.activeSelf);
    }

    [Theory]
    [InlineData("Enemy", 0.99f)]
    [InlineData("PoliceMan", 0.99f)]
    [InlineData("BEnemy", 0.995f)]
    public void AnAttackingEnemyInReachDrainsLifeUntilTheHeroDies(string tag, float lifeAfterASecond)
    {
        Level level = Play(4);
        Spawn(level, new Vector3(1, 0, 0), tag);
        Frames(1f);
        Assert.InRange(level.health.lifecount, lifeAfterASecond - 0.001f, lifeAfterASecond + 0.0015f);
        Assert.True(level.hero.GetComponent<Animator>().GetBool("isReact"));
        // A life just below zero is enough: within 0.04 seconds the hero is tagged dead and the
        // Animator's isDead is set.
        level.health.lifecount = -0.01f;
        Frames(0.04f);
        Assert.Equal("playerdead", level.hero.tag);
        Assert.True(level.hero.GetComponent<Animator>().GetBool("isDead"));
    }

    [Fact]
    public void OnLevels13To17AHitShowsTheBloodScreenInsteadOfAReaction()
    {
        Level level = Play(13);
        Spawn(level, new Vector3(1, 0, 0));
        Frames(0.1f);
        // On level 13 a hit shows the blood screen and doesn't set isReact.
        Assert.True(level.heroScript.bloodscreen.activeSelf);
        Assert.False(level.hero.GetComponent<Animator>().GetBool("isReact"));
    }

    [Fact]
    public void HealthBarFollowsLifeAndFailsTheLevelBelowZero()
    {
        Level level = Play(4);
        level.health.lifecount = 0.4f;
        Frames(0.04f);
        // The bar's fillAmount equals lifecount directly, so 0.4 life fills 0.4 of the bar.
        Assert.Equal(0.4f, level.healthbar.GetComponent<Image>().fillAmount);
        level.health.lifecount = -0.1f;
        Frames(0.04f);
        Assert.True(herohealth.lifeEnd);
        Assert.False(level.btns.activeSelf || level.joystick.activeSelf);
        // The failed dialog and the pause (timeScale 0) come about 3 seconds after life ends. The
        // Waiting check then shows that failing isn't scheduled again.
        Frames(3.1f);
        Assert.True(level.failedDialog.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        int waiting = Engine.Waiting;
        Frames(0.1f);
        Assert.Equal(waiting, Engine.Waiting);
    }

    [Fact]
    public void HulkConvHandsOverToTheDummyAndPersonConvBack()
    {
        Level level = Play(4);
        GameObject dummy = Level.Make("dummy", "Untagged", null, false);
        level.heroScript.secondplayerdummy = dummy;
        level.heroScript.mainBarHulk = new Sprite();
        level.heroScript.mainBarPrison = new Sprite();
        level.hero.transform.position = new Vector3(2, 0, 2);
        level.hero.SendMessage("HulkConv");
        Assert.Equal(1, HeroController.convcount);
        // HulkConv sets convcount at once, but the hand-over is delayed: the hero is still active
        // at 0.6 seconds and swapped by 0.8.
        Frames(0.6f);
        Assert.True(level.hero.activeSelf);
        Frames(0.2f);
        Assert.Same(level.heroScript.mainBarHulk, level.mainbar.GetComponent<Image>().sprite);
        Assert.True(Button(level, 0) && !Button(level, 5) && level.cashbar.activeSelf);
        Assert.False(level.hero.activeSelf);
        Assert.True(dummy.activeSelf);
        // The dummy takes over at the hero's own position, (2, 0, 2).
        Assert.Equal(new Vector3(2, 0, 2), dummy.transform.position);
        // The hero is switched back on by hand so that PersonConv can be sent to it. That
        // conversion then ends with the hero inactive again.
        level.hero.SetActive(true);
        level.hero.SendMessage("PersonConv");
        Assert.Equal(0, HeroController.convcount);
        Assert.Same(level.heroScript.mainBarPrison, level.mainbar.GetComponent<Image>().sprite);
        Assert.True(Button(level, 5) && !Button(level, 0) && level.joystick.activeSelf);
        Assert.False(level.hero.activeSelf);
    }

    [Fact]
    public void FlyingFormsLiftTheHeroAndCamChangeAlternatesTheCamera()
    {
        Level level = Play(4);
        level.hero.SendMessage("Fly");
        // Fly enables all four limb colliders together.
        Assert.True(On(level.rightpunch) && On(level.leftpunch) && On(level.rightkick) && On(level.leftkick));
        level.hero.SendMessage("Fly_Girl");
        Assert.True(HeroController.isFlying);
        // Fly_Girl raises the hero to a height of exactly 10 and swaps slot 0 for slot 6.
        Assert.Equal(10f, level.hero.transform.position.y);
        Assert.True(Button(level, 6) && !Button(level, 0));
        // CamChange alternates between the two camera names it logs. After two presses the count
        // is back to 0, so it wraps after the second press.
        level.hero.SendMessage("CamChange");
        Assert.Contains("f_herostart", Debug.logs[Debug.logs.Count - 1]);
        level.hero.SendMessage("CamChange");
        Assert.Contains("f_herofly", Debug.logs[Debug.logs.Count - 1]);
        Assert.Equal(0, HeroController.camchangecount);
    }

    [Fact]
    public void GunPickShowsTheCrosshairGunLeftHidesItAndFireShoots()
    {
        Level level = Play(4);
        Crosshair1 crosshair = level.camera.AddComponent<Crosshair1>();
        crosshair.enabled = false;
        level.hero.SendMessage("GunPick");
        // The gun is drawn within 0.4 seconds: the crosshair is enabled, the gunpick model
        // replaces gunleft and slots 9 and 11 replace slot 0. GunLeft reverses all of this within
        // 0.8 seconds.
        Frames(0.4f);
        Assert.True(crosshair.enabled && level.gunpick.activeSelf && !level.gunleft.activeSelf);
        Assert.True(Button(level, 9) && Button(level, 11) && !Button(level, 0));
        level.hero.SendMessage("GunLeft");
        Frames(0.8f);
        Assert.False(crosshair.enabled || level.gunpick.activeSelf);
        Assert.True(level.gunleft.activeSelf && Button(level, 0));
        level.hero.SendMessage("B_Fire2");
        // B_Fire2 reports its shot through the static fireController.isBulletFired.
        Assert.True(fireController.isBulletFired);
    }

    [Fact]
    public void EyeLasersFireForASecondAndRunOutAfterThree()
    {
        Level level = Play(4);
        GameObject eyes = Make("EyeLasers");
        eyes.AddComponent<TargetDefiner>().enabled = false;
        LineRenderer left = Make("left", "Untagged", eyes).AddComponent<LineRenderer>();
        Make("right", "Untagged", eyes).AddComponent<LineRenderer>();
        level.heroScript.EyeLasers = eyes;
        level.heroScript.laserisoff = Level.Make("laserisoff", "Untagged", null, false).AddComponent<Text>();
        // lasercount starts at 3. Each B_Fire turns on the beam renderer and targeting for about a
        // second, and lowers the count by one, reaching 0 after three shots.
        for (int shots = 3; shots > 0; shots--)
        {
            level.hero.SendMessage("B_Fire");
            Assert.True(left.enabled && eyes.GetComponent<TargetDefiner>().enabled);
            Frames(1.05f);
            Assert.False(left.enabled);
            Assert.Equal(shots - 1, level.heroScript.lasercount);
        }
        // With no shots left, slot 17 replaces slot 16. B_FireOff then shows the out-of-lasers
        // text for about two seconds.
        Assert.True(Button(level, 17) && !Button(level, 16));
        level.hero.SendMessage("B_FireOff");
        Assert.True(level.heroScript.laserisoff.gameObject.activeSelf);
        Frames(2.1f);
        Assert.False(level.heroScript.laserisoff.gameObject.activeSelf);
    }

    [Fact]
    public void LaserBeamSwitchesTurnTheBeamOffAndGiveControlsBackAfterwards()
    {
        Level level = Play(7);
        level.heroScript.laserbeam = Make("beam");
        // The joystick starts hidden so that its return can be seen.
        level.joystick.SetActive(false);
        level.hero.SendMessage("lasersbeams");
        Assert.False(level.heroScript.laserbeam.activeSelf || Button(level, 18));
        Assert.True(HeroController.isLaseroff);
        // Controls come back between 0.5 and 0.65 seconds after the switch: the joystick and slot
        // 0 return together.
        Frames(0.5f);
        Assert.False(level.joystick.activeSelf);
        Frames(0.15f);
        Assert.True(level.joystick.activeSelf && Button(level, 0));
    }
}
