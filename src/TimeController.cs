using UnityEngine;

/// <summary>
/// Beside lvlStart on the MainCamera, enabled by Btn_Play: counts the level's time down and fails
/// the level when it runs out.
/// </summary>
public class TimeController : MonoBehaviour
{
    public static bool isGamePaused;
    public float seconds = 180f;

    // Update is called once per frame
    void Update()
    {
        if (isGamePaused || lvlStart.istimecomplete)
        {
            return;
        }
        seconds -= Time.deltaTime;
        if (seconds <= 0f)
        {
            seconds = 0f;
            lvlStart.istimecomplete = true;
            GetComponent<lvlStart>().StartCoroutine("LevelFailed");
        }
    }
}
