/*
 * Drives level 4 in three phases: the intro and Btn_Play; a fight in which the hero walks to the
 * nearest enemy and punches it until the key appears; then walking to the key and the door with
 * the key in hand. Each loop steps one frame and moves the hero itself through WalkTo. Main
 * returns 0 only if the success dialog is shown and the failed one is not.
 */
using System;
using UnityEngine;

// Plays level 4 from its intro to the opened door. The engine's part is the stand-in's frame
// loop; the player's part goes through the calls the engine would make: button presses by
// SendMessage, hits and pickups as collision messages. Every line printed is read from the
// objects' state.
public static class Program
{
    /// <summary>
    /// Matches Engine.Run's default frame length; WalkTo's step size is based on it.
    /// </summary>
    const float Frame = 0.02f;
    static Level level;

    public static int Main()
    {
        Engine.Reset();
        level = new Level(4);
        // 0.5 s is 25 frames of intro before the player presses Play.
        Engine.Run(0.5f);
        Console.WriteLine("intro done: MD panel shown " + level.md.activeSelf + ", hero shown " + level.hero.activeSelf);

        level.camera.SendMessage("Btn_Play");
        Engine.Step(Frame);
        Console.WriteLine("play started: hero " + level.hero.activeSelf + ", buttons " + level.btns.activeSelf + ", MD " + level.md.activeSelf
            + ", spawner " + level.camera.GetComponent<EnemySpawner>().enabled + ", timer " + level.camera.GetComponent<TimeController>().enabled);

        int kills = 0;
        float nextPunch = 0f;
        // The 120-second cap ends the loop even if the key never appears.
        while (!level.key.activeSelf && Time.time < 120f)
        {
            Engine.Step(Frame);
            if (HeroController.KilledEnemyCount != kills)
            {
                kills = HeroController.KilledEnemyCount;
                Console.WriteLine("kill: KilledEnemyCount " + kills + ", life left " + level.health.lifecount.ToString("F4")
                    + " (bar " + level.healthbar.GetComponent<UnityEngine.UI.Image>().fillAmount.ToString("F4") + ")");
            }
            GameObject enemy = Nearest("Enemy");
            // At most one punch per 0.25 s, which at 0.02 s a frame is about one every 13 frames.
            if (enemy == null || !WalkTo(enemy, 1.8f) || Time.time < nextPunch) continue;
            nextPunch = Time.time + 0.25f;
            level.hero.SendMessage("punchBtn");
            // The hit is sent in the same frame as the punch press, before the next Step.
            level.hero.SendMessage("OnCollisionEnter", new Collision(enemy.GetComponent<Collider>()));
        }
        Console.WriteLine("key shown: " + level.key.activeSelf + " after " + HeroController.KilledEnemyCount + " kills");

        while (!WalkTo(level.key, 1f)) Engine.Step(Frame);
        // No physics runs, so the pickup is delivered as the hit that the CharacterController
        // would report.
        level.hero.SendMessage("OnControllerColliderHit", new ControllerColliderHit(level.key.GetComponent<Collider>()));
        Engine.Step(Frame);
        Console.WriteLine("key picked: key gone " + (level.key == null) + ", key on the weapon bar " + level.barkey.activeSelf);

        level.hero.SendMessage("BarKey");
        Console.WriteLine("key selected: key in hand " + level.keyused.activeSelf);
        while (!WalkTo(level.door, 1.5f)) Engine.Step(Frame);
        level.hero.SendMessage("Key");
        level.hero.SendMessage("OnTriggerEnter", level.door.GetComponent<Collider>());
        // 0.1 s, or 5 frames, for the door to react.
        Engine.Run(0.1f);
        Console.WriteLine("door opened: DoorRotate enabled " + level.door.GetComponent<DoorRotate>().enabled
            + ", facing " + level.door.transform.forward + ", kinematic " + level.door.GetComponent<Rigidbody>().isKinematic);

        // 3 s, or 150 frames, for the level to finish.
        Engine.Run(3f);
        Console.WriteLine("success dialog shown " + level.successDialog.activeSelf + ", time scale " + Time.timeScale + ", life left " + level.health.lifecount.ToString("F4"));
        bool won = level.successDialog.activeSelf && !level.failedDialog.activeSelf;
        Console.WriteLine("outcome: level 4 " + (won ? "complete" : "failed"));
        // The exit code is 0 for a win and 1 otherwise.
        return won ? 0 : 1;
    }

    // The player's joystick: walks the hero toward the target; true once within reach.
    static bool WalkTo(GameObject target, float reach)
    {
        Transform hero = level.hero.transform;
        // LookAt comes before the reach test, so the hero faces the target even when it takes no
        // step.
        hero.LookAt(target.transform.position);
        if (Vector3.Distance(hero.position, target.transform.position) <= reach) return true;
        // 4 units a second is 0.08 a frame, so closing from 10 units to a 1.8-unit reach takes
        // about 103 frames.
        hero.position = Vector3.MoveTowards(hero.position, target.transform.position, 4f * Frame);
        return false;
    }

    static GameObject Nearest(string tag)
    {
        // Returns null when no object has the tag; on a tie the first one found is kept.
        GameObject nearest = null;
        foreach (GameObject g in GameObject.FindGameObjectsWithTag(tag))
            if (nearest == null || Vector3.Distance(g.transform.position, level.hero.transform.position) < Vector3.Distance(nearest.transform.position, level.hero.transform.position))
                nearest = g;
        return nearest;
    }
}
