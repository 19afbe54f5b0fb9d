/*
 * Countdown objective measured in game time. StartTimer records the start time and then checks
 * once per game second, completing when the elapsed time reaches timer. FormatProgress shows
 * elapsed time over total time.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public abstract class TimeObjectiveBase : ObjectiveBase
{
    [SerializeField]
    protected float timer;
    float startTime;

    public void StartTimer()
    {
        startTime = GameTime.Time;
        StartCoroutine(TimerRoutine());
    }

    IEnumerator TimerRoutine()
    {
        while (!IsCompleted)
        {
            // Checked only after each one-second wait, so for example a timer of 60 started at 10
            // completes on the first check at or after 70.
            IsCompleted = GameTime.Time >= startTime + timer;
            OnProgressChanged();
            yield return new WaitForGameSeconds(1f);
        }
    }

    public override string FormatProgress()
    {
        return string.Format(PROGRESS_FORMAT, GameTime.FormatTime(GameTime.Time - startTime), GameTime.FormatTime(timer));
    }
}
