/*
 * Shows frames per second: it counts frames and, once at least one second has passed, writes the
 * count to the text and restarts both counters.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{
    #region Fields
    public Text text;

    private int framesCount;
    private float timer;
    #endregion

    #region Privates
    private void Update()
    {
        if (timer >= 1f)
        {
            text.text = framesCount.ToString();
            framesCount = 0;
            timer = 0f;
        }

        framesCount++;
        // Unscaled time keeps the reading correct when the game's time scale is slowed or paused.
        timer += Time.unscaledDeltaTime;
    }
    #endregion
}
