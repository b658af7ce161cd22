using UnityEngine;

/// <summary>
/// On each enemy of the punch fight: measures how far the enemy that DetectEnemyNum chose is from
/// the player, for enemyDetector.
/// </summary>
public class PlayerDetector : MonoBehaviour
{
    public static float distance;
    /// <summary>
    /// This enemy's 1-based number in enemyDetector.Enemies.
    /// </summary>
    public new int tag;

    // Update is called once per frame
    void Update()
    {
        if (gameObject.tag == "Enemy" && tag == DetectEnemyNum.enemyTag)
        {
            distance = Vector3.Distance(transform.position, GameObject.FindWithTag("Player").transform.position);
        }
    }
}
