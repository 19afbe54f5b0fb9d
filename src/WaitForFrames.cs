/*
 * Yield instruction that waits a given number of frames, counting down once per keepWaiting check.
 */
using UnityEngine;

public class WaitForFrames : CustomYieldInstruction
{
    public WaitForFrames(int frames)
    {
        this.frames = frames;
    }

    private float frames;

    public override bool keepWaiting {
        get
        {
            frames--;
            // With frames 2, the checks give 1, 0 and -1, so it waits through two checks.
            return frames >= 0;
        }
    }
}
