using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;

namespace Torrenia.Fc.ScenarioCharacter
{
    /// <summary>
    /// Character picker of the character stories: fetches the characters (from the tutorial cache
    /// before the tutorial is cleared), loads their thumbnails, lists them, and on a tap stores
    /// the character id and moves to its episodes (in the tutorial, to the next tutorial step).
    /// </summary>
    public class ScenarioCharacterView : MonoBehaviour
    {
        [SerializeField]
        private Navigation _objNavigation = null;

        [SerializeField]
        private SlideItem _objSlideItem = null;

        [SerializeField]
        private ScenarioCharacterScrollView _scrollView = null;

        /// <summary>
        /// カテゴリ一覧
        /// </summary>
        private static readonly string[] CATEGORY_LIST = { "category1", "category2", "category3", "category4" };

        private ScenarioCharacterModel _model;

        public IEnumerator setModel(ScenarioCharacterModel model)
        {
            _model = model;
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();
            SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu();

            Dictionary<string, object> result = null;
            if (SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear)
            {
                ApiResult apiResult = null;
                yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_SCENARIO_CHARA_LIST, arg => apiResult = arg));
                result = apiResult._data;
            }
            else
            {
                result = SingletonMonoBehaviour<TutorialCache>.Instance.getTutorialScenarioCharaListCache();
            }

            // The characters of every category are listed together, in category order.
            var charaList = JsonObject.GetJsonDicForKey(result, "character_list");
            var jsonList = new List<Dictionary<string, object>>();
            foreach (var category in CATEGORY_LIST)
            {
                jsonList.AddRange(JsonObject.GetListJsonDicForKey(charaList, category));
            }
            _model.FetchScenarioCharaList(jsonList);

            var cardIdList = jsonList.Select(json => JsonObject.GetIntegerForKey(json, DefsJsonKey.Scenario.characterSelect.DEFAULT_CARD_ID)).Distinct().ToList();
            yield return StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardIdList, true));
            yield return CommonObject.Instance._ThumbnailSpriteManager.setThumbnailSpriteList(cardIdList);

            _model.OnClickAsObservable().Subscribe(changeScene).AddTo(this);

            yield return _scrollView.Initialize(_model).ToYieldInstruction();
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();

            _objNavigation.animetionInSide();
            _objSlideItem.animetionInSide();
        }

        /// <summary>
        /// Stores the character whose episodes the episode scene shows.
        /// </summary>
        public static void setCache(int characterId)
        {
            Cache.getInstance().set(DefsCache.ScenarioSelect.CHARACTER_ID, characterId);
        }

        private void changeScene(int characterId)
        {
            setCache(characterId);
            if (SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.ScenarioCharacterEpisord);
            }
            else
            {
                // チュートリアルの時はページ遷移しない
                SingletonMonoBehaviour<TutorialManager>.Instance.changeSceneNextTutorial();
            }
        }

        /// <summary>
        /// 画面を閉じる時グローバルナビゲーションをスライドアウトする
        /// </summary>
        /// <returns>アニメーション時間</returns>
        public float closeScene()
        {
            _objSlideItem.animetionOutSide();
            return _objNavigation.animetionOutSide();
        }
    }
}
