using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game keeps its state in statics: tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty stand-in scene; helpers build objects the way a level holds them.
public abstract class Scene
{
    protected Scene()
    {
        Engine.Reset();
    }

    protected static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, Vector3 position = default(Vector3))
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.position = position;
        return g;
    }

    protected static T Add<T>(GameObject g) where T : Component
    {
        return g.AddComponent<T>();
    }

    protected static Collision Hit(GameObject g)
    {
        return new Collision(g.GetComponent<Collider>());
    }

    protected static void Frames(float seconds)
    {
        Engine.Run(seconds);
    }
}
