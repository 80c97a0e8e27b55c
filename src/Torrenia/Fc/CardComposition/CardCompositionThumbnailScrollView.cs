/*
 * Drives a virtual scroll of composition thumbnails whose rows are read from the model on every
 * access to Contents. Initialize stores the model and passes it into each row item as it is
 * created. When the model reports a sort change, the view redraws and toggles the empty text.
 * Reload later opens the draw gate of every existing row.
 */
using System;
using Torrenia.Fc.CardComposition;
using static Torrenia.Fc.Test.Card.CardSort;
using Extensions;
using Modules.UI.VirtualScroll;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.CardComposition
{
    public class CardCompositionThumbnailScrollView : VirtualScroll< ThumbnailBaseListInfo >
    {
        private CardCompositionModel _model;

        [SerializeField]
        private Text _emptyContentsText;

        protected override ThumbnailBaseListInfo [] Contents { get { return _model.GetThumbnailListInfos(); } }

        public IObservable< Unit > Initialize ( CardCompositionModel model )
        {
            _model = model;

            _model.OnUpdateSortTypeAsObservable()
                .Subscribe( x => {
                    UnityUtility.SetActive( _emptyContentsText.gameObject, Contents.IsEmpty() );
                    UpdateContents()
                        .Subscribe()
                        .AddTo( this );
                } )
                .AddTo( this );

            // Each created row receives the model here, which its tap and long-press handlers need
            // before they fire.
            OnCreateItemAsObservable()
                .Subscribe( x => {
                    var itemView = UnityUtility.GetComponent< CardCompositionThumbnailScrollItemView >( x );
                     itemView.setModel( _model );
                } )
                .AddTo( this );

            UnityUtility.SetActive( _emptyContentsText.gameObject.gameObject, Contents.IsEmpty() );

            return SetupContents();
        }

        public void Reload () {

            // Rows that already exist are released, and ListItems being null means nothing has
            // been built yet.
            if ( ListItems != null ) {
                foreach ( var profile in ListItems )
                {
                    var thumbnail = profile.GetComponent< CardCompositionThumbnailScrollItemView >();
                    thumbnail.changeEndFlg();
                }
            }
        }
    }
}
