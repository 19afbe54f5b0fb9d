using UnityEngine;

/// <summary>
/// One sound effect, played through the AudioManager.
/// </summary>
[System.Serializable]
public class PlayableClip : AbstractPlayableClip
{
    public AudioClip clip;

    public override void Play()
    {
        MonoSingletone<AudioManager>.Instance.PlaySound(clip);
    }

    public override void Stop()
    {
    }
}
