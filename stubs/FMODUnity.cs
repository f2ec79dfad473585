// Stand-in for the FMOD Studio integration (FMODUnity, FMOD.Studio): a one-shot event prints its path
// unless the bus it plays on is muted. An event plays on the bus named by its first folder:
// "event:/SFX/Click" plays on "bus:/SFX".
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMODUnity
{
    public class EventRefAttribute : Attribute { }

    public static class RuntimeManager
    {
        internal static readonly HashSet<string> muted = new HashSet<string>();

        public static void PlayOneShot(string path, Vector3 position = default)
        {
            if (string.IsNullOrEmpty(path) || muted.Contains(Bus(path)))
            {
                return;
            }
            Debug.Log("PlayOneShot " + path);
        }

        public static FMOD.Studio.Bus GetBus(string path)
        {
            return new FMOD.Studio.Bus(path.Substring(path.IndexOf('/') + 1));
        }

        static string Bus(string eventPath)
        {
            string folders = eventPath.Substring(eventPath.IndexOf('/') + 1);
            return folders.Contains('/') ? folders.Substring(0, folders.IndexOf('/')) : "";
        }
    }
}

namespace FMOD.Studio
{
    public struct Bus
    {
        readonly string name;

        internal Bus(string name)
        {
            this.name = name;
        }

        public void setMute(bool mute)
        {
            if (mute)
            {
                FMODUnity.RuntimeManager.muted.Add(name);
            }
            else
            {
                FMODUnity.RuntimeManager.muted.Remove(name);
            }
        }
    }
}
