/*
 * Describes one recommended game: its id, title and image address, plus new and platform flags.
 */
using TORVATRA.Unity;
using UnityEngine;

namespace TORVATRA.Unity
{
    public struct RecommendedGame
    {
        public string appId;
        public string title;
        public string imageUrl;
        public bool isNew;
        public bool isAndroidApp;
        public bool isBrowserGame;
    }
}
