/*
 * Builds one thumbnail per slot in _parentList, one per frame, through a coroutine that the caller
 * receives as an observable, and routes taps and long presses to the shared model. Row data from
 * UpdateContents is stored but only drawn once changeEndFlg sets the end flag. Both calls run
 * UpdateViews, so whichever comes last draws the row. setModel must run before any thumbnail is
 * tapped, because the handlers call _model directly.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Torrenia.Fc.Test.Thumbnail;
using Extensions;
using Modules.UI;
using UnityEngine;
using UniRx;
namespace Torrenia.Fc.CardDeck  {
    /// <summary>
    /// カードデッキ変更の選択しているカードデッキ画面のサムネイル描画するためのクラス
    /// </summary>
    public class CardDeckScrollItemView : VirtualScrollItem<ThumbnailBaseListInfo> {
        #region SerializeField
        /// <summary>
        /// サムネイル共通のViewの親リスト
        /// </summary>
        [SerializeField]
        List<RectTransform> _parentList;
        /// <summary>
        /// サムネイルのprefab
        /// </summary>
        [SerializeField]
        GameObject _prefab;
        #endregion
        
        #region public field        
        #endregion

        #region private field
        /// <summary>
        /// サムネイル表示に必要な情報リスト
        /// </summary>
        ThumbnailBaseListInfo _listInfo;
        /// <summary>
        /// サムネイルViewのリスト
        /// </summary>
        List<Test.Thumbnail.Thumbnail> _thumbnailViewList = new List<Test.Thumbnail.Thumbnail>();
        /// <summary>
        /// 選択デッキ画面のモデル
        /// </summary>
        CardDeckSelectModel _model;
        /// <summary>
        /// 初期化終了
        /// </summary>
        bool isEndAnim = false;
        #endregion
        // ========================================================================
        #region private method
        #endregion
        
        // ========================================================================
        #region public method
        /// <summary>
        /// モデル初期化処理
        /// </summary>
        /// <param name="model">モデル</param>
        public void setModel(CardDeckSelectModel model) {
            // Only the first model is kept, and later calls are ignored, so the row stays bound to
            // one model.
            if(_model == null) {
                _model = model;
            }
        }
        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <returns>IObservable<Unit></returns>
        public override IObservable<Unit> Initialize() {
            // Passing false makes the observable emit once, after every thumbnail has been
            // created, not on each frame's yield.
            return Observable.FromCoroutine(()=>createThumbnailViewList(), false);
        }
        protected override void UpdateContents(ThumbnailBaseListInfo content) {
            // Stored even before the animation ends, so changeEndFlg can draw it later.
            _listInfo = content;
            UpdateViews();
        }
        /// <summary>
        /// Viewの更新処理
        /// </summary>
        void UpdateViews() {
            if(isEndAnim && _listInfo != null) {                
                // Item i fills thumbnail i, so the info list must not be longer than the number of
                // created thumbnails.
                for(int i = 0;_listInfo._getInfoList.Length > i;i++) {
                    _thumbnailViewList[i].UpdateContents(_listInfo._getInfoList[i],false);
                    _thumbnailViewList[i].OtherExpansionController.UpdateContentsCard(_listInfo._getInfoList[i]._Card);
                }
                // For example, with 5 slots and 3 items, thumbnails 0 to 2 are shown and 3 to 4
                // are hidden.
                for(int i = 0;_thumbnailViewList.Count > i;i++) {
                    if(_listInfo._getInfoList.Length > i) {
                        if(!_thumbnailViewList[i].gameObject.activeSelf) {
                            _thumbnailViewList[i].gameObject.SetActive(true);
                        }
                    }else {
                        _thumbnailViewList[i].gameObject.SetActive(false);
                    }
                }
            }
            
        }

        /// <summary>
        /// サムネイルたちViewの生成
        /// </summary>
        /// <returns>IEnumerator</returns>
        public IEnumerator createThumbnailViewList() {
            var count = 0;
            while(_parentList.Count > count) {
                var thumbnailView = UnityUtility.Instantiate<Test.Thumbnail.Thumbnail>(_parentList[count].gameObject, _prefab, false);
                // AddTo ties the subscription to this component's lifetime, and the lambda reads
                // _model when the event fires.
                thumbnailView.OnSetClickAction().Subscribe(x=>{
                    _model.clickThumbnail(x);
                }).AddTo(this);
                thumbnailView.OnSetLongPressAction().Subscribe(x=>{
                    _model.openThumbnailDetail(x);
                }).AddTo(this);
                _thumbnailViewList.Add(thumbnailView);
                // Yielding here spreads creation over frames, and count only advances after the
                // frame resumes.
                yield return null;
                count++;
            }
        }
        
        /// <summary>
        /// 初期化終了時の処理
        /// </summary>
        public void changeEndFlg () {
            // The flag is set first so that UpdateViews draws any data already received.
            isEndAnim = true;
            UpdateViews();	
        }
        #endregion
    }
}
