/*
 * Plays the named MasterAudio sound while this object is enabled and stops all of it on disable.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
public class SceneSoundPlay : MonoBehaviour
{
    public string soundName= "Water_OceanLoop";
    void OnEnable () {
        MasterAudio.PlaySound(soundName);
    }
    private void OnDisable()
    {
        MasterAudio.StopAllOfSound(soundName);
    }
}
