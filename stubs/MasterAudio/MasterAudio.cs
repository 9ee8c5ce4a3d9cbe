// Stand-in for the MasterAudio plug-in (DarkTonic.MasterAudio): no sound device, each call writes a line
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        static void Log(string s)
        {
            Debug.Log("MasterAudio: " + s);
        }

        public static void PlaySound(string sound) { Log("PlaySound " + sound); }
        public static void StopAllOfSound(string sound) { Log("StopAllOfSound " + sound); }
        public static void StartPlaylist(string controller, string playlist) { Log("StartPlaylist " + controller + " " + playlist); }
        public static void TriggerPlaylistClip(string controller, string clip) { Log("TriggerPlaylistClip " + controller + " " + clip); }
        public static void StopPlaylist(string controller) { Log("StopPlaylist " + controller); }
        public static void StopAllPlaylists() { Log("StopAllPlaylists"); }
    }
}
