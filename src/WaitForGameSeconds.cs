/*
 * Coroutine wait measured in GameTime.DeltaTime rather than Unity time. Update restarts it with a
 * new duration.
 */
using UnityEngine;

public class WaitForGameSeconds : CustomYieldInstruction
{
    public WaitForGameSeconds(float seconds)
    {
        timer = seconds;
    }

    public WaitForGameSeconds()
    {
        timer = 0;
    }

    private float timer;

    public override bool keepWaiting {
        get
        {
            timer -= GameTime.DeltaTime;
            // For 0.1 s at 0.04 per frame the timer goes 0.06, 0.02, -0.02, so the wait ends on
            // the third check.
            return timer >= 0;
        }
    }

    public void Update(float seconds)
    {
        timer = seconds;
    }
}
