using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a video on the video panel and calls back when it ends or is skipped with a click. The
/// engine here has no video decoder, so a video lasts videoLength seconds of real time.
/// </summary>
public class VideoPlayer : MonoSingletone<VideoPlayer>
{
    [SerializeField]
    private UIVideo videoPanel;
    [SerializeField]
    private float videoLength;

    private Action onFinished;

    public void Play(string url, Action onFinished)
    {
        Debug.Log("Play video " + url);
        StopAllCoroutines();
        this.onFinished = onFinished;

        videoPanel.Show();
        videoPanel.onPointerClick -= Finish;
        videoPanel.onPointerClick += Finish;
        StartCoroutine(PlayRoutine());
    }

    private IEnumerator PlayRoutine()
    {
        yield return new WaitForSecondsRealtime(videoLength);
        Finish();
    }

    private void Finish()
    {
        StopAllCoroutines();
        videoPanel.onPointerClick -= Finish;
        videoPanel.Hide();

        var callback = onFinished;
        onFinished = null;
        callback?.Invoke();
    }
}
