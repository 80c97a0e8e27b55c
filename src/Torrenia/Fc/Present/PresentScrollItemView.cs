/*
 * Fills one recycled row of the present list and routes its buttons to the shared PresentModel.
 * The scroll view calls setModel on each new row, and UpdateContents runs whenever a row is bound
 * to a PresentInfo. The row shows either the receive or the sell button, chosen from the model's
 * state and the present's status. Click handlers read _presentInfo when clicked, so a reused row
 * reports its current entry; setModel must run before UpdateContents because the button logic
 * reads the model.
 */
using Extensions;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Present
{
    public class PresentScrollItemView : global::Modules.UI.VirtualScrollItem<PresentInfo> {
        #region Variables Serialize Field
        [SerializeField] private Text _sendTime;
        [SerializeField] private Text _message;
        [SerializeField] private Text _title;
        [SerializeField] private Text _limitText;
        [SerializeField] private Text _limitTime;
        
        [SerializeField] private Button _receiveButton;
        [SerializeField] private Text _receiveButtonText;
        [SerializeField] private Button _sellButton;
        [SerializeField] private Text _sellButtonText;
        
        [SerializeField] private Torrenia.Fc.Thumbnail.PresentThumbnailView _thumbnailView;
        [SerializeField] private Torrenia.Fc.Test.Thumbnail.Thumbnail thumbnail;
        #endregion

        #region Variables

        //------------------------------------
        //  プレゼント情報
        //------------------------------------
        private PresentModel _presentModel;
        /// <summary>
        /// Replaced on every UpdateContents; the button handlers read it at click time.
        /// </summary>
        public PresentInfo _presentInfo;
        private Test.Thumbnail.ThumbnailBaseListInfo _listInfo;

        #endregion

        #region Functions

        /// <summary>
        /// Only the first call counts: later calls, even with another model, are ignored, which
        /// keeps each button subscribed once.
        /// </summary>
        public void setModel(PresentModel model)
        {
            //共通モデルを登録+ボタンコールバック登録
            if (_presentModel == null)
            {
                _presentModel = model;
                _receiveButton.OnClickAsObservable().Subscribe( _ => {
                    _presentModel.getSinglePresent(_presentInfo);
                }).AddTo(this);

                _sellButton.OnClickAsObservable().Subscribe( _ => {
                    _presentModel.sellSinglePresent(_presentInfo);
                }).AddTo(this);
            }
        }

        #region OverrideFunctions

        /// <summary>
        /// スクロールアイテムのビュー初期化処理
        /// </summary>
        public override System.IObservable<UniRx.Unit> Initialize()
        {
            return UniRx.Observable.ReturnUnit();
        }
        
        /// <summary>
        /// スクロールアイテム内容更新時処理（セルは再利用するためボタンイベントの更新等を行う）
        /// </summary>
        protected override void  UpdateContents(PresentInfo presentInfo)
        {
            _presentInfo = presentInfo;

            //プレゼントの基本情報
            _sendTime.text = presentInfo._sendTime;
            _message.text = presentInfo._message;
            _title.text = presentInfo._title;
            // The assignment inside the ternary writes the fallback, then the whole expression
            // writes it again; a null or empty limit shows 期限なし.
            _limitTime.text = !string.IsNullOrEmpty(presentInfo._limitTime)? presentInfo._limitTime : _limitTime.text = "期限なし";

            
            // カードは直接いれる
            thumbnail.UpdateContents(_presentInfo.ItemInfo, false, false);
            //ボタンのイベント更新
            setButtonEvent();
            
        }

        /// <summary>
        ///　・サムネイルの作成
        /// </summary>
        private void setThumbnail()
        {
            //サムネイルの情報を作成
            if (_presentInfo != null)
            {
                // The ThumbnailBaseInfo type set in DeSerialize (Card, Equipment or Item) decides
                // which PresentThumbnailView handlers draw it.
                _thumbnailView.UpdateView(_presentInfo.ThumbnailBaseInfo);
            }
        }

        /// <summary>
        /// 　・ボタンイベントの更新
        /// </summary>
        private void setButtonEvent()
        {
            // Four cases: status 1 in Receive shows an active receive button, status 1 in any
            // other state an active sell button, and any other status shows the same button
            // disabled with a done label. Example: status 2 in Sell state gives a disabled 売却済
            // button.
            if (_presentInfo._status == 1) //受け取り可能
            {
                if (_presentModel._State == ViewState.Receive)
                {
                    _receiveButton.SetActive(true);
                    _sellButton.SetActive(false);
                    _receiveButton.interactable = true;
                    _receiveButtonText.text = "受け取る";
                }
                else
                {
                    _receiveButton.SetActive(false);
                    _sellButton.SetActive(true);
                    _sellButton.interactable = true;
                    _sellButtonText.text = "売却する";
                }
                // A pink date and visible limit label mark an open present; the else branch greys
                // the date and hides the label.
                _limitTime.color = new Color32(246, 54, 153, 255); //#F63699
                _limitText.enabled = true;
            } else {
                if (_presentModel._State == ViewState.Receive)
                {
                    _receiveButton.SetActive(true);
                    _sellButton.SetActive(false);
                    _receiveButton.interactable = false;
                    _receiveButtonText.text = "受け取り済";
                }
                else
                {
                    _receiveButton.SetActive(false);
                    _sellButton.SetActive(true);
                    _sellButton.interactable = false;
                    _sellButtonText.text = "売却済";
                }
                _limitTime.color = new Color32(98, 118, 134, 255); //#627686
                _limitText.enabled = false;
            }
        }
        #endregion

        #endregion
    }
}
