/*
 * Drives the battle animator for each clip in three steps: it runs the image-setting routine
 * mapped to that clip in Awake, redraws both scores from digit sprites, then plays the animator
 * state of the same name. Outside debug mode, setModel must run before play, because every routine
 * reads the model and the face and full-body sprites that setModel caches. The routines differ in
 * which side's faces go on which renderer slots and which marker arrow shows. Dog fights also set
 * the bar colour, and buoy touches set the buoy image. With _isDebug set, the values come from
 * _debugAnimation instead of the model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace UserBattleAnimAsset
{
    public class UserBattleAnimView : MonoBehaviour
    {
        // アニメーションクリップ名
        public enum AnimationClipName
        {
            ParallelFlight,                             // 並行飛行
            FlightGoAhead,                              // スピード勝負下方(味方前)
            FlightForestalled,                          // スピード勝負上方(相手前)
            PlayerShortcut,                             // ショートカットプレイヤー勝利
            EnemyShortcut,                              // ショートカットエネミー勝利
            BuoyTouch,                                  // ブイタッチ下方(味方前)
            ParallelFlightPlayerWin,                    // 並行飛行プレイヤー勝利
            ParallelFlightEnemyWin,                     // 並行飛行エネミー勝利
            EnemyBuoyTouch,                             // ブイタッチ上方(相手前)
            AvoidDogFight,                              // ドッグファイト回避
            InitialPosition,                            // 位置取りなし
            Waiting,                                    // 位置取り直線
            DogFight_Fly_Back_Player,                   // ドッグファイト（相手前クリア時プレイヤー勝ち）
            DogFight_Fly_Front_Player,                  // ドッグファイト（味方前クリア時プレイヤー勝ち）
            DogFight_Fly_Front_Enemy,                   // ドッグファイト（味方前クリア時エネミー勝ち）
            SpeedBattle_Finish_Front_Player,            // スピード勝負 勝ち（味方前クリア時プレイヤー勝ち）
            DogFight_Fly_Back_Enemy,                    // ドッグファイト（相手前クリア時エネミー勝ち）
            SpeedBattle_Finish_Back_Player,             // スピード勝負 勝ち（相手前クリア時プレイヤー勝ち）
            SpeedBattle_Finish_Back_Enemy,              // スピード勝負 勝ち（相手前クリア時エネミー勝ち）
            SpeedBattle_Finish_Front_Enemy,             // スピード勝負 勝ち（味方前クリア時エネミー勝ち）
            DogFight_2Point_After_BuoyTouch,            // ドッグファイト通常ブイタッチ
            DogFight_1Point_After_Shortcut,             // ドッグファイトショートカットに負ける
            DogFight_2Point_After_Shortcut,             // ドッグファイトショートカット2P
            DogFight_1Point_After_BuoyTouch,            // ドッグファイト通常ブイタッチ1P
            DogFight_2Point_Left_To_Buoy,               // ドッグファイト左からのブイタッチ2P
            DogFight_1Point_Left_To_Buoy,               // ドッグファイト左からのブイタッチ1P
            DogFight_1Point_Right_To_Buoy,              // ドッグファイト右からのブイタッチ1P
            DogFight_2Point_Right_To_Buoy,              // ドッグファイト右からのブイタッチ2P
            FinalFlightEnemyWin,                        // 最終直線勝利相手
            FinalFlightPlayerWin,                       // 最終直線勝利味方
            FaceToFaceCollision,                        // ドッグファイト正面衝突回避
            BlowOff,                                    // ブローオフ
            CollisionFailure,                           // 衝突回避失敗
            PlayerWaiting,                              // 味方直線敗北
            Result                                      // リザルト
        }

        //　アニメ中に利用するスプライト
        [SerializeField] private UnityEngine.SpriteRenderer _buoySpriteRenderer;          // ブイ
        [SerializeField] private UnityEngine.SpriteRenderer _rightTensPlaceSpriteRenderer;     // 相手十の位
        [SerializeField] private UnityEngine.SpriteRenderer _rightOnesPlaceSpriteRenderer;     // 相手一の位
        [SerializeField] private UnityEngine.SpriteRenderer _leftTensPlaceSpriteRenderer;     // 味方十の位
        [SerializeField] private UnityEngine.SpriteRenderer _leftOnesPlaceSpriteRenderer;     // 味方一の位
        /// <summary>
        /// These renderer slots are positional, not tied to a side: several routines put enemy
        /// faces into _playerSpriteRenderer. Each array needs at least FaceSpriteCount entries,
        /// because setCharacterImage indexes both with the face array length.
        /// </summary>
        [SerializeField] private UnityEngine.SpriteRenderer[] _playerSpriteRenderer;           // プレイヤー　　
        [SerializeField] private UnityEngine.SpriteRenderer[] _enemySpriteRenderer;            // エネミー　
        [SerializeField] private UnityEngine.SpriteRenderer _playerResultCharaSpriteRenderer;  // プレイヤーリザルトのキャラクター絵
        [SerializeField] private UnityEngine.SpriteRenderer _enemyResultCharaSpriteRenderer;   // エネミーリザルトのキャラクター絵
        [SerializeField] private UnityEngine.SpriteRenderer _playerResultSpriteRenderer;       // プレイヤー
        [SerializeField] private UnityEngine.SpriteRenderer _enemyResultSpriteRenderer;        // エネミー
        [SerializeField] private UnityEngine.SpriteRenderer _playerArrowSprite;                // プレイヤー三角
        [SerializeField] private UnityEngine.SpriteRenderer _enemyArrowSprite;                 // エネミー三角
        [SerializeField] private UnityEngine.SpriteRenderer _pointField;                                     // 機体識別バー背景

        // デバッグ用
        [SerializeField] private bool _isDebug;
        /// <summary>
        /// When _isDebug is set, this supplies the scorer, the front player, both points and the
        /// buoy number in place of the model.
        /// </summary>
        [SerializeField] private DebugAnimation _debugAnimation;

        // モデル
        private UserBattleFlyingCircusModel _model;                                            // モデル

        // アニメータアセット
        [SerializeField] private Animator _animRoot;                                           // アニメータ

        // 表示する時に使うスプライト;
        private Sprite[] _playerSprite = new Sprite[FaceSpriteCount];                         // プレイヤー
        /// <summary>
        /// Like _playerSprite, this is filled by setModel with three faces, where slot i holds the
        /// character sprite variant i + 1.
        /// </summary>
        private Sprite[] _enemySprite = new Sprite[FaceSpriteCount];                          // エネミー
        /// <summary>
        /// A digit d is drawn with _scoreSprite[d], so this array needs ten entries, for 0 to 9.
        /// </summary>
        [SerializeField] private Sprite[] _scoreSprite;                                        // スコア画像
        private Sprite _playerFullBodySprite;                                                  // プレイヤーの全身画像
        private Sprite _enemyFullBodySprite;                                                   // エネミーの全身画像

        // スプライトの枚数
        private const int FaceSpriteCount = 3;

        /// <summary>
        /// 画像切り替えを辞書化
        /// </summary>
        private Dictionary<AnimationClipName, Action> _animationSetImageAction;

        private void Awake()
        {

            // Every clip passed to play or playTest needs an entry here; a missing key throws
            // KeyNotFoundException before any image or animator state changes.
            _animationSetImageAction = new Dictionary<AnimationClipName, Action>() {
                                        { AnimationClipName.FlightGoAhead, setImage }
                                      , { AnimationClipName.FlightForestalled, setImage }
                                      , { AnimationClipName.PlayerShortcut, setImage }
                                      , { AnimationClipName.EnemyShortcut, setImage }
                                      , { AnimationClipName.BuoyTouch, setImageBuoyTouch }
                                      , { AnimationClipName.ParallelFlightPlayerWin, setImage }
                                      , { AnimationClipName.ParallelFlightEnemyWin,  setImage}
                                      , { AnimationClipName.EnemyBuoyTouch,  setImage}
                                      , { AnimationClipName.AvoidDogFight, setImageBeforeDogFight }
                                      , { AnimationClipName.InitialPosition, setImage }
                                      , { AnimationClipName.Waiting, setImageBeforeDogFight }
                                      , { AnimationClipName.DogFight_Fly_Back_Player, setImage }
                                      , { AnimationClipName.DogFight_Fly_Front_Player,  setImage }
                                      , { AnimationClipName.DogFight_Fly_Front_Enemy,  setImage }
                                      , { AnimationClipName.SpeedBattle_Finish_Front_Player, setImage }
                                      , { AnimationClipName.DogFight_Fly_Back_Enemy,  setImage }
                                      , { AnimationClipName.SpeedBattle_Finish_Back_Player, setImage }
                                      , { AnimationClipName.SpeedBattle_Finish_Back_Enemy,  setImage }
                                      , { AnimationClipName.SpeedBattle_Finish_Front_Enemy,  setImage }
                                      , { AnimationClipName.DogFight_2Point_After_BuoyTouch,  setImageDogFight }
                                      , { AnimationClipName.DogFight_1Point_After_Shortcut,   setImageDogFight }
                                      , { AnimationClipName.DogFight_2Point_After_Shortcut,   setImageDogFight }
                                      , { AnimationClipName.DogFight_1Point_After_BuoyTouch,   setImageDogFight }
                                      , { AnimationClipName.DogFight_1Point_Left_To_Buoy,  setImageDogFight }
                                      , { AnimationClipName.DogFight_2Point_Left_To_Buoy,  setImageDogFight }
                                      , { AnimationClipName.DogFight_1Point_Right_To_Buoy,  setImageDogFight }
                                      , { AnimationClipName.DogFight_2Point_Right_To_Buoy,  setImageDogFight }
                                      , { AnimationClipName.FaceToFaceCollision,  setImageBeforeDogFight }
                                      , { AnimationClipName.BlowOff,  setImageBeforeDogFight }
                                      , { AnimationClipName.CollisionFailure,  setImage }
                                      , { AnimationClipName.PlayerWaiting,  setImageBeforeDogFight }
                                      , { AnimationClipName.FinalFlightPlayerWin,  setImage }
                                      , { AnimationClipName.FinalFlightEnemyWin,  setImage }
                                      , { AnimationClipName.Result,  setImageResult }
                                      };

            // Debug mode preloads only the first face of each side from Resources; slots 1 and 2
            // stay null unless setModel fills them.
            if (_isDebug)
            {
                _playerSprite[0] = Resources.Load<Sprite>("UserBattleAnim/Test_0005");
                _enemySprite[0] = Resources.Load<Sprite>("UserBattleAnim/Test_0006");
            }
        }

        /// <summary>
        /// アニメのモデルのセット
        /// </summary>
        public void setModel(UserBattleFlyingCircusModel model, List<UserBattleAnimCardModel> playerCardModelList = null, List<UserBattleAnimCardModel> enemyCardModelList = null)
        {
            // Deck numbers are 1-based: a _playerDeckNumber of 1 selects list index 0. Both card
            // lists must be supplied and hold at least that many entries.
            _model = model;
            for (int i = 0; i < FaceSpriteCount; i++) {
                    // Passing i + 1 requests variants 1, 2 and 3 of the card's character sprite
                    // for slots 0, 1 and 2.
                    _playerSprite[i] = CardAssetBundleManager.getSdCharacterSprite(playerCardModelList[_model._playerDeckNumber - 1]._data.getId(CardStatusId.CharacterId), i + 1);
                    _enemySprite[i] = CardAssetBundleManager.getSdCharacterSprite(enemyCardModelList[_model._enemyDeckNumber - 1]._data.getId(CardStatusId.CharacterId), i + 1);
            }
            _playerFullBodySprite = ResourceManager.getSprite(playerCardModelList[_model._playerDeckNumber - 1]._cardImagePath);
            _enemyFullBodySprite = ResourceManager.getSprite(enemyCardModelList[_model._enemyDeckNumber - 1]._cardImagePath);
        }

        /// <summary>
        /// モデルの情報を元に、アニメを再生
        /// </summary>
        public void play(AnimationClipName clip)
        {
            // The order matters: sprites and digits are assigned before Play, so the clip starts
            // with them already in place. The enum name doubles as the animator state name, so
            // renaming either one breaks playback.
            _animationSetImageAction[clip]();
            // ポイントの表示
            setDisplayPoint();
            _animRoot.Play(clip.ToString());
        }

        /// <summary>
        /// デバック時に利用するようのメソッド
        /// </summary>
        public IEnumerator playTest(AnimationClipName clip)
        {
            _animationSetImageAction[clip]();
            // ポイントの表示
            setDisplayPoint();
            _animRoot.Play(clip.ToString());
            // Unlike play, this coroutine resumes only after the state has finished its first pass
            // on layer 0.
            yield return StartCoroutine(waitAnimation());
        }

        /// <summary>
        /// ドッグファイト用の表示
        /// </summary>
        private void setImageDogFight()
        {
            if (_isDebug)
            {
                if (_debugAnimation._getPointPlayer == UserBattleFlyingCircusModel.PlayerType.USER)
                {
                    setCharacterImage(_enemySprite, _playerSprite);
                }
                else {
                    setCharacterImage(_playerSprite, _enemySprite);
                }
            }
            else
            {
                // The bar colour follows the side that scored, not the side in front. For example,
                // an enemy point with contrail "FF8800" tints _pointField with that colour.
                string pointPlayerTypeContrailColor = isEnemy(_model._getPointPlayer.Value) ? _model._enemyModel._contrailColor : _model._playerModel._contrailColor;
                // When the user is in front, enemy faces go on the player slots and user faces on
                // the enemy slots; otherwise each side's faces go on its own slots.
                if (_model._isFrontPlayer.Value == UserBattleFlyingCircusModel.PlayerType.USER)
                {
                    setCharacterImage(_enemySprite, _playerSprite);
                }
                else {
                    setCharacterImage(_playerSprite, _enemySprite);
                }

                // isEnemy(front) is true when the enemy leads, which shows the player arrow; a
                // user lead shows the enemy arrow instead.
                showPlayerArrow(isEnemy(_model._isFrontPlayer.Value));
                _pointField.color = getCodeToPointFieldColor(pointPlayerTypeContrailColor);
            }
        }

        /// <summary>
        /// ブイタッチ時の表示
        /// </summary>
        private void setImageBuoyTouch()
        {
            // Only _playerSpriteRenderer is filled, with the scorer's three faces whichever side
            // scored. The enemy slots keep whatever the previous clip set.
            int loop;
            if (_isDebug)
            {
                if (_debugAnimation._getPointPlayer == UserBattleFlyingCircusModel.PlayerType.USER)
                {
                    for (loop = 0; loop < _playerSprite.Length; loop++)
                    {
                        _playerSpriteRenderer[loop].sprite = _playerSprite[loop];
                    }
                }
                else {
                    for (loop = 0; loop < _enemySprite.Length; loop++)
                    {
                        _playerSpriteRenderer[loop].sprite = _enemySprite[loop];
                    }
                }
                _buoySpriteRenderer.sprite = Resources.Load<Sprite>("UserBattleAnim/buoy_" + _debugAnimation._buoyNumber);
            }
            else {
                if (_model._getPointPlayer == UserBattleFlyingCircusModel.PlayerType.USER)
                {
                    for (loop = 0; loop < _playerSprite.Length; loop++)
                    {
                        _playerSpriteRenderer[loop].sprite = _playerSprite[loop];

                    }
                }
                else {
                    for (loop = 0; loop < _enemySprite.Length; loop++)
                    {
                        _playerSpriteRenderer[loop].sprite = _enemySprite[loop];
                    }
                }

                // When the user scored this passes true, which shows the player arrow; an enemy
                // point shows the enemy arrow.
                showPlayerArrow(!isEnemy(_model._getPointPlayer.Value));
                // The buoy image is loaded by name from the model's buoy count, so a count of 3
                // loads "UserBattleAnim/buoy_3". Resources.Load returns null for a name it cannot
                // find, which leaves the buoy blank.
                _buoySpriteRenderer.sprite = Resources.Load<Sprite>("UserBattleAnim/buoy_" + _model._buoyCount);
            }
        }

        /// <summary>
        /// ドッグファイト直前までの表示
        /// </summary>
        private void setImageBeforeDogFight()
        {
            if (_isDebug)
            {
                if (_debugAnimation._frontPlayer == UserBattleFlyingCircusModel.PlayerType.USER)
                {
                    setCharacterImage(_enemySprite, _playerSprite);
                }
                else {
                    setCharacterImage(_playerSprite, _enemySprite);
                }
            }
            else {
                // This uses the same front/back swap and arrow rule as setImageDogFight, but
                // leaves the point bar colour as the previous clip set it.
                if (_model._isFrontPlayer.Value == UserBattleFlyingCircusModel.PlayerType.USER)
                {
                    setCharacterImage(_enemySprite, _playerSprite);
                }
                else {
                    setCharacterImage(_playerSprite, _enemySprite);
                }

                showPlayerArrow(isEnemy(_model._isFrontPlayer.Value));
            }
        }

        /// <summary>
        /// リザルトシーン時の画像切り替え
        /// </summary>
        private void setImageResult()
        {
            Sprite[] spriteAtlas;
            // Maps each victory state to the name of its sprite in the result atlas. The atlas is
            // loaded again on every result clip.
            Dictionary<UserBattleAnimCardModel.VictoryState, string> pathList = new Dictionary<UserBattleAnimCardModel.VictoryState, string>() {
                                                                                                                                        { UserBattleAnimCardModel.VictoryState.LOSE, "result_tx_LOSE"}
                                                                                                                                       ,{ UserBattleAnimCardModel.VictoryState.WIN,  "result_tx_WIN"}
                                                                                                                                       ,{ UserBattleAnimCardModel.VictoryState.DRAW, "result_tx_DRAW"}
                                                                                                                                      };
            spriteAtlas = Resources.LoadAll<Sprite>("UserBattleAnim/UserBattleAnimResultAtlas");
            if (_isDebug)
            {
            }
            else
            {
                //全身絵
                setCharacterImage(_playerSprite, _enemySprite);
                // Array.Find returns null when no atlas sprite has the mapped name, which leaves
                // that result renderer empty.
                _playerResultSpriteRenderer.sprite = Array.Find<Sprite>(spriteAtlas, (sprite) => sprite.name.Equals(pathList[_model._playerModel._victoryState.Value]));
                _enemyResultSpriteRenderer.sprite = Array.Find<Sprite>(spriteAtlas, (sprite) => sprite.name.Equals(pathList[_model._enemyModel._victoryState.Value]));
                _playerResultCharaSpriteRenderer.sprite = _playerFullBodySprite;
                _enemyResultCharaSpriteRenderer.sprite = _enemyFullBodySprite;
            }
        }

        /// <summary>
        /// スプライトイメージのセット
        /// </summary>
        private void setImage()
        {
            // This is the plain layout: user faces on the player slots, enemy faces on the enemy
            // slots, and the player arrow shown whoever leads.
            setCharacterImage(_playerSprite, _enemySprite);
            showPlayerArrow(true);
        }

        /// <summary>
        /// プレイヤーとエネミーの表示
        /// </summary>
        private void setCharacterImage(Sprite[] flont, Sprite[] back)
        {
            // The loop length comes from the front array, so back must be at least as long, and
            // both renderer arrays need that many slots. With the face arrays this is always three
            // iterations.
            for (int count = 0; count < flont.Length; count++)
            {
                _playerSpriteRenderer[count].sprite = flont[count];
                _enemySpriteRenderer[count].sprite = back[count];
            }
        }

        /// <summary>
        /// ポイントを表示
        /// </summary>
        public void setDisplayPoint()
        {
            if (_isDebug)
            {
                // Same digit handling as the model branch below, fed from the debug values.
                char[] playerPoint = _debugAnimation._playerPoint.ToString().Reverse().ToArray();
                char[] enemyPoint = _debugAnimation._enemyPoint.ToString().ToArray();
                setPointImage(playerPoint, _leftOnesPlaceSpriteRenderer, _leftTensPlaceSpriteRenderer);
                setPointImage(enemyPoint, _rightTensPlaceSpriteRenderer, _rightOnesPlaceSpriteRenderer);
            }
            else
            {
                // Player digits are reversed so that index 0 is the ones digit. For example, 12
                // becomes ['2','1'], which puts 2 on the left ones renderer and 1 on the left tens
                // renderer, while 7 becomes ['7'] and hides the left tens. Enemy digits keep
                // reading order and are passed with the tens renderer first, so an enemy 12 shows
                // 1 on the right tens renderer and 2 on the right ones renderer.
                char[] playerPoint = _model._playerPoint.ToString().Reverse().ToArray();
                char[] enemyPoint = _model._enemyPoint.ToString().ToArray();
                setPointImage(playerPoint, _leftOnesPlaceSpriteRenderer, _leftTensPlaceSpriteRenderer);
                setPointImage(enemyPoint, _rightTensPlaceSpriteRenderer, _rightOnesPlaceSpriteRenderer);
            }
        }

        /// <summary>
        /// 画像のセット
        /// </summary>
        private void setPointImage(char[] point, SpriteRenderer targetOnesPlace, SpriteRenderer targetTensPlace)
        {
            // int.Parse on the digit character gives the sprite index, so '2' selects
            // _scoreSprite[2]. The second renderer is disabled first and re-enabled only when a
            // second digit exists, so a digit left from an earlier two-digit score does not
            // linger.
            targetOnesPlace.sprite = _scoreSprite[int.Parse(point[0].ToString())];
            targetTensPlace.enabled = false;
            if (point.Length > 1)
            {
                targetTensPlace.enabled = true;
                targetTensPlace.sprite = _scoreSprite[int.Parse(point[1].ToString())];
            }
        }

        /// <summary>
        /// 勝ち確定時の処理(デバック時のみ利用)
        /// </summary>
        public void getPoint()
        {
            // Debug only: _debugAnimation updates its own points first, so the redraw shows the
            // new totals.
            _debugAnimation.getPoint();
            setDisplayPoint();
        }

        /// <summary>
        /// プレイヤー・エネミー条件判定
        /// </summary>
        private bool isEnemy(UserBattleFlyingCircusModel.PlayerType playerType)
        {
            return playerType == UserBattleFlyingCircusModel.PlayerType.ENEMY;
        }

        /// <summary>
        /// 矢印の表示切り替え(isReversはエネミー対応の為)
        /// </summary>
        private void showPlayerArrow(bool isRevers)
        {
            // Arrows are hidden through a transparent colour, not by disabling the renderer. true
            // makes the player arrow white and the enemy arrow clear, and false does the opposite.
            _playerArrowSprite.color = isRevers ? Color.white : Color.clear;
            _enemyArrowSprite.color = isRevers ? Color.clear : Color.white;
        }

        /// <summary>
        /// 機体識別バーの色を変更
        /// </summary>
        private Color getCodeToPointFieldColor(string targetColor)
        {
            Color color = new Color();

            // Adds the "#" that ColorUtility expects when it is missing, so "FF0000" becomes
            // "#FF0000", while a value that already starts with "#" is unchanged. A string that
            // still fails to parse gives white.
            targetColor = targetColor.IndexOf("#") == 0 ? targetColor : "#" + targetColor;
            return ColorUtility.TryParseHtmlString(targetColor, out color) ? color : Color.white;
        }

        /// <summary>
        /// キャッシュクリア時に呼ぶ
        /// </summary>
        public void clearImage()
        {
            // Clears the serialized digit sprite references; after this, any point redraw assigns
            // null sprites.
            for (int count = 0; _scoreSprite.Length > count; count++)
            {
                _scoreSprite[count] = null;
            }
        }

        /// <summary>
        /// アニメーション終了待機
        /// </summary>
        private IEnumerator waitAnimation()
        {
            // The do-while yields one frame before the first check, because a state requested by
            // Animator.Play is applied on the animator's next update. Checking at once could read
            // the previous state's time and end the wait early.
            do
            {
                yield return null;
            } while (isPlayAnimation());
            yield return true;
        }

        /// <summary>
        /// アニメーション中か判定
        /// </summary>
        private bool isPlayAnimation()
        {
            // normalizedTime counts completed loops plus a fraction, so it reaches 1 at the end of
            // the first pass. A looping state therefore ends the wait after one loop, and only
            // layer 0 is checked.
            return _animRoot.GetCurrentAnimatorStateInfo(0).normalizedTime < 1 ? true : false;
        }
    }
}
