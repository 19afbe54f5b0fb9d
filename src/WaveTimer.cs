/*
 * Shows the formatted wave countdown, and hides the panel once a negative time arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveTimer : UIPanel
{
    [SerializeField]
    private Text timer;

    public void UpdateTimer(float time)
    {
        if (time >= 0) {
            timer.text = GameTime.FormatTime(time);
        }
        else {
            Hide();
        }
    }
}
