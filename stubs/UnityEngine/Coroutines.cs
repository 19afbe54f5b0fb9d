// Stand-in for the Unity engine: coroutines and the instructions they wait on. Engine resumes
// them once a frame after Update, or at the end of the frame for WaitForEndOfFrame.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal Coroutine child;
        internal int resumeFrame;
        internal bool atEndOfFrame;
        internal bool done;

        /// <summary>True when the coroutine may go on in this phase of the frame; a custom
        /// instruction is asked once per frame.</summary>
        internal bool Ready(bool endOfFramePhase)
        {
            if (done || atEndOfFrame != endOfFramePhase || Engine.Frame < resumeFrame) return false;
            switch (wait)
            {
                case CustomYieldInstruction custom: return !custom.keepWaiting;
                case AsyncOperation op: return op.isDone;
            }
            return child == null || child.done;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    /// <summary>Waits for seconds of real time; the same instance can be waited on again.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float seconds;
        private float endTime = -1;

        public WaitForSecondsRealtime(float time) { seconds = time; }

        public override bool keepWaiting
        {
            get
            {
                if (endTime < 0) endTime = Time.realtimeSinceStartup + seconds;
                if (Time.realtimeSinceStartup < endTime) return true;
                endTime = -1;
                return false;
            }
        }
    }

    /// <summary>A scene load that completes at the start of the next frame.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal System.Action complete;
        public bool isDone { get; private set; }
        public float progress => isDone ? 1f : 0f;

        internal void Complete()
        {
            Engine.pendingLoads.Remove(this);
            complete?.Invoke();
            isDone = true;
        }
    }
}
