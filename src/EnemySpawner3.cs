using UnityEngine;

/// <summary>
/// One of the spawners lvlStart enables by type; it spawns as EnemySpawnerBase says.
/// </summary>
public class EnemySpawner3 : EnemySpawnerBase
{
}
