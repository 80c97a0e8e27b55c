/*
 * Builds and drives the sort popup for a CardSortModel. setModel, run as a coroutine, loads the
 * common button sprites, stores the model and spawns one CardSortButton per sort type under
 * _viewTransform, subscribing to each. It then wires the type and order buttons and draws the
 * view. Each user choice goes to the model first, through setSortType or changeDescending, and
 * updateView then refreshes both labels and every button sprite from the model's state. Open and
 * close play animator states and are ignored while the current state is still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Extensions;


namespace Torrenia.Fc.Sort
{
    /// <summary>
    /// カードソートクラス
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class CardSort : MonoBehaviour
    {
        /// <summary>
        /// ポップアップカメラ
        /// </summary>
        [SerializeField]
        private Camera _popupCamera;


        /// <summary>
        /// オブジェクトのトランスフォーム
        /// </summary>
        [SerializeField]
        private RectTransform _viewTransform;


        /// <summary>
        /// ソートボタンプレハブ
        /// </summary>
        [SerializeField]
        private GameObject _sortButtonPrefab;


        /// <summary>
        /// ソートタイプボタン
        /// </summary>
        [SerializeField]
        private ButtonEx _sortTypeButton;


        /// <summary>
        /// ソート方法テキスト
        /// </summary>
        [SerializeField]
        private Text _sortTypeText;


        /// <summary>
        /// ソートボタン
        /// </summary>
        [SerializeField]
        private ButtonEx _orderByButton;

        
        /// <summary>
        /// 並び替え順テキスト
        /// </summary>
        [SerializeField]
        private Text _orderByText;
        

        /// <summary>
        /// ソートボタンリスト
        /// </summary>
        private List<CardSortButton> _buttonList = new List<CardSortButton>();


        /// <summary>
        /// アニメーター
        /// </summary>
        private Animator _animator;


        /// <summary>
        /// ソートモデル
        /// </summary>
        private CardSortModel _model;


        /// <summary>
        /// スプライト
        /// </summary>
        private Sprite[] _sprites;
        

        /// <summary>
        /// スプライト
        /// </summary>
        private Sprite _onButtonSprite;


        /// <summary>
        /// スプライト
        /// </summary>
        private Sprite _offButtonSprite;


        /// <summary>
        /// モデル
        /// </summary>
        public CardSortModel _Model
        {
            get { return _model; }
        }


        /// <summary>
        /// 背景
        /// </summary>
        public Sprite _OnButtonSprite
        {
            get { return _onButtonSprite; }
        }


        /// <summary>
        /// 背景
        /// </summary>
        public Sprite _OffButtonSprite
        {
            get { return _offButtonSprite; }
        }


        /// <summary>
        /// ソートリスト
        /// </summary>
        private readonly List<Test.Card.CardSort.CardSortType> _sortList = new List<Test.Card.CardSort.CardSortType>()
        {
            Test.Card.CardSort.CardSortType.Attack,
            Test.Card.CardSort.CardSortType.Defense,
            Test.Card.CardSort.CardSortType.Speed,
            Test.Card.CardSort.CardSortType.Cost,
            Test.Card.CardSort.CardSortType.Technique,
            Test.Card.CardSort.CardSortType.Evade,
            Test.Card.CardSort.CardSortType.Rarity,
            Test.Card.CardSort.CardSortType.Level,
            Test.Card.CardSort.CardSortType.Element,
            Test.Card.CardSort.CardSortType.FriendshipPoint,
            Test.Card.CardSort.CardSortType.UserCardId
        };


        /// <summary>
        /// ソートリスト
        /// </summary>
        public readonly List<Test.Card.CardSort.CardSortType> _equipmentSortList = new List<Test.Card.CardSort.CardSortType>()
        {
            Test.Card.CardSort.CardSortType.Attack,
            Test.Card.CardSort.CardSortType.Defense,
            Test.Card.CardSort.CardSortType.Speed,
            Test.Card.CardSort.CardSortType.Technique,
            Test.Card.CardSort.CardSortType.Evade,
            Test.Card.CardSort.CardSortType.Rarity,
            Test.Card.CardSort.CardSortType.Level,
            Test.Card.CardSort.CardSortType.UserEquipmentId
        };


        /// <summary>
        /// モデルセッター
        /// </summary>
        public IEnumerator setModel<T>(T model,
            List<Test.Card.CardSort.CardSortType> sortList = null) where T : CardSortModel
        {
            // All setup lives in this iterator, so the animator, sprites and model stay null until
            // it is started with StartCoroutine and stepped.
            _animator = GetComponent<Animator>();

            _sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);

            // Both sprites must be loaded and the model stored before the loop, because each
            // button's initialize reads _OnButtonSprite, _OffButtonSprite and _Model._NowSortType.
            // Array.Find returns null when no sprite has the name.
            _onButtonSprite = System.Array.Find(_sprites, (sprite) =>
            {
                return sprite.name.Equals(DefsClient.CommonSpriteNames.BTN_M_LIGHTBLUE_DW);
            });

            _offButtonSprite = System.Array.Find(_sprites, (sprite) =>
            {
                return sprite.name.Equals(DefsClient.CommonSpriteNames.BTN_ON);
            });

            _model = model;

            // A null sortList falls back to the eleven types in _sortList. Callers can pass
            // _equipmentSortList instead, which drops Cost, Element and FriendshipPoint and uses
            // UserEquipmentId in place of UserCardId.
            foreach (var type in sortList ?? _sortList)
            {
                var obj = Instantiate(_sortButtonPrefab) as GameObject;
                obj.transform.SetParentEx(_viewTransform, false);
                
                var button = obj.GetComponent<CardSortButton>();
                button.initialize(this, type);

                // AddTo(this) disposes the subscription when this component's GameObject is
                // destroyed.
                button.OnUpdateSortTypeAsObservable().Subscribe((x) =>
                {
                    updateSortType(x);
                }).AddTo(this);
                
                _buttonList.Add(button);

                // Yields one frame per button, so the buttons appear over several frames. The type
                // and order buttons below stay unwired until the loop ends.
                yield return null;
            }

            _sortTypeButton._OnClick.Subscribe((x) =>
            {
                openSort();
            }).AddTo(this);

            _orderByButton._OnClick.Subscribe((x) =>
            {
                updateOrderBy();
            }).AddTo(this);
            
            // Runs only after every button exists, so all of them get the sprite for the model's
            // current type.
            updateView();
        }


        /// <summary>
        /// ソートタイプの更新
        /// </summary>
        /// <param name="type"></param>
        private void updateSortType(Test.Card.CardSort.CardSortType type)
        {
            // The model saves the new type, runs its sort() and notifies its subscribers before
            // the view is redrawn from its new state.
            _model.setSortType(type);
            updateView();
        }


        /// <summary>
        /// ソート方法の更新
        /// </summary>
        private void updateOrderBy()
        {
            _model.changeDescending();
            updateView();
        }


        /// <summary>
        /// 表示更新
        /// </summary>
        private void updateView()
        {
            _sortTypeText.text = Test.Card.CardSort.getSortTopText(_model._NowSortType);
            _orderByText.text = _model._IsDescending ? "降順" : "昇順";
            updateButtonImage();
        }


        /// <summary>
        /// ボタンの更新
        /// </summary>
        private void updateButtonImage()
        {
            // Each button shows the on sprite only when its own type equals the model's current
            // type.
            _buttonList.ForEach((x) =>
            {
                x.changeSortButtonImage(_model._NowSortType);
            });
        }


        /// <summary>
        /// ソートを開く
        /// </summary>
        public void openSort()
        {
            // A second tap while the open or close state is still running is dropped.
            if (isPlayAnimation() == false)
            {
                _popupCamera.gameObject.SetActive(true);

                _animator.CrossFade("OpenAnimation", 0.0f);
            }
        }

        
        /// <summary>
        /// ソートを閉じる
        /// </summary>
        public void closeSort()
        {
            if (isPlayAnimation() == false)
            {
                // Closing does not switch the popup camera off; only openSort touches it.
                _animator.CrossFade("CloseAnimation", 0.0f);
            }
        }


        /// <summary>
        /// アニメーションの再生判定
        /// </summary>
        /// <returns></returns>
        public bool isPlayAnimation()
        {
            return (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f);
        }


        /// <summary>
        /// ボタンの表示切替
        /// </summary>
        /// <param name="isActive"></param>
        public void SetActiveButton(bool isActive)
        {
            // Whatever isActive is, the model is switched to Element sort in descending order
            // without writing prefs, and its sort and update notification run.
            _sortTypeButton.SetActive(isActive);
            _orderByButton.SetActive(isActive);
            
            _model.SetSortTypeNotPrefsSave(Test.Card.CardSort.CardSortType.Element);
        }
    }
}
