/*
 * While enabled, rewrites the label once per real-time second with the formatted
 * DateTime.DayTimer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DayTimer : MonoBehaviour
{
    [SerializeField]
    private Text label;

    private WaitForSecondsRealtime timer;

    private void OnEnable()
    {
        // Stops any earlier loop so that enabling again never runs two loops at once.
        StopAllCoroutines();
        StartCoroutine(UpdateRoutine());
    }

    private IEnumerator UpdateRoutine()
    {
        // A realtime wait keeps ticking when the time scale is 0.
        timer = new WaitForSecondsRealtime(1.0f);

        while (true)
        {
            label.text = GameTime.FormatTime(DateTime.DayTimer);
            yield return timer;
        }
    }
}
