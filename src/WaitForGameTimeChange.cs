/*
 * Yield instruction that keeps waiting for as long as GameTime reports a pause.
 */
using UnityEngine;

public class WaitForGameTimeChange : CustomYieldInstruction
{
    public WaitForGameTimeChange()
    {
    }

    public override bool keepWaiting => GameTime.IsPaused;
}
