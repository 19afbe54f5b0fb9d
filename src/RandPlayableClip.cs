using UnityEngine;

/// <summary>
/// Plays one clip picked at random from its set.
/// </summary>
[System.Serializable]
public class RandPlayableClip : AbstractPlayableClip
{
    public AudioClip[] clips;

    public override void Play()
    {
        if (clips != null && clips.Length > 0)
            MonoSingletone<AudioManager>.Instance.PlaySound(clips[Random.Range(0, clips.Length)]);
    }

    public override void Stop()
    {
    }
}
