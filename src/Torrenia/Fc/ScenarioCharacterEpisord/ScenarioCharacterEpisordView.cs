/*
 * Shows a character's scenario episodes. setModel shows loading and sets up the filter popup, main
 * menu, user info refresh and tutorial filter state. It subscribes to the model's tab changes and
 * scenario taps, then requests the scenario list for the cached character id. The response goes
 * into the card master data cache and the model; after that, card thumbnails are loaded, the
 * navigation image is downloaded and the scroll view is built. Loading then ends and the open
 * animation starts. The Freed and All tab buttons call the model's UpdateType, and the model's tab
 * stream calls onUpdateTab, which updates the empty message and tab sprites. Tapping a scenario
 * caches its data with type CHARACTER and, for UNCLEAR or FREE scenarios only, starts the base
 * class's voice download.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.ScenarioCharacterEpisord
{
    public class ScenarioCharacterEpisordView : ScenarioBase
    {

        [SerializeField]
        private Text _emptyContentsText;

        [SerializeField]
        private Button _FreedButton;
        [SerializeField]
        private Text _FreedButtonText;
        [SerializeField]
        private Button _AllButton;
        [SerializeField]
        private Text _AllButtonText;

        [SerializeField]
        private Image _navigationImage;

        [SerializeField]
        ScenarioCharacterEpisordScrollView _scenarioCharacterEpisordScrollView;

        // ScenarioCharacterEpisordInfo配列
        private ScenarioCharacterEpisordInfo[] _ScenarioList;

        // ScenarioCharacterEpisordのデータの受け皿
        private ScenarioCharacterEpisordModel _model;

        #region ScenarioCharacterEpisorModelの元データの初期化
        /// <summary>
        /// ScenarioCharacterEpisordのデータの初期化関数
        /// </summary>
        public void initialize()
        {
            // The lambdas read _model when clicked, so a click before setModel has set it would
            // reach a null model.
            _FreedButton.onClick.AddListener(() => _model.UpdateType(SelectionType.Freed));
            _AllButton.onClick.AddListener(() => _model.UpdateType(SelectionType.All));
        }
        #endregion

        /// <summary>
        /// ScenarioCharacterEpisordのModelを引き渡し後、キャラクターエピソードシナリオのオブジェクトを全て表示する
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public IEnumerator setModel(ScenarioCharacterEpisordModel model)
        {
            // Loading is ended only at the end of setModel, after every request and download.
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();
            // Stored first, because the subscriptions and the tab button lambdas rely on it.
            _model = model;
            // フィルターポップアップの初期化
            InitPopup();

            // メインメニューを表示する
            SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu();

            // ユーザー情報を更新する
            StartCoroutine( SingletonMonoBehaviour<SceneManager>.Instance.userInformationApi() );

            // フィルターボタンの状態を変更する
            yield return StartCoroutine(SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial());

            #region 絞り込みイベント

            // 更新が検知されたらシナリオの表示を切り替える
            _model.OnUpdateTabAsObservable().Subscribe( onUpdateTab ).AddTo( this );
            // シナリオがタップされたら画面を切り替える
            _model.OnClickScenarioAsObservable().Subscribe( changeScene ).AddTo( this );

            #endregion

            #region card_related_master_dataの更新

            // パラメータの作成
            Dictionary<string, object> param = new Dictionary<string, object>();
            // The character id must already be cached as an int before this view opens.
            int id = (int)Cache.getInstance().get(DefsCache.ScenarioSelect.CHARACTER_ID);
            param.Add("id", id);

            // apiを投げシナリオリストを取得する
            ApiResult resultResponse = null;
            // The request completes before anything that reads the response runs.
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_SCENARIO_SELECT_LIST, (_result) => {
                resultResponse = _result;
            }, param));
            // The raw response data is handed to the card master data cache before the model
            // parses the list.
            CacheMasterDataManager.setCardRelatedMasterDataList(resultResponse._data);

            #endregion

            // 対象のシナリオリストを取得
            _model.FetchScenarioList(resultResponse);
            // The full list is used here regardless of the current tab, so thumbnails are loaded
            // for every scenario.
            _ScenarioList = _model.GetAllInfos();

            // AssetBundleの読み込み
            yield return StartCoroutine(LoadAssetBundle(_ScenarioList));

            /// 画像のダウンロードとセット
            yield return StartCoroutine(ResourceManager.loadTexture(JsonObject.GetStringForKey(resultResponse._data, "card_img_path") , (Texture2D texture) => {
                // A missing texture only logs and leaves the current navigation sprite in place.
                if (texture == null)
                {
                    Lg.d("画像がありません");
                    return;
                }
                // The sprite covers the whole texture with its pivot at the bottom-left corner
                // because of Vector2.zero.
                _navigationImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            }));

            // Waits until the scroll view's initialization observable completes.
            yield return _scenarioCharacterEpisordScrollView.Initialize(_model).ToYieldInstruction();
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
            // The open animation is started without waiting, so setModel finishes while it plays.
            StartCoroutine( openAnimation() );
        }

        /// <summary>
        /// サムネイルが押された時の処理
        /// </summary>
        /// <param name="info"></param>
        public void changeScene(ScenarioCharacterEpisordInfo info)
        {
            // Touch protection and the cache are set for any tapped scenario; only the voice
            // download depends on the status.
            _objPopup.setTouchProtection(true);
            setCache(info._scenarioUrl , info._resourcesDir, info._scenarioNo, ScenarioExecution.ScenarioType.CHARACTER);

            // Scenarios with any other status are cached but start no download.
            if (info._scenarioStatus == (int)ScenarioInfo.SCENARIO_STATUS.UNCLEAR
                || info._scenarioStatus == (int)ScenarioInfo.SCENARIO_STATUS.FREE)
                {
                    StartCoroutine(voiceDownloadApi());
                }
        }

        #region changeSceneScenarioExecution
        /// <summary>
        /// シナリオ実行シーン遷移
        /// </summary>
        private void changeSceneScenarioExecution(ScenarioCharacterEpisordInfo info) {
            // This takes an info argument, so it is a separate method from the parameterless base
            // one; it caches with type CHARACTER before calling the base transition.
            setCache(info._scenarioUrl, info._resourcesDir, info._scenarioNo, ScenarioExecution.ScenarioType.CHARACTER);
            base.changeSceneScenarioExecution();
        }
        #endregion

        #region upDateEmpty
        /// <summary>
        /// コンテンツが空だった時のテキスト変更
        /// </summary>
        public void upDateEmpty()
        {
            // The Freed tab gets its own empty message; every other selection gets the general
            // one.
            if (_model._Type == SelectionType.Freed)
            {
                _emptyContentsText.text = "解放されているシナリオがありません。";
                return;
            }
            _emptyContentsText.text = "シナリオがありません。";
            return;
        }
        #endregion

        #region LoadAssetBundle
        /// <summary>
        /// AssetBundleを読み込みサムネイルのテクスチャをセットする処理
        /// </summary>
        /// <param name="_episordInfo"></param>
        /// <returns></returns>
        public IEnumerator LoadAssetBundle(ScenarioCharacterEpisordInfo[] _episordInfo)
        {
            // シナリオリストからカードIDだけの配列を作成
            List<int> cardIdList = new List<int>();
            // Duplicate card ids are removed so each thumbnail loads once, for example [5, 5, 8]
            // becomes [5, 8].
            cardIdList =
                _episordInfo.Select(x =>
                {
                    return x._cardId;
                }).Distinct().ToList();

            // 取得したカードidのサムネイル画像を取得
            yield return StartCoroutine(
                        CommonObject.Instance._CardAssetBundleManager.load( AssetBundleUseBase.AssetBundleDataKey.CardThumbnail , cardIdList , true));

            // テクスチャをセット
            yield return CommonObject.Instance._ThumbnailSpriteManager.setThumbnailSpriteList( cardIdList , Thumbnail.ThumbnailSpriteManager.ThumbnailType.CARD );
        }
        #endregion

        #region onUpdateTab
        /// <summary>
        /// シナリオの表示を変更する処理
        /// </summary>
        /// <param name="type"></param>
        private void onUpdateTab(SelectionType type)
        {
            // Runs on every tab change pushed by the model, so the empty message and tab look
            // follow the model's type.
            upDateEmpty();
            changeButtonImage(type == SelectionType.Freed);
        }
        #endregion

        #region changeButtonImage
        /// <summary>
        /// ボタンの画像を変更する処理
        /// </summary>
        /// <param name="isFreeOn"></param>
        private void changeButtonImage(bool isFreeOn)
        {
            // The atlas is loaded on every tab change; Array.Find gives null for a name that is
            // not in it.
            Sprite[] _sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
            if (isFreeOn)
            {
                _FreedButton.image.sprite = Array.Find(_sprites, (Sprite Sprite) => Sprite.name.Equals("btn_tab_on"));
                _FreedButtonText.color = Defs.FONT_COLOR_BLUE;
                _AllButton.image.sprite = Array.Find( _sprites , ( Sprite Sprite) => Sprite.name.Equals("btn_tab_off"));
                _AllButtonText.color = Color.white;
            }
            else
            {
                _FreedButton.image.sprite = Array.Find(_sprites, (Sprite Sprite) => Sprite.name.Equals("btn_tab_off"));
                _FreedButtonText.color = Color.white;
                _AllButton.image.sprite = Array.Find( _sprites , ( Sprite Sprite) => Sprite.name.Equals("btn_tab_on"));
                _AllButtonText.color = Defs.FONT_COLOR_BLUE;
            }
        }
        #endregion

        #region closeScene
        /// <summary>
        /// 画面オープン時グローバルナビゲーションをスライドアウトする
        /// </summary>
        /// <returns>アニメーション時間</returns>
        public float closeScene()
        {
            // The navigation slides out too, but only the slide item's animation time is returned.
            _objNavigation.animetionOutSide();
            return _objSlideItem.animetionOutSide();
        }
    }
    #endregion

}
