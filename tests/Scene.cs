using UnityEngine;
using Xunit;

// The game keeps its state in statics: tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a reset stand-in; levels come from the example's Level builder.
public abstract class Scene
{
    protected Scene()
    {
        Engine.Reset();
        HeroController.convcount = 0;
        TimeController.isGamePaused = false;
    }

    protected static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, Vector3 position = default(Vector3))
    {
        return Level.Make(name, tag, parent, true, position);
    }

    // A level with its hero shown and one frame run, so every script has started.
    protected static Level Play(int index)
    {
        Level level = new Level(index);
        level.hero.SetActive(true);
        Engine.Step(0.02f);
        return level;
    }

    protected static GameObject Spawn(Level level, Vector3 position, string tag = "Enemy")
    {
        GameObject enemy = Object.Instantiate(level.enemyPrefab, position, Quaternion.identity);
        enemy.tag = tag;
        return enemy;
    }

    // AddComponent for a script type chosen at run time.
    protected static Component Add(GameObject g, System.Type type)
    {
        return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(g, null);
    }

    protected static void Frames(float seconds)
    {
        Engine.Run(seconds);
    }

    protected static bool Logged(string text)
    {
        return Debug.logs.Exists(line => line.Contains(text));
    }
}
