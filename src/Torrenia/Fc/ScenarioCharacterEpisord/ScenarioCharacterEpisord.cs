using System.Collections;
using UnityEngine;

namespace Torrenia.Fc.ScenarioCharacterEpisord
{
    /// <summary>
    /// Root of the character episode scene: the view fetches and shows the episodes of the cached character.
    /// </summary>
    public class ScenarioCharacterEpisord : MonoBehaviourBase
    {
        [SerializeField]
        private ScenarioCharacterEpisordView _view = null;

        public override IEnumerator openScene ()
        {
            _view.initialize();
            yield return StartCoroutine(_view.setModel(new ScenarioCharacterEpisordModel()));
        }

        public override IEnumerator closeScene (SceneManager.Scenes nextScene)
        {
            yield return new WaitForSeconds(_view.closeScene());
        }

        /// <summary>
        /// Stores the episode that the scenario execution scene plays next.
        /// </summary>
        public static void setCache(string url, string dir, int no)
        {
            Cache.getInstance().set(DefsCache.ScenarioSelect.URL, url);
            Cache.getInstance().set(DefsCache.ScenarioSelect.DIR, dir);
            Cache.getInstance().set(DefsCache.ScenarioSelect.NO, no);
        }
    }
}
