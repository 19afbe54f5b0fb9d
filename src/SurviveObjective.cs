/*
 * Reports progress every 0.1 game seconds, formatted as the total game time. Nothing in this class
 * completes it, so the loop runs until Dispose stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SurviveObjective : ObjectiveBase
{
    public override void Init()
    {
        base.Init();

        StartCoroutine(TimerRoutine());
    }

    public override void Dispose()
    {
        base.Dispose();
        StopAllCoroutines();
    }

    IEnumerator TimerRoutine()
    {
        WaitForGameSeconds timer = new WaitForGameSeconds(0.1f);
        while (!IsCompleted)
        {
            OnProgressChanged();
            yield return timer;
        }
    }

    public override string FormatProgress()
    {
        return GameTime.FormatTime(GameTime.Time);
    }
}
