/*
 * Handles one sort-type button in the popup. initialize binds the button to a CardSort manager and
 * a type, sets its label, and turns each click into an event carrying that type. The manager
 * subscribes through OnUpdateSortTypeAsObservable and later calls changeSortButtonImage to show
 * the on or off sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using System;

namespace Torrenia.Fc.Sort
{
    /// <summary>
    /// カードソートボタンクラス
    /// </summary>
    [RequireComponent(typeof(ButtonEx))]
    public class CardSortButton : MonoBehaviour
    {
        /// <summary>
        /// ソートするタイプ
        /// </summary>
        [SerializeField]
        private Test.Card.CardSort.CardSortType _sortType;


        /// <summary>
        /// ソートするテキスト
        /// </summary>
        [SerializeField]
        private Text _text;


        /// <summary>
        /// ボタンオブジェクト
        /// </summary>
        private ButtonEx _button;


        /// <summary>
        /// ボタンイメージ
        /// </summary>
        private Image _buttonImage;


        /// <summary>
        /// カードソート
        /// </summary>
        private CardSort _manager;


        /// <summary>
        /// ソートタイプのObservable
        /// </summary>
        private Subject<Test.Card.CardSort.CardSortType> _onUpdateSortType;
        
        
        /// <summary>
        /// ボタンオブジェクト
        /// </summary>
        public ButtonEx _Button
        {
            get { return _button; }
        }


        /// <summary>
        /// 初期化
        /// </summary>
        public void initialize(CardSort manager, Test.Card.CardSort.CardSortType type)
        {
            // initialize must run before changeSortButtonImage, which uses the _buttonImage and
            // _manager set here. The serialized _sortType is overwritten by the passed type.
            _button = gameObject.GetComponent<ButtonEx>();
            _buttonImage = GetComponent<Image>();
            _sortType = type;
            _manager = manager;
            _text.color = Color.white;
            _text.text = Test.Card.CardSort.getSortTopText(_sortType);

            _button.onClick.AddListener(() =>
            {
                // The subject exists only after someone has asked for the observable, so clicks
                // before that are dropped.
                if (_onUpdateSortType != null)
                {
                    _onUpdateSortType.OnNext(_sortType);
                }
            });

            // The manager must have its model and sprites ready before it calls initialize, or
            // this line fails or shows a null sprite.
            changeSortButtonImage(_manager._Model._NowSortType);
        }
        
        
        /// <summary>
        /// ボタンの戻す
        /// </summary>
        public void changeSortButtonImage(Test.Card.CardSort.CardSortType type)
        {
            // The type is compared by enum value, so only a button whose type matches the current
            // type gets the on sprite.
            _buttonImage.sprite = _sortType == type ? _manager._OnButtonSprite : _manager._OffButtonSprite;
        }


        /// <summary>
        /// ソートタイプ更新Observableの取得
        /// </summary>
        /// <returns></returns>
        public IObservable<Test.Card.CardSort.CardSortType> OnUpdateSortTypeAsObservable()
        {
            // 未登録だったらSubject生成
            return _onUpdateSortType ?? (_onUpdateSortType = new Subject<Test.Card.CardSort.CardSortType>());
        }
    }
}
