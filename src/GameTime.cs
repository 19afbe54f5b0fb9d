/*
 * Keeps a mission clock separate from Unity's own time. Time advances by scaled frame time only
 * while a mission is tracked and not paused. Pauses are held by pauser objects, and the engine
 * time scale follows Scale except while paused. A real-time timer raises onMinute every minute
 * regardless of pause or tracking. StartTimer begins a mission, and Stop, Reset and SmoothStop end
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameTime : MonoBehaviour
{
    public const float MINUTE = 60.0f;

    public static event Action onMinute;
    /// <summary>
    /// A plain delegate field rather than an event, so assigning it replaces every handler added
    /// before.
    /// </summary>
    public static Action<float> onScaleChanged;

    public static float Time { get; private set; }
    public static bool IsPaused { get; private set; } = false;
    public static float DeltaTime { get; private set; }

    /// <summary>
    /// While paused the value is only stored, and the engine scale stays near zero until UnPause
    /// applies the stored value.
    /// </summary>
    public static float Scale
    {
        get
        {
            return m_scale;
        }
        set
        {
            m_scale = value;

            if (!IsPaused)
            {
                SetUnityTimeScale(m_scale);
                if (onScaleChanged != null)
                    onScaleChanged(m_scale);
            }
        }
    }
    private static float m_scale = 1.0f;

    private const string MINUTES_TIME_FORMAT = "{0:D2}:{1:D2}";
    private const string HOURS_TIME_FORMAT = "{0:D2}:{1:D2}:{2:D2}";

    private static UnityEngine.Coroutine timeRoutine;
    private static bool trackMissionTime;
    private static TimeSpan timeSpan;
    /// <summary>
    /// Counts unscaled seconds, so the minute timer keeps running through pauses and slow motion.
    /// </summary>
    private static float minuteTimerRealtime;

    public void StartTimer()
    {
        Time = 0.0f;
        // A smooth stop of the last mission must not stop this one.
        StopAllCoroutines();

        // The private UnPause clears every pauser, so a new mission starts running even if a pause
        // was still held.
        UnPause();
        Scale = 1f;
        trackMissionTime = true;
    }

    void Update()
    {
        minuteTimerRealtime += UnityEngine.Time.unscaledDeltaTime;

        if (trackMissionTime)
        {
            if (!IsPaused)
            {
                DeltaTime = UnityEngine.Time.deltaTime;
                Time += DeltaTime;
            }
            else
            {
                DeltaTime = 0.0f;
            }
        }

        if (minuteTimerRealtime >= MINUTE)
        {
            // Reset to zero rather than reduced by MINUTE, so the overshoot of the last frame,
            // such as 0.02 s at 60.02, is dropped.
            minuteTimerRealtime = 0.0f;
            if (onMinute != null)
            {
                onMinute();
            }
        }
    }

    public void Stop()
    {
        trackMissionTime = false;
        DeltaTime = 0.0f;
    }

    public void Reset()
    {
        Stop();
        Time = 0f;
    }

    public void SmoothStop()
    {
        StartCoroutine(SmoothStopRoutine());
    }

    IEnumerator SmoothStopRoutine()
    {
        // Waits one frame, then lowers Scale linearly to 0 over about one real second, since
        // progress grows by unscaled time. For example, starting from 1, progress 0.5 gives a
        // scale of 0.5.
        yield return null;

        float progress = 0.0f;
        float startScale = Scale;
        while (progress <= 1.0f)
        {
            Scale = Mathf.Lerp(startScale, 0, progress);
            progress += UnityEngine.Time.unscaledDeltaTime;
            yield return null;
        }

        Stop();
    }

    /// <summary>
    /// Duplicates are allowed, and List.Remove drops one occurrence per call, so a pauser that
    /// paused twice must unpause twice.
    /// </summary>
    private static List<object> pausers = new List<object>();

    static void Pause()
    {
        SetUnityTimeScale(0.0f);
        if (onScaleChanged != null) { onScaleChanged(0.0f); }
        IsPaused = true;
    }

    /// <summary>
    /// The clamp keeps Unity time from ever reaching exactly zero, even during a pause. The physics
    /// step follows the scale: 2 gives 0.08 s and 0.01 gives 0.0004 s.
    /// </summary>
    static void SetUnityTimeScale(float timeScale)
    {
        UnityEngine.Time.timeScale = Mathf.Clamp(timeScale, 0.01f, float.MaxValue);
        UnityEngine.Time.fixedDeltaTime = UnityEngine.Time.timeScale * 0.04f;
    }

    /// <summary>
    /// A null pauser still pauses but is not recorded. UnPause(object) ignores null, so such a
    /// pause lasts until StartTimer.
    /// </summary>
    public static void Pause(object pauser)
    {
        if (pauser != null)
        {
            pausers.Add(pauser);
        }
        Pause();
    }

    private static void UnPause()
    {
        pausers.Clear();
        SetUnityTimeScale(Scale);
        if (onScaleChanged != null) { onScaleChanged(Scale); }
        IsPaused = false;
    }

    public static void UnPause(object pauser)
    {
        if (pauser != null)
        {
            pausers.Remove(pauser);
            if (pausers.Count > 0)
            {
                return;
            }
            UnPause();
        }
    }

    /// <summary>
    /// Hours appear only when at least one is present: 3725 s gives 01:02:05 and 125 s gives 02:05.
    /// Days are not shown, so 90000 s gives 01:00:00.
    /// </summary>
    public static string FormatTime(float seconds)
    {
        timeSpan = TimeSpan.FromSeconds(seconds);

        if (timeSpan.Hours > 0)
            return string.Format(HOURS_TIME_FORMAT, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);

        return string.Format(MINUTES_TIME_FORMAT, timeSpan.Minutes, timeSpan.Seconds);
    }
}
