/*
 * A scene-wide singleton that exposes two inspector-assigned GameObjects, one for world space and
 * one for UI space, as read-only properties.
 */
namespace Torrenia.Fc
{
    using UnityEngine;

    /// <summary>
    /// Effectをセットアップする.
    /// </summary>
    public class EffectRoot : SingletonMonoBehaviour<EffectRoot>
    {
        /// <summary>
        /// Both roots come only from the inspector. Nothing in this class assigns them.
        /// </summary>
        [SerializeField] private GameObject worldRoot;
        [SerializeField] private GameObject uiRoot;

        /// <summary>
        /// ワールド空間のGameObject.
        /// </summary>
        /// <value>GameObject型</value>
        public GameObject World
        {
            get { return this.worldRoot; }
        }

        /// <summary>
        /// UI空間のGameObject.
        /// </summary>
        /// <value>GameObject型</value>
        public GameObject UI
        {
            get { return this.uiRoot; }
        }
    }
}
