using UnityEngine;
using DarkTonic.MasterAudio;

public static class SoundSetting
{
    static AudioSource source;

    // Plays a sound effect and returns the source it plays on, one kept across scenes.
    public static AudioSource PlaySoundWithReturn(string soundName)
    {
        if (source == null)
        {
            source = new GameObject("SoundEffect").AddComponent<AudioSource>();
            Object.DontDestroyOnLoad(source.gameObject);
        }
        source.name = soundName;
        MasterAudio.PlaySound(soundName);
        return source;
    }
}
