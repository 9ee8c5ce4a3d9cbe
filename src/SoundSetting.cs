using UnityEngine;
using DarkTonic.MasterAudio;

public static class SoundSetting
{
    // MasterAudio plays through its own sources, so there is none to return here.
    public static AudioSource PlaySoundWithReturn(string soundName)
    {
        MasterAudio.PlaySound(soundName);
        return null;
    }
}
