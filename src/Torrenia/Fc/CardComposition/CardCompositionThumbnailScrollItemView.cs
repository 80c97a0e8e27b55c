/*
 * Fills one row of a virtual scroll list with card or equipment thumbnails. Initialize builds one
 * thumbnail per parent slot over several frames and wires each thumbnail's tap and long press to
 * the shared model. UpdateContents stores the row's data, but nothing is drawn until changeEndFlg
 * sets the end flag. After that, every data change redraws the row at once, and slots beyond the
 * row's entry count are hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.CardComposition;
using Torrenia.Fc.Test.Card;
using static Torrenia.Fc.Test.Card.CardSort;
using Torrenia.Fc.Test.Thumbnail;
using Extensions;
using Modules.UI;
using UnityEngine;
using UniRx;

namespace Torrenia.Fc.CardComposition
{
    public class CardCompositionThumbnailScrollItemView : VirtualScrollItem< ThumbnailBaseListInfo >
    {
        /// <summary>
        /// Filled by createThumbnailViewList in _parentList order, so entry n of the row's info
        /// list is drawn into the thumbnail under _parentList[n].
        /// </summary>
        private List< Test.Thumbnail.Thumbnail > _thumbnailViewList = new List< Test.Thumbnail.Thumbnail >();

        [SerializeField]
        private List < RectTransform > _parentList;

        [SerializeField]
        private GameObject _prefab;

        private ThumbnailBaseListInfo  _listInfo;

        private CardCompositionModel _model;

        /// <summary>
        /// Gate for UpdateViews and false until changeEndFlg, so data handed over earlier is kept
        /// and drawn later.
        /// </summary>
        bool isEndAnim = false;

        public void setModel ( CardCompositionModel model )
        {
            // Only the first model is kept and later calls are ignored, so an item reused by the
            // scroll keeps its original model.
            if ( _model == null ) {
                _model = model;
            }
        }

        public override IObservable< Unit > Initialize()
        {
            return Observable.FromCoroutine( () => createThumbnailViewList() );
        }

        protected override void UpdateContents( ThumbnailBaseListInfo content )
        {
            _listInfo = content;
            UpdateViews();
        }

        //! 描画
        private void UpdateViews()
        {
            // Drawing needs both the flag and data, and whichever arrives last triggers it,
            // because UpdateContents and changeEndFlg both call here.
            if ( isEndAnim && _listInfo != null ) {
                // Every entry needs a thumbnail at the same index, so the info list must be no
                // longer than _parentList and createThumbnailViewList must have finished.
                for ( int cnt = 0 ; cnt < _listInfo._getInfoList.Length ; cnt++ ) {
                    _thumbnailViewList[ cnt ].UpdateContents( _listInfo._getInfoList[ cnt ], false );

                    // Type CARD goes to the card expansion, and every other type is treated as
                    // equipment.
                    if ( _listInfo._getInfoList[ cnt ]._Type == ItemType.Card ) {
                        _thumbnailViewList[ cnt ].OtherExpansionController.UpdateContentsCard( _listInfo._getInfoList[ cnt ]._Card );
                    } else {
                        _thumbnailViewList[ cnt ].OtherExpansionController.UpdateContentsEquipment( _listInfo._getInfoList[cnt]._Equipment );
                    }
                }

                // With 5 slots and 3 entries, slots 0 to 2 are shown and slots 3 and 4 are hidden.
                for ( int cnt = 0 ; cnt < _thumbnailViewList.Count ; cnt++ ) {
                    if ( _listInfo._getInfoList.Length > cnt ) {
                        if ( !_thumbnailViewList[ cnt ].gameObject.activeSelf ) {
                            _thumbnailViewList[ cnt ].gameObject.SetActive( true );
                        }
                    } else {
                        _thumbnailViewList[ cnt ].gameObject.SetActive( false );
                    }
                }
            }
        }

        public IEnumerator createThumbnailViewList()
        {
            int count = 0;
            // Yields one frame per slot, and the Initialize observable completes only after the
            // last slot is built.
            while ( _parentList.Count > count ) {
                var thumbnailView = _parentList [ count ].gameObject.Instantiate< Test.Thumbnail.Thumbnail >( _prefab );
                // AddTo ties these subscriptions to this item's lifetime, and they read _model
                // only when an event fires, so setModel must run before the first tap.
                thumbnailView.OnSetClickAction()
                    .Subscribe( ( x ) => {
                        _model.clickThumbnail( x );
                    } )
                    .AddTo( this );

                thumbnailView.OnSetLongPressAction()
                    .Subscribe( ( x ) => {
                        _model.openThumbnailDetail( x );
                    } )
                    .AddTo( this );

                _thumbnailViewList.Add( thumbnailView );
                yield return null;
                count++;
            }
        }

        public void changeEndFlg()
        {
            isEndAnim = true;
            UpdateViews();
        }
    }
}
