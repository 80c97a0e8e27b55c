/*
 * Displays one team for defense-order editing and handles swapping cards between positions in
 * pairs of taps. initialize wires every thumbnail slot to this view. setDeckData binds a DeckInfo,
 * fills the slots in defense-position order, adds up the cost and places the leader marker. On the
 * first tap of a pair the source is stored and animated. On the second tap the two cards swap
 * their temporary position numbers and the view is redrawn. Nothing becomes permanent until
 * changeDefenseOrderToTmpDefenseOrder copies the temporary numbers into the real ones. The leader
 * marker's slot is tracked separately, using a set of flags that clickThumbnail updates on every
 * tap.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Torrenia.Fc.Card.CardDetailWindow;
using Torrenia.Fc.Test.Thumbnail;
using Extensions;

namespace Torrenia.Fc.CardDeck
{
    /// <summary>
    /// 酒場画面にて使用するデッキのView。
    /// </summary>
    public class CardDefenseDeckView : MonoBehaviour
    {
        /// <summary>
        /// カード詳細ウインドウ。1チーム分のウインドウを持っています。
        /// </summary>
        [SerializeField]
        private Fc.Card.CardDetailWindow.CardDetailWindow _detailWindow;

        /// <summary>
        /// チーム名のテキスト。
        /// </summary>
        [SerializeField]
        private Text _teamNameText;

        /// <summary>
        /// デッキのコストのテキスト。
        /// 現在使っているデッキのコストと最大コストが設定されています。
        /// </summary>
        [SerializeField]
        private Text _costText;

        /// <summary>
        /// チームのメイン画像。デフォルトでActiveFalseです。
        /// </summary>
        [SerializeField]
        private Image _mainImage;

        /// <summary>
        /// 守備順を入れ替えるためのサムネイル。
        /// </summary>
        [SerializeField]
        private List<DefenseOrderThumbnail> _thumbnailList;

        /// <summary>
        /// Holds one marker image per slot, indexed by defense position, the same index that
        /// setLeaderImage uses.
        /// </summary>
        [SerializeField]
        private Image[] _leaderImage = new Image[5];

        /// <summary>
        /// 入れ替え元のサムネイル。
        /// ユーザーが入れ替えたいサムネイルを選択時にここに入ります。
        /// </summary>
        public DefenseOrderThumbnail _exchangeSource { get; private set; }

        /// <summary>
        /// 入れ替え先のサムネイル。
        /// ユーザーが1回目のサムネイルを選択し、2回目に選択したサムネイルが入ります。
        /// </summary>
        public DefenseOrderThumbnail _exchangeDestination { get; private set; }

        /// <summary>
        /// ユーザーがサムネイルを選択したかどうかのフラグです。
        /// 1回目か2回目か判断するのに使用します。
        /// </summary>
        public bool _isChangeSelect { get; private set; }

        /// <summary>
        /// カードデッキのモデル。
        /// </summary>
        private CardDeckModel _cardDeckModel;

        /// <summary>
        /// カードデッキの情報を持つクラスです。
        /// </summary>
        private DeckInfo _deckInfo;

        /// <summary>
        /// リーダー画像を表示しているサムネイルの番号です。
        /// </summary>
        private int _leaderImageDepot;

        /// <summary>
        /// リーダー移動時に必要な処理のフラグです
        /// </summary>
        bool _flg = false;

        /// <summary>
        /// リーダーを移動するか判断するフラグです
        /// </summary>
        bool _tapLeaderFlg = false;

        /// <summary>
        /// リーダー移動予定の場所のフラグです
        /// </summary>
        bool _tapOtherFlg = false;

        /// <summary>
        /// リーダー移動予定の場所を一時的に保存する
        /// </summary>
        int _tempDepot = 0;

        /// <summary>
        /// 入れ替えたかのフラグです。
        /// </summary>
        bool _isChange = false;

        /// <summary>
        /// コストの変数
        /// </summary>
        private int cost;

        /// <summary>
        /// デッキビュー、サムネイル、カード詳細ウインドウの初期化処理です。
        /// </summary>
        /// <param name="model">カードデッキのモデル</param>
        public void initialize(CardDeckModel model)
        {
            // Sets up the detail window with both of its buttons turned off.
            _detailWindow.Initialize(false);
            _detailWindow.setButtons(false, false);
            //引数のモデルとデッキインフォの変数を代入
            _cardDeckModel = model;
            //デッキインフォからサムネイルに情報をセットして見た目を作る。
            createDeckView(_cardDeckModel.getDeckListInfo());
            // Clearing both ends means the next tap starts a new swap instead of finishing an old
            // one.
            _exchangeDestination = null;
            _exchangeSource = null;
        }

        /// <summary>
        /// 引数を使ってデッキの見た目を作る。
        /// サムネイルを初期化して最初の一回だけTransformへInstantiateする。
        /// このタイミングでイベントを定義するのでこの時点ではインタラクティブになっていない。
        /// </summary>
        /// <param name="deckList">デッキの情報</param>
        private void createDeckView(DeckListInfo deckList)
        {
            // Each slot only gets a back-reference to this view here. The cards themselves are
            // filled in later by setDeckData.
            for (int i = 0; _thumbnailList.Count > i; i++)
            {
                _thumbnailList[i].initialize(this);
            }
        }

        /// <summary>
        /// デッキを実際に使えるようにする。
        /// 上の処理と実行するタイミングは違う。
        /// 上の処理は綺麗な状態を最初に作るだけで動きはしない。
        /// </summary>
        public void setDeckData(string teamName, int maxCost, bool isActive, DeckInfo deckInfo)
        {
            // デッキの情報
            _deckInfo = deckInfo;

            // チーム名を設定
            _teamNameText.text = teamName;
            //メインチームであればメイン画像を表示する
            _mainImage.enabled = isActive;
            //サムネイルのデータを更新
            upDataDeckView();
            //リーダーに画像をセットする
            setLeaderImage(_leaderImageDepot);
            //現在のコスト/最大コスト　というテキストを作る
            if(cost > maxCost)
            {
                // Shows the current cost in red when it is over the limit. For example, cost 52
                // with limit 50 gives a red "52" followed by " / 50".
                _costText.text = "<color=#FF0000FF>" + cost.ToString() + "</color>" + " / " + maxCost.ToString();
            }
            else
            {
                _costText.text = cost.ToString() + " / " + maxCost.ToString();
            }
            
        }

        /// <summary>
        /// Until the first swap, the real positions are used, and that path also resets every
        /// temporary number to the real one. After a swap, the temporary positions decide the
        /// order.
        /// </summary>
        private void upDataDeckView()
        {
            //サムネイルに図鑑状態か入れ替え中かでデッキの情報を渡す。
            List<CardDeckInfo> decklist = !_isChange ? getDefenseOrderDeckData() : getTmpDefenseOrderDeckData();
            //costテキストの初期化をする
            cost = 0;

            // The i-th card in position order goes into the i-th slot, so the list can't hold more
            // cards than there are slots.
            for (int i = 0; decklist.Count > i; i++)
            {
                //情報をセットして外見を付ける。
                _thumbnailList[i].upDataView(decklist[i]);
                // コスト集計
                cost += decklist[i]._ThumbnailBaseInfo._Card._CardMaster.Cost;
            }
        }

        /// <summary>
        /// 図鑑状態の守備位置を持ったデッキ情報を取得するメソッドです。
        /// </summary>
        private List<CardDeckInfo> getDefenseOrderDeckData()
        {
            List<CardDeckInfo> _list = new List<CardDeckInfo>();
            // Visits positions 0 through 5 in turn, which sorts the cards by defense position. A
            // card with any other number is left out, and cards that share a number keep their
            // array order.
            for (int i = 0; 5 >= i; i++)
            {
                for (int j = 0; _deckInfo._getInfoList.Length > j; j++)
                {
                    // Skips every card that isn't at the position currently being visited.
                    if (_deckInfo._getInfoList[j]._DefenseOrderNumber != i)
                    {
                        continue;
                    }
                    //守備番目で0の人がリーダーになる
                    if (j == 0)
                    {
                        //リーダー画像をセットする
                        _leaderImageDepot = i;
                    }

                    // Resets the card's temporary number to its real position, so a new swap
                    // starts from the committed order.
                    _deckInfo._getInfoList[j].setTmpDefenseOrderNumber(_deckInfo._getInfoList[j]._DefenseOrderNumber);
                    _list.Add(_deckInfo._getInfoList[j]);
                }
            }
            return _list;
        }

        /// <summary>
        /// 守備位置再編成時(位置を変更中)の守備位置を持ったデッキ情報を取得するメソッドです。
        /// </summary>
        private List<CardDeckInfo> getTmpDefenseOrderDeckData()
        {
            // Same sort as above, but keyed on the temporary numbers, and it leaves the real
            // numbers unchanged.
            List<CardDeckInfo> _list = new List<CardDeckInfo>();
            for (int i = 0; 5 >= i; i++)
            {
                for (int j = 0; _deckInfo._getInfoList.Length > j; j++)
                {
                    // Skips every card whose temporary position isn't the one currently being
                    // visited.
                    if (_deckInfo._getInfoList[j]._TmpDefenseOrderNumber != i)
                    {
                        continue;
                    }
                    //守備番号で0の人がリーダーになる
                    if (j == 0)
                    {
                        //リーダー画像をセットする
                        _leaderImageDepot = i;
                    }
                    // The leader marker therefore follows the card at array index 0 to wherever
                    // its temporary position is now.
                    _list.Add(_deckInfo._getInfoList[j]);
                }
            }
            return _list;
        }

        /// <summary>
        /// 入れ替えたデータを確定させる
        /// </summary>
        public void changeDefenseOrderToTmpDefenseOrder()
        {
            //入れ替え中の守備位置を使い確定する
            for (int i = 0; _deckInfo._getInfoList.Length > i; i++)
            {
                // Overwrites the real position of every card with its temporary one, which makes
                // the swaps permanent.
                _deckInfo._getInfoList[i].setDefenseOrderNumber(_deckInfo._getInfoList[i]._TmpDefenseOrderNumber);
            }
        }

        /// <summary>
        /// サムネイルをクリックした場合に処理が飛んでくるメソッド
        /// </summary>
        /// <param name="thumbnail">クリックされたサムネイル</param>
        public void clickThumbnail(DefenseOrderThumbnail thumbnail)
        {
            //タッチしたのが最初の場合(入れ替え始め)
            if (_exchangeSource == null)
            {
                //サムネイルの入れ替え最初部分を開始する
                startExchange(thumbnail);
            }
            //タッチしたのが2回目の場合入れ替え作業を行う
            else
            {
                // By this point the swap has been done and the view redrawn, so _leaderImageDepot
                // already shows the leader card's new temporary position when the checks below
                // run.
                endExchange(thumbnail);
            }

            //どちらをタッチしたのか判定を行うフラグ
            _flg = !_flg;

            /*リーダーをタッチしたフラグ処理*/
            //リーダーをタッチしたのがこのタッチの一番最初だった時の処理
            if(thumbnail._GetDefenseOrder == _leaderImageDepot && _flg)
            {
                //リーダー移動フラグをtrueにする
                _tapLeaderFlg = true;
            }
            //リーダーをタッチしたのがリーダー画像を移動したいときにする処理
            if(thumbnail._GetDefenseOrder == _leaderImageDepot && !_flg)
            {
                //リーダー以外をタッチしていた時の処理
                if(_tapOtherFlg)
                {
                    //リーダー移動画像を_tempDepotに指定しているのでそれを代入する
                    _leaderImageDepot = _tempDepot;
                    //移動先保存用のフラグをリセット
                    _tapOtherFlg = false;
                }
                else
                {
                    //リーダーフラグをfalseにして移動完了
                    _tapLeaderFlg = false;
                }
            }

            /*リーダーではないサムネイルをタッチしたときの処理*/
            //フラグがfalseの時
            if(!_flg && _tapLeaderFlg && thumbnail._GetDefenseOrder != _leaderImageDepot)
            {
                //サムネイルの番号をリーダー画像に指定
                _leaderImageDepot = thumbnail._GetDefenseOrder;
                //リーダーフラグをfalseにする
                _tapLeaderFlg = false;
            }

            /*前のif文の_tapOtherFlgを使うためのフラグ処理*/
            //1回目にタッチしたのがリーダーではなかった場合
            if (thumbnail._GetDefenseOrder != _leaderImageDepot && _flg)
            {
                //サムの位置を_tempDepotに保存する
                _tempDepot = thumbnail._GetDefenseOrder;
                //リーダーではない場所を保存しておくフラグをtrueにする
                _tapOtherFlg = true;
            }
            //リーダーではないサムネをタッチした時にリーダー位置を移動しないとき
            if (thumbnail._GetDefenseOrder != _leaderImageDepot && !_flg)
            {
                //そのさらに前にリーダーをタッチしている時の処理(リセットがわり)
                if (_tapLeaderFlg)
                {
                    // The leader was tapped first, so the marker moves to this slot and the
                    // pending leader tap is cleared.
                    _leaderImageDepot = thumbnail._GetDefenseOrder;
                    _tapLeaderFlg = false;
                }
                else
                {
                    // No leader move is pending here, so the saved target is reset to the marker's
                    // current slot and the flag is cleared.
                    _tempDepot = _leaderImageDepot;
                    _tapOtherFlg = false;
                }
            }
            // _flg is false only after the second tap of a pair, so the marker is redrawn only
            // once a swap has finished. For example, tapping the leader at position 0 and then
            // position 3 moves the marker to 3.
            if(!_flg)
            {
                setLeaderImage(_leaderImageDepot);
            }
        }

        /// <summary>
        /// サムネイルの時にリーダーを表示する処理です。
        /// </summary>
        /// <param name="leaderImageDepot">リーダー画像を表示するサムネイルの番号</param>
        private void setLeaderImage(int leaderImageDepot)
        {
            // Hides every marker and then shows just one. The index has to be within the
            // _leaderImage array.
            foreach (Image i in _leaderImage)
            {
                i.enabled = false;
            }
            //引数のサムネイルの場所を取得してリーダー画像を表示する
            _leaderImage[leaderImageDepot].enabled = true;
        }

        /// <summary>
        /// サムネイル長押しした際に呼ばれる処理。
        /// </summary>
        /// <param name="info">長押しされたサムネイルの情報</param>
        public void longPressedThumbnail(ThumbnailBaseInfo info)
        {
        }

        /// <summary>
        /// 入れ替えの始まり。
        /// 入れ替えたいキャラを選択している状況。
        /// ここでは入れ替える側を持っておくだけで変更はしない。
        /// </summary>
        /// <param name="thumbnail">入れ替え元のサムネイル</param>
        private void startExchange(DefenseOrderThumbnail thumbnail)
        {
            //入れ替える対象のサムネイルタッチしたのを入れる
            _exchangeSource = thumbnail;
            //入れ替えの場所を少し大きくする演出を開始する
            _exchangeSource.startAnimation();
        }

        /// <summary>
        /// 入れ替えの終わり。
        /// 入れ替えたいキャラを選択した後の話。
        /// ここでは実際に入れ替えを行う。
        /// </summary>
        /// <param name="thumbnail">入れ替え先のサムネイル</param>
        public void endExchange(DefenseOrderThumbnail thumbnail)
        {
            // From now on every redraw uses the temporary positions, until a new view is created.
            _isChange = true;
            //入れ替える対象のサムネイルタッチしたのを入れる
            _exchangeDestination = thumbnail;

            //サムネイルタッチした場所のデッキ順番号を取る
            int sourceNumber = _exchangeSource._deckOrderNumber;
            // Deck order numbers index _getInfoList, while the defense orders belong to the slots
            // that were tapped.
            int destinationNumber = _exchangeDestination._deckOrderNumber;

            //デッキ順番号をキーにして配列のデータを取ってきて場所を入れ替える(ここが確定じゃなくて一時的なやつ)
            _deckInfo._getInfoList[sourceNumber].setTmpDefenseOrderNumber(_exchangeDestination._GetDefenseOrder);
            // With the line above, this swaps the two cards' temporary positions. For example, if
            // the source slot is position 1 and the destination is position 4, the source card
            // gets 4 and the destination card gets 1.
            _deckInfo._getInfoList[destinationNumber].setTmpDefenseOrderNumber(_exchangeSource._GetDefenseOrder);

            //入れ替えが終わったのでデータを更新し入れ替わった事を反映します
            upDataDeckView();
            //入れ替えに行われた演出を終わらせます
            _exchangeSource.endAnimation();

            // Both ends are cleared so the next tap starts a new pair.
            _exchangeDestination = null;
            _exchangeSource = null;
        }

        /// <summary>
        /// カード詳細ウインドウの取得。
        /// </summary>
        /// <param name="info">カード詳細ウインドウの表示に必要なカードの情報</param>
        private IEnumerator getDetail(Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo info)
        {
            // Completes only after the detail window's own coroutine has finished.
            yield return StartCoroutine(_detailWindow.OpenDetailWindow(info));
        }
    }
}
