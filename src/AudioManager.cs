using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Plays the music track and the sound effects, with a volume and mute for each, saved as JSON.
/// </summary>
public class AudioManager : MonoSingletone<AudioManager>, ISavable
{
    [SerializeField]
    private AudioSource musicSource;
    [SerializeField]
    private AudioSource soundSource;
    [SerializeField]
    private List<AudioClip> musicTracks;

    public float MusicVolume
    {
        get { return musicSource.volume; }
        set { musicSource.volume = value; }
    }

    public float SoundVolume
    {
        get { return soundSource.volume; }
        set { soundSource.volume = value; }
    }

    public bool MusicMuted
    {
        get { return musicSource.mute; }
        set { musicSource.mute = value; }
    }

    public bool SoundMuted
    {
        get { return soundSource.mute; }
        set { soundSource.mute = value; }
    }

    /// <summary>
    /// Switches to the track with this name; an unknown name keeps the current track.
    /// </summary>
    public void SetMusic(string music)
    {
        var track = musicTracks.Find(t => t.name == music);
        if (track == null || track == musicSource.clip)
            return;

        musicSource.clip = track;
        musicSource.Play();
    }

    public void PlaySound(AudioClip clip)
    {
        if (clip != null)
            soundSource.PlayOneShot(clip, 1.0f);
    }

    public string Save()
    {
        return JsonConvert.SerializeObject(new AudioSaveData(this));
    }

    public void Load(string serializedData)
    {
        var data = JsonConvert.DeserializeObject<AudioSaveData>(serializedData);

        MusicVolume = data.musicVolume;
        SoundVolume = data.soundVolume;
        MusicMuted = data.musicMute;
        SoundMuted = data.soundMute;
    }
}
