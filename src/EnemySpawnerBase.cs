using UnityEngine;

/// <summary>
/// What the four spawners beside lvlStart share: once enabled, spawns the enemy prefab at each
/// spawn point every spawnTime seconds. Each is its own class, as lvlStart enables each by type.
/// </summary>
public abstract class EnemySpawnerBase : MonoBehaviour
{
    public GameObject enemy;
    public Transform[] spawnPoints = new Transform[0];
    public float spawnTime = 3f;
    float timer;

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= spawnTime)
        {
            timer = 0f;
            foreach (Transform point in spawnPoints)
            {
                Instantiate(enemy, point.position, point.rotation);
            }
        }
    }
}
