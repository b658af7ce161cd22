/*
 * Drives level scripts through simulated frames and checks what they visibly do: the level start,
 * Btn_Play, the countdown, both intros, story selection, the loading bar, dialogs and the
 * spawners. Each test builds a Level or bare objects, advances time with Frames, and then asserts
 * on active flags, animator states, static fields and the log. Time given to successive Frames
 * calls adds up within a test, so each later wait is measured from the end of the earlier ones.
 * Sent detects a message that no script answered by finding its log line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The level's start, Btn_Play, the timer, the intros, level selection and loading, the
// dialogs and the spawners.
public class LevelFlowTests : Scene
{
    /// <summary>
    /// True when a SendMessage of this name found no receiver and logged it. That log line is the
    /// only trace the tests get that the message went out.
    /// </summary>
    static bool Sent(string message)
    {
        return Logged("SendMessage " + message + " has no receiver");
    }

    [Fact]
    public void TheLevelStartResetsStaticsHidesTheHudAndShowsMd()
    {
        // Both statics are set to non-default values first, so the asserts after the first frame
        // show the level start resetting them.
        HeroController.KilledEnemyCount = 7;
        lvlStart.istimecomplete = true;
        Level level = new Level(4);
        // One 0.02 s frame runs the start code, but md stays hidden until the SetTar2 step 0.1 s
        // later.
        Frames(0.02f);
        Assert.Equal(0, HeroController.KilledEnemyCount);
        Assert.False(lvlStart.istimecomplete);
        Assert.False(level.timebg.activeSelf || level.target.activeSelf || level.lifebg.activeSelf || level.pause.activeSelf);
        Assert.False(level.md.activeSelf);
        Frames(0.1f);
        Assert.True(Sent("SetTar2"));
        Assert.True(level.md.activeSelf);
    }

    [Theory]
    [InlineData(6, "Level")]
    [InlineData(13, "Level2")]
    public void TheIntroMessageIsChosenByBuildIndex(int index, string message)
    {
        // The build index picks the intro message: index 6 sends "Level" and index 13 sends
        // "Level2".
        Level level = new Level(index);
        Frames(0.12f);
        Assert.True(Sent(message));
        // Exactly one unanswered SendMessage error may appear, so no other unanswered message goes
        // out in these 0.12 seconds.
        Assert.Single(Debug.logs.FindAll(line => line.StartsWith("Error: SendMessage")));
        Assert.True(level.md.activeSelf);
    }

    [Fact]
    public void Level3StagesAFightBeforeMd()
    {
        Level level = new Level(3);
        // The fighters get an Animator and an AudioSource before the first frame, since the
        // asserts read the animation state and the one-shots from them.
        level.start.enemy1 = Make("enemy1");
        level.start.enemy2 = Make("enemy2");
        foreach (GameObject fighter in new[] { level.start.enemy1, level.start.enemy2 })
        {
            fighter.AddComponent<Animator>();
            fighter.AddComponent<AudioSource>();
        }
        level.camera.AddComponent<EnemySpawner3>().enabled = false;
        Frames(0.6f);
        Assert.True(level.start.enemy2.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("attack"));
        Assert.True(level.start.enemy1.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("react"));
        Assert.False(level.md.activeSelf);
        // At 4.6 s in total, enemy1 has played five one-shot sounds, md is shown, the level's
        // EnemySpawner is running and the fake enemy is hidden.
        Frames(4f);
        Assert.Equal(5, level.start.enemy1.GetComponent<AudioSource>().oneShots.Count);
        Assert.True(level.md.activeSelf && Sent("SetTar2"));
        Assert.True(level.camera.GetComponent<EnemySpawner>().enabled);
        Assert.False(level.enemyFake.activeSelf);
    }

    [Fact]
    public void BtnPlayShowsTheHudStartsTheSpawnerAndTheTimer()
    {
        Level level = new Level(4);
        Frames(0.12f);
        // Btn_Play is reached by message here, the way a UI button would reach it, while other
        // tests call it directly.
        level.camera.SendMessage("Btn_Play");
        Assert.False(level.md.activeSelf);
        Assert.True(level.hero.activeSelf && level.btns.activeSelf && level.joystick.activeSelf && level.lifebg.activeSelf && level.pause.activeSelf && level.target.activeSelf);
        Assert.True(level.map.GetComponentInChildren<MapCanvasController>().enabled);
        Assert.True(level.map.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Image>().enabled);
        Assert.True(level.camera.GetComponent<EnemySpawner>().enabled);
        Assert.True(level.camera.GetComponent<TimeController>().enabled);
    }

    [Theory]
    [InlineData(8, false, false)]
    [InlineData(17, true, true)]
    public void BtnPlayPicksTheLevelsSpawners(int index, bool first, bool others)
    {
        Level level = new Level(index);
        // The test supplies gunman and fixpos. fixpos starts inactive, so its activeSelf shows
        // whether Btn_Play switched it on.
        level.start.gunman = Make("gunman");
        level.start.gunman.AddComponent<MapMarker>();
        level.start.fixpos = Level.Make("fixpos", "Untagged", null, false);
        // The three extra spawners start disabled. Index 8 must leave all four spawners off and
        // show fixpos, while index 17 must enable all four.
        MonoBehaviour[] extra = { level.camera.AddComponent<EnemySpawner1>(), level.camera.AddComponent<EnemySpawner2>(), level.camera.AddComponent<EnemySpawner3>() };
        foreach (MonoBehaviour spawner in extra) spawner.enabled = false;
        level.start.Btn_Play();
        Assert.Equal(first, level.camera.GetComponent<EnemySpawner>().enabled);
        Assert.All(extra, spawner => Assert.Equal(others, spawner.enabled));
        Assert.True(level.start.gunman.GetComponent<MapMarker>().isActive);
        Assert.Equal(index == 8, level.start.fixpos.activeSelf);
    }

    [Fact]
    public void WhenTheTimeRunsOutTheLevelFails()
    {
        Level level = new Level(4);
        // seconds is cut to 2 so the countdown ends within the test.
        level.camera.GetComponent<TimeController>().seconds = 2f;
        Frames(1f);
        // Btn_Play comes 1 s in, and at 2.96 s in total the level is still running, so the
        // countdown starts with Btn_Play and not with the scene.
        level.start.Btn_Play();
        Frames(1.96f);
        Assert.False(lvlStart.istimecomplete);
        // 0.2 s more gives 2.16 s since Btn_Play, past the 2 s limit, so istimecomplete is set and
        // the fake enemies die.
        Frames(0.2f);
        Assert.True(lvlStart.istimecomplete);
        Assert.True(level.enemyFake.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("death"));
        Assert.True(level.enemyFake.transform.GetChild(1).GetComponent<Animator>().GetBool("isDead"));
        Assert.False(level.btns.activeSelf || level.joystick.activeSelf || level.pause.activeSelf);
        Assert.False(level.map.transform.GetChild(0).GetComponent<Image>().enabled);
        // Within 3 more seconds the failed dialog appears and time stops with timeScale 0.
        Frames(3f);
        Assert.True(level.failedDialog.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void TheTimerStandsStillWhileTheGameIsPaused()
    {
        Level level = new Level(4);
        TimeController timer = level.camera.GetComponent<TimeController>();
        timer.seconds = 1f;
        level.start.Btn_Play();
        // While paused after Btn_Play, seconds stays at 1 through 2 s of frames. After unpausing,
        // 0.5 s of frames takes it from 1 to 0.5.
        TimeController.isGamePaused = true;
        Frames(2f);
        Assert.Equal(1f, timer.seconds);
        Assert.False(lvlStart.istimecomplete);
        TimeController.isGamePaused = false;
        Frames(0.5f);
        Assert.Equal(0.5f, timer.seconds, 3);
    }

    // The intro's actors, set by name on levlstart or lvlStartlvl2.
    static Dictionary<string, GameObject> Stage(MonoBehaviour intro)
    {
        // Builds the actors that both intros look for. The first list starts active and the second
        // inactive, so switching them on shows in activeSelf.
        Dictionary<string, GameObject> cast = new Dictionary<string, GameObject>();
        foreach (string name in new[] { "mainCamera2", "cameraCube", "cameracube2", "heroCube3", "clone", "Gangster1", "InnocentMurga", "innocentmurga2", "fake5", "fake6" })
            cast[name] = Make(name);
        foreach (string name in new[] { "hero", "joystick", "punchbtn", "kickbtn", "Enemy1" })
            cast[name] = Level.Make(name, "Untagged", null, false);
        // Each actor is assigned by reflection to the intro's public field of the same name.
        // GetField returns null for a name the intro type lacks, and the ?. then skips it, so one
        // cast fits both levlstart and lvlStartlvl2.
        foreach (KeyValuePair<string, GameObject> actor in cast) intro.GetType().GetField(actor.Key)?.SetValue(intro, actor.Value);
        // Components added after the assignment still sit on the same objects the intro's fields
        // now point to.
        cast["hero"].AddComponent<RadarSystem>().enabled = false;
        cast["cameraCube"].AddComponent<rotationCam>();
        cast["cameraCube"].AddComponent<chartercam>().enabled = false;
        cast["Gangster1"].AddComponent<Animation>().enabled = false;
        // cameracube2 sits at height 5 facing +x. The tests expect cameraCube to end with the same
        // forward, at y 5, and with x between 4.5 and 5.3.
        cast["cameracube2"].transform.position = new Vector3(0, 5, 0);
        cast["cameracube2"].transform.rotation = Quaternion.Euler(0, 90, 0);
        cast["heroCube3"].transform.position = new Vector3(100, 5, 0);
        return cast;
    }

    [Fact]
    public void TheThirtySecondIntroHandsControlToTheHero()
    {
        Dictionary<string, GameObject> cast = Stage(Make("intro").AddComponent<levlstart>());
        Transform cube = cast["cameraCube"].transform;
        // Timeline by total time: at 2.02 s Gangster1 plays attack2, and at 5.02 s chartercam has
        // replaced rotationCam. At 15.52 s the hero is shown and the camera is aligned, and at
        // 25.02 s rotationCam is back but the controls are still hidden. At 30.02 s the controls,
        // Enemy1 and the radar are on and f_herostart has been sent.
        Frames(2.02f);
        Assert.True(cast["Gangster1"].GetComponent<Animation>().enabled && cast["Gangster1"].GetComponent<Animation>().IsPlaying("attack2"));
        Frames(3f);
        Assert.False(cube.GetComponent<rotationCam>().enabled);
        Assert.True(cube.GetComponent<chartercam>().enabled);
        Frames(10.5f);
        Assert.True(cast["hero"].activeSelf);
        Assert.Equal(cast["cameracube2"].transform.forward, cube.forward);
        Assert.InRange(cube.position.x, 4.5f, 5.3f);
        Assert.Equal(5f, cube.position.y, 3);
        Assert.InRange(cast["clone"].transform.position.x, 4.5f, 5.3f);
        Frames(9.5f);
        Assert.True(cube.GetComponent<rotationCam>().enabled);
        Assert.False(cast["joystick"].activeSelf);
        Frames(5f);
        Assert.True(cast["joystick"].activeSelf && cast["punchbtn"].activeSelf && cast["Enemy1"].activeSelf);
        Assert.False(cast["Gangster1"].activeSelf || cast["fake6"].activeSelf);
        Assert.True(cast["hero"].GetComponent<RadarSystem>().enabled);
        Assert.True(Sent("f_herostart"));
    }

    [Theory]
    [InlineData(4, true)]
    [InlineData(7, false)]
    public void TheSecondIntroGlidesThenBringsEnemy1ExceptOnLevels7And12And17(int index, bool enemy)
    {
        // The level index is set before the intro is created, so it is in place from the intro's
        // first frame.
        Application.loadedLevel = index;
        lvlStartlvl2 intro = Make("intro").AddComponent<lvlStartlvl2>();
        // time 2 shortens the wait: by 0.56 s the camera glide is done but the controls are
        // hidden, and by 2.56 s they are on.
        intro.time = 2f;
        Dictionary<string, GameObject> cast = Stage(intro);
        Frames(0.56f);
        Assert.True(cast["hero"].activeSelf);
        Assert.False(cast["cameraCube"].GetComponent<rotationCam>().enabled);
        Assert.InRange(cast["cameraCube"].transform.position.x, 4.5f, 5.3f);
        Assert.False(cast["joystick"].activeSelf);
        Frames(2f);
        Assert.True(cast["joystick"].activeSelf && cast["kickbtn"].activeSelf);
        Assert.False(cast["Gangster1"].activeSelf);
        Assert.Equal(enemy, cast["Enemy1"].activeSelf);
    }

    [Theory]
    [InlineData("story1", 2)]
    [InlineData("story2", 18)]
    [InlineData("story3", 19)]
    [InlineData("poster", 1)]
    public void AClickOnAStoryLoadsItsLevelAndAnythingElseOnlyLogs(string clicked, int loaded)
    {
        // The test starts on scene 1, and the loader records the scene name passed to it.
        Application.loadedLevel = 1;
        string requested = null;
        Application.loader = scene => requested = scene;
        // The main camera sits at the origin and the clicked object lies 10 units along z, so a
        // ray through the centred mouse hits its collider.
        Make("Main Camera", "MainCamera").AddComponent<Camera>();
        Make(clicked, "Untagged", null, new Vector3(0, 0, 10)).AddComponent<BoxCollider>();
        Make("menu").AddComponent<lvlslct0>();
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        // Frames run without a click must leave the level unchanged.
        Frames(0.04f);
        Assert.Equal(1, Application.loadedLevel);
        Input.mouseButtonDown = true;
        Frames(0.02f);
        // story1, story2 and story3 load levels 2, 18 and 19 and pass that number as the scene
        // name. poster keeps level 1 and requests nothing, yet every click logs the clicked name.
        Assert.Equal(loaded, Application.loadedLevel);
        Assert.Equal(loaded == 1 ? null : loaded.ToString(), requested);
        Assert.Contains(clicked, Debug.logs);
    }

    [Fact]
    public void TheLoadingBarFollowsTheBackgroundLoadOfTheChosenLevel()
    {
        // lnumber 3 is the level the bar must end up requesting as "level3".
        LevelSelection.lnumber = 3;
        string requested = null;
        Application.loader = scene => requested = scene;
        GameObject bar = Make("bar");
        bar.AddComponent<RectTransform>();
        Image image = bar.AddComponent<Image>();
        bar.AddComponent<loadingbar>();
        // After 0.1 s the bar shows 0.4 and nothing has been requested yet; by 0.22 s the load of
        // level3 has been asked for.
        Frames(0.1f);
        Assert.Equal(0.4f, image.fillAmount, 3);
        Assert.Null(requested);
        Frames(0.12f);
        Assert.Equal("level3", requested);
    }

    [Fact]
    public void GameDialogsShowTheirDialogs()
    {
        Level level = new Level(4);
        // Dia_Failed must show only the failed dialog; Dia_Success then shows the success dialog.
        level.camera.SendMessage("Dia_Failed");
        Assert.True(level.failedDialog.activeSelf);
        Assert.False(level.successDialog.activeSelf);
        level.camera.SendMessage("Dia_Success");
        Assert.True(level.successDialog.activeSelf);
    }

    [Theory]
    [InlineData(typeof(EnemySpawner))]
    [InlineData(typeof(EnemySpawner1))]
    [InlineData(typeof(EnemySpawner2))]
    [InlineData(typeof(EnemySpawner3))]
    public void OnceEnabledASpawnerBringsEnemiesToItsPoints(Type type)
    {
        // The prefab carries the Enemy tag, yet the first search finds nothing, so only spawned
        // copies are counted.
        GameObject enemy = Engine.Prefab("enemy");
        enemy.tag = "Enemy";
        // Add attaches the type chosen at run time, and the cast to EnemySpawnerBase lets one test
        // set enemy and spawnPoints on all four spawners.
        EnemySpawnerBase spawner = (EnemySpawnerBase)Add(Make("camera"), type);
        spawner.enabled = false;
        spawner.enemy = enemy;
        spawner.spawnPoints = new[] { Make("a", "Untagged", null, new Vector3(5, 0, 0)).transform, Make("b", "Untagged", null, new Vector3(0, 0, 5)).transform };
        // 4 s while disabled must spawn nothing. After 3.02 s enabled there is one enemy per
        // point, found in the order of spawnPoints.
        Frames(4f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        spawner.enabled = true;
        Frames(3.02f);
        GameObject[] spawned = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(2, spawned.Length);
        Assert.Equal(new Vector3(5, 0, 0), spawned[0].transform.position);
        Assert.Equal(new Vector3(0, 0, 5), spawned[1].transform.position);
    }
}
