/*
 * Keeps one lazily created, process-wide name-to-AudioClip map behind static methods: Register
 * writes, Get reads, Release empties it.
 */
namespace Torrenia.Fc
{
    using System.Collections.Generic;
    using Extensions;
    using UnityEngine;

    public class AudioClipCache
    {
        private static AudioClipCache instance;
        private Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();

        private AudioClipCache()
        { }

        private static AudioClipCache Instance
        {
            get
            {
                // Built on first use by any static method; every later call reuses it.
                return instance ?? (instance = new AudioClipCache());
            }
        }

        public static void Register(string type, AudioClip audioClip)
        {
            // An existing name is overwritten, so each name holds one clip.
            if (Instance.audioClips.ContainsKey(type))
                Instance.audioClips[type] = audioClip;
            else
                Instance.audioClips.Add(type, audioClip);
        }

        public static AudioClip Get(string type)
        {
            return Instance.audioClips.GetValueOrDefault(type);
        }

        public static void Release()
        {
            // Only entries are dropped; the instance remains for later registrations.
            Instance.audioClips.Clear();
        }
    }
}
