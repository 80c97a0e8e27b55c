/*
 * Drives the user-battle deck-selection screen. openScene loads card, equipment and deck data into
 * one CardDeckModel, from the server or, before the tutorial is cleared, from TutorialCache. It
 * then binds five team tabs and builds the first BattleSelectDeck view. A drag or tab tap turns
 * the old tab sprite off, starts the view's out animation and moves _model._nowSelectTeamNumber,
 * wrapping within 0..4. isLeftFlag keeps the direction, and isPlayOutAnimation blocks drags until
 * CreateNewDeckView runs again. changeNextScene sends the 1-based team and cached supporter to a
 * readiness check, then opens the battle start scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Torrenia.Fc.CardDeck;
using System.Collections.Generic;
using UniRx;
using System.Collections;
using System;

namespace Torrenia.Fc.UserBattle
{
    public class UserBattleSelectDeck : MonoBehaviourBase
    {
        // リストのMAX
        private const int LIST_NUM_MAX = 4;

        // リストのMIN
        private const int LIST_NUM_MIN = 0;

        /// <summary>
        /// デッキ表示のPrefab
        /// </summary>
        [SerializeField]
        private GameObject _deckViewPrefab;

        /// <summary> 
        /// チーム番号（デフォル1)非表示用
        /// </summary>
        [SerializeField]
        private GameObject _teamNumberObj;

        /// <summary>
        /// デッキ配置を行うPOSITION
        /// </summary>
        [SerializeField]
        private Transform _deckPosition;

        /// <summary>
        /// ドラッグ時のコントローラクラス
        /// </summary>
        [SerializeField]
        private ControlDrag _controlDrag;

        /// <summary>
        /// Teamの文字列
        /// </summary>
        private string _teamNumber = "ABCDEFGHIJ";

        /// <summary>
        /// チームリストのボタン
        /// </summary>
        [SerializeField]
        private List<ButtonEx> _tabList;

        /// <summary>
        /// チームにはいっているのマスタ
        /// </summary>
        private CardDeck.CardDeckModel _model = new CardDeck.CardDeckModel();

        /// <summary>
        /// 現在のデッキ
        /// </summary>
        private BattleSelectDeck _currentDeckView;

        //true 左　falseが右
        private bool isLeftFlag = true;

        private readonly Vector3 _deckPrefubPosiiton = new Vector3(0, 650);

        /// <summary>
        /// Set when a team change starts the out animation and cleared only in CreateNewDeckView;
        /// while it is set, both drag handlers ignore input.
        /// </summary>
        private bool isPlayOutAnimation;

        /// <summary>
        /// Maps a team index to one letter of _teamNumber for sprite names, e.g. 0 gives "A" and 2
        /// gives "C" as in "team_off_C"; an index outside 0..9 makes Substring throw.
        /// </summary>
        private string getNumberToString(int number)
        {
            return _teamNumber.Substring(number, 1);
        }

        public override IEnumerator openScene()
        {

            if (SceneManager.Instance._isTutorialClear)
            {
                _controlDrag.setDelegate(onCluckLeft, onCluckRight);
                ApiResult callback = null;
                // On the cleared-tutorial path the card list comes first, and its result fills the
                // card master and user card caches before the equipment and deck requests run.
                yield return StartCoroutine(ApiManager.Instance.requestApi(
                    Api.Url.GET_USER_CARD_LIST,
                    (result) =>
                    {
                        callback = result;
                    })
                );

                //キャッシュ処理
                CacheMasterDataManager.setCardRelatedMasterDataList(callback._data);
                CacheMasterDataManager.setUserCardDataList(callback._data);

                ApiResult equipResult = null;
                yield return StartCoroutine(ApiManager.Instance.requestApi(
                    Api.Url.GET_USER_EQUIPMENT_LIST,
                    (request) =>
                    {
                        equipResult = request;
                    }));

                // Equipment info is loaded into the model before the deck list is requested, and
                // the same result fills the equipment master and user equipment caches.
                yield return StartCoroutine(_model.FetchUserEquipmentInfo(equipResult));
                CacheMasterDataManager.setEquipmentMasterDataList(equipResult._data);
                CacheMasterDataManager.setUserEquipmentDataList(equipResult._data);

                // This reuses callback, so the card-list result is replaced by the deck list,
                // which FetchUserCardInfo and DeSerialize below then read.
                yield return StartCoroutine(ApiManager.Instance.requestApi(
                    Api.Url.GET_CARD_DECK_LIST,
                    (result) =>
                    {
                        callback = result;
                    })
                );

                yield return StartCoroutine(_model.FetchUserCardInfo(callback));
                //デシリアライズ
                _model.DeSerialize(callback._data);
            }
            else
            {
                var param = new Dictionary<string, object>()
                {
                    {"tutorial_id", (int)SceneManager.Scenes.UserBattleSelectDeck }
                };
                // Yielding the request enumerator directly makes Unity run it as a nested
                // coroutine, so the tutorial check finishes before the tutorial deck data is read.
                yield return ApiManager.Instance.requestApi(Api.Url.TUTORIAL_CHECK_EXE, null, param);

                _teamNumberObj.SetActive(false);
                // The tutorial deck list from TutorialCache also fills the user card cache.
                var data = SingletonMonoBehaviour<TutorialCache>.Instance.getDeckListCacheBySelectLeaderReplace();
                CacheMasterDataManager.setUserCardDataList(data);
                // User card info is loaded into the model before the deck data is deserialized.
                _model.FetchUserCardInfo(data);
                _model.DeSerialize(data);
            }

            //キャッシュのサポートカード情報を取ってくる
            var supportCardData = getSupportCardCacheData();

            //ボタンクリック設定
            _tabList[0].OnClickAsObservable().Subscribe(_ => selectTeam(0)).AddTo(this);
            // With tab 0 above, tab i selects team i for i in 0..4, matching
            // LIST_NUM_MIN..LIST_NUM_MAX, so _tabList needs at least five entries; AddTo disposes
            // each subscription when this GameObject is destroyed.
            _tabList[1].OnClickAsObservable().Subscribe(_ => selectTeam(1)).AddTo(this);
            _tabList[2].OnClickAsObservable().Subscribe(_ => selectTeam(2)).AddTo(this);
            _tabList[3].OnClickAsObservable().Subscribe(_ => selectTeam(3)).AddTo(this);
            _tabList[4].OnClickAsObservable().Subscribe(_ => selectTeam(4)).AddTo(this);

            // The view is built only after the model is filled, because SetModel passes it the
            // populated model.
            CreateNewDeckView();
            yield return true;
        }

        /// <summary>
        /// デッキView作成
        /// </summary>
		public void CreateNewDeckView()
        {
            // All sprites under the common atlas path are loaded on each call and searched by name
            // to give the selected tab its "team_on_" sprite; each switch handler repeats the
            // lookup with "team_off_".
            var commonAtlas = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);

            // Instantiate places the view at world (0, 650); SetParent with worldPositionStays
            // false then keeps those values as local coordinates, so the view sits 650 units above
            // _deckPosition.
            var viewObject = Instantiate(_deckViewPrefab, _deckPrefubPosiiton, Quaternion.identity) as GameObject;
            viewObject.transform.SetParent(_deckPosition, false);
            _currentDeckView = viewObject.GetComponent<BattleSelectDeck>();
            _currentDeckView.SetModel(_model);
            // The view receives this controller and the direction of the last switch: false after
            // a left drag, true after a right drag or on first open.
            _currentDeckView.SetTeamData(this, isLeftFlag);

            //キャッシュのサポートカードのデータをだす
            var supportCardCacheData = getSupportCardCacheData();
            // Support card data comes from the cache written on the supporter screen from the
            // chosen node's serialized model.
            _currentDeckView.SetSupportData(supportCardCacheData);

            //現在のチームのView変更
            _tabList[_model._nowSelectTeamNumber].image.sprite = System.Array.Find(commonAtlas, (sprite) => sprite.name.Equals("team_on_" + getNumberToString(_model._nowSelectTeamNumber)));
            //アニメーションフラグ初期化
            isPlayOutAnimation = false;
        }

        /// <summary>
        /// 左ドラッグ処理
        /// </summary>
        public void onCluckLeft()
        {
            //リストMAXMINを考慮した追加処理
            if (SceneManager.Instance._isTutorialClear
                && !_currentDeckView.isInAnimation()
                && !isPlayOutAnimation)
            {
                var commonAtlas = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
                // The off sprite is set before the index changes, so it targets the team being
                // left.
                _tabList[_model._nowSelectTeamNumber].image.sprite = System.Array.Find(commonAtlas, (sprite) => sprite.name.Equals("team_off_" + getNumberToString(_model._nowSelectTeamNumber)));

                _currentDeckView.OutAnimation(false);
                // A left drag moves to the next team with wraparound: team 4 + 1 = 5 becomes 0.
                _model._nowSelectTeamNumber = ListMaxMin(_model._nowSelectTeamNumber + 1);
                isLeftFlag = false;
                isPlayOutAnimation = true;
            }
        }

        /// <summary>
        /// 右ドラッグ処理
        /// </summary>
        public void onCluckRight()
        {
            //リストMAXMINを考慮した追加処理
            if (SceneManager.Instance._isTutorialClear
                && !_currentDeckView.isInAnimation()
                && !isPlayOutAnimation)
            {
                var commonAtlas = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
                _tabList[_model._nowSelectTeamNumber].image.sprite = System.Array.Find(commonAtlas, (sprite) => sprite.name.Equals("team_off_" + getNumberToString(_model._nowSelectTeamNumber)));

                _currentDeckView.OutAnimation(true);
                // A right drag moves to the previous team: team 0 − 1 = −1 becomes 4.
                _model._nowSelectTeamNumber = ListMaxMin(_model._nowSelectTeamNumber - 1);
                isLeftFlag = true;
                isPlayOutAnimation = true;
            }
        }

        /// <summary>
        /// チームタップ処理
        /// </summary>
        /// <param name="TeamNo"></param>
        public void selectTeam(int TeamNo)
        {
            //今のチーム番号と重複しているなら処理終了(チェンジ不要)
            if (SceneManager.Instance._isTutorialClear
                && !_currentDeckView.isInAnimation()
                && _model._nowSelectTeamNumber != TeamNo)
            {
                var commonAtlas = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
                _tabList[_model._nowSelectTeamNumber].image.sprite = System.Array.Find(commonAtlas, (sprite) => sprite.name.Equals("team_off_" + getNumberToString(_model._nowSelectTeamNumber)));

                // Direction follows index order, e.g. from team 3 a tap on 1 plays the same out
                // animation as a right drag and sets isLeftFlag true; tapping the current team
                // does nothing.
                if (_model._nowSelectTeamNumber > TeamNo)
                {
                    _currentDeckView.OutAnimation(true);
                    _model._nowSelectTeamNumber = TeamNo;
                    isLeftFlag = true;
                }
                else
                {
                    _currentDeckView.OutAnimation(false);
                    _model._nowSelectTeamNumber = TeamNo;
                    isLeftFlag = false;
                }
                isPlayOutAnimation = true;
            }
        }

        /// <summary>
        /// リストMAXMIN調整ロジック
        /// </summary>
        /// <param name="num"> 現在のリスト番号　-1 +1　初めて0</param>
        /// <returns>チームナンバー調整された番号</returns>
        private int ListMaxMin(int num)
        {
            // Any value below 0 gives LIST_NUM_MAX (4) and any above 4 gives LIST_NUM_MIN (0), so
            // 7 also gives 0; values in 0..4 pass through unchanged.
            int chengeNum = num;
            //リストMIN値より少ないなら
            if (chengeNum < LIST_NUM_MIN)
            {
                chengeNum = LIST_NUM_MAX;
            }
            //リストMAX値より大きいなら
            else if (chengeNum > LIST_NUM_MAX)
            {
                chengeNum = LIST_NUM_MIN;
            }
            return chengeNum;
        }

        /// <summary>
        /// ImageButton
        /// </summary>
        public void changeNextScene()
        {
            // team_index is 1-based, so team 0 is sent as 1; supporter is the mid the supporter
            // screen cached.
            var param = new Dictionary<string, object>()
            {
                {"team_index", _model._nowSelectTeamNumber + 1 },
                {"supporter", Cache.getInstance().get(DefsCache.UserBattle.SELECT_SUPPORT_MID) }
            };

            // The deck id is cached only on success. When the check fails, the code stays on
            // this screen.
            StartCoroutine(checkUserButtle(param));
        }

        /// <summary>
        /// Before the tutorial is cleared the check request is skipped and the next scene opens
        /// directly.
        /// </summary>
        private IEnumerator checkUserButtle(Dictionary<string, object> param)
        {
            //チュートリアル時は飛ばす
            if (SceneManager.Instance._isTutorialClear)
            {
                ApiResult request = null;
                yield return StartCoroutine(ApiManager.Instance.requestApi(
                    Api.Url.EXE_READY_USER_BATTLE_CHECK,
                    (result) =>
                    {
                        request = result;
                    },
                    param));

                //成功なら
                if (request._apiStatus == ApiResult.STATUS.OK)
                {
                    // The saved deck id uses the same 1-based numbering as team_index.
                    Cache.getInstance().set(DefsCache.UserBattle.SELECT_DECK_ID, _model._nowSelectTeamNumber + 1);
                }
                else
                {
                    // The API message is logged, and yield break ends the coroutine before
                    // pushScene.
                    Lg.d(request._apiMessage.ToString());
                    yield break;
                }
            }

            // This runs on the tutorial path and on the normal path after a successful API call.
            SceneManager.Instance.pushScene(SceneManager.Scenes.UserBattleAnimStart);
            yield return null;
        }

        private Dictionary<string, object> getSupportCardCacheData()
        {
            // Returns the dictionary stored under SUPPORT_CARD_JSONOBJ_DATA by
            // UserBattleSelectSupport; a stored value of another type makes the cast throw.
            return (Dictionary<string, object>)Cache.getInstance().get(DefsCache.UserBattle.SUPPORT_CARD_JSONOBJ_DATA);
        }
    }
}
