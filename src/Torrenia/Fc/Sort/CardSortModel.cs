/*
 * Holds the current card sort type and direction, restores them from encrypted player prefs per
 * scene, and saves them back on each user change. setSortType and changeDescending both go through
 * setCardSortType. It stores the state, calls the virtual sort() so a subclass can reorder its
 * data, and then pushes the new type to any subscriber. SetSortTypeNotPrefsSave follows the same
 * path without saving. initialize is protected, so a subclass must call it to load the saved
 * values.
 */
using System;
using UniRx;

namespace Torrenia.Fc.Sort
{
    /// <summary>
    /// カードソートモデルクラス
    /// </summary>
    public class CardSortModel
    {
        /// <summary>
        /// 現在のソート
        /// </summary>
        private Test.Card.CardSort.CardSortType _nowSortType;


        /// <summary>
        /// 昇順、降順切替判定
        /// </summary>
        private bool _isDescending;


        /// <summary>
        /// ソートタイプのObservable
        /// </summary>
        private Subject<Test.Card.CardSort.CardSortType> _onUpdateSortType;


        /// <summary>
        /// セーブキー取得
        /// </summary>
        private string _playerPrefsKey
        {
            get
            {
                return Defs.PLAYER_PREFS_KEY.CARD_SORT_KEY.ToString() + SceneManager.Instance._currentScene;    
            }
        }
        

        /// <summary>
        /// セーブキー取得
        /// </summary>
        private string _descendingKey
        {
            get
            {
                return Defs.PLAYER_PREFS_KEY.CARD_DESCENDING_KEY.ToString() + SceneManager.Instance._currentScene;    
            }
        }


        /// <summary>
        /// セーブ項目
        /// </summary>
        protected void setPlayerPrefs()
        {
            // The type is saved as its integer value and the direction as "1" or "0", each under a
            // key specific to the current scene.
            int sortType = ((int)_nowSortType);
            EncryptPlayerPrefs.setString(_playerPrefsKey, sortType + "");

            int isDescending = 0;
            if (_isDescending == true)
            {
                isDescending = 1;
            }

            EncryptPlayerPrefs.setString(_descendingKey, isDescending + "");
        }

        
        /// <summary>
        /// 現在のソート
        /// </summary>
        public Test.Card.CardSort.CardSortType _NowSortType
        {
            get { return _nowSortType; }
        }


        /// <summary>
        /// 昇順、降順切替判定
        /// </summary>
        public bool _IsDescending
        {
            get { return _isDescending; }
        }


        /// <summary>
        /// 初期化
        /// </summary>
        protected void initialize(Defs.CardType cardType)
        {
            // An empty entry counts as 0, and a non-numeric one makes int.Parse throw. A value
            // that is not a defined CardSortType falls back to the id sort for this card type.
            string playerPrefsValue = EncryptPlayerPrefs.getString(_playerPrefsKey);
            int sortType = (playerPrefsValue == string.Empty) ? 0 : int.Parse(playerPrefsValue);

            if (System.Enum.IsDefined(typeof(Test.Card.CardSort.CardSortType), sortType))
            {
                _nowSortType = (Test.Card.CardSort.CardSortType)sortType;
            }
            else
            {
                if (cardType == Defs.CardType.CARD)
                {
                    _nowSortType = Test.Card.CardSort.CardSortType.UserCardId;
                }
                else
                {
                    _nowSortType = Test.Card.CardSort.CardSortType.UserEquipmentId;
                }
            }
            
            // The id sort is forced to match the card type. A stored UserEquipmentId becomes
            // UserCardId for CARD, and UserCardId becomes UserEquipmentId for any other type.
            if (cardType == Defs.CardType.CARD)
            {
                if (_nowSortType == Test.Card.CardSort.CardSortType.UserEquipmentId)
                {
                    _nowSortType = Test.Card.CardSort.CardSortType.UserCardId;
                }
            }
            else
            {
                if (_nowSortType == Test.Card.CardSort.CardSortType.UserCardId)
                {
                    _nowSortType = Test.Card.CardSort.CardSortType.UserEquipmentId;
                }
            }

            string descendingValue = EncryptPlayerPrefs.getString(_descendingKey);
            int isDescending = (descendingValue == string.Empty) ? 0 : int.Parse(descendingValue);

            // Any nonzero value means descending. 0 or an empty entry leaves the flag unchanged,
            // which is false for a new model.
            if (isDescending != 0)
            {
                _isDescending = true;
            }
        }


        /// <summary>
        /// ソート設定
        /// </summary>
        public void setSortType(Test.Card.CardSort.CardSortType type)
        {
            setCardSortType(type, _isDescending);
        }


        /// <summary>
        /// ソート方法の変更
        /// </summary>
        public void changeDescending()
        {
            setCardSortType(_nowSortType, !_isDescending);
        }


        /// <summary>
        /// ソート設定
        /// </summary>
        private void setCardSortType(Test.Card.CardSort.CardSortType type, bool isDescending)
        {
            _isDescending = isDescending;
            _nowSortType = type;
            // State is set and saved, then sort() runs, then subscribers are notified, so a
            // subscriber reading _NowSortType or _IsDescending sees the new values after sorting.
            setPlayerPrefs();
            sort();

            if (_onUpdateSortType != null)
            {
                _onUpdateSortType.OnNext(_nowSortType);
            }
        }


        /// <summary>
        /// 非保存ソート設定
        /// </summary>
        public void SetSortTypeNotPrefsSave(Test.Card.CardSort.CardSortType type)
        {
            // Forces descending order along with the type and skips saving. A later setSortType
            // keeps this descending flag and then saves it.
            _isDescending = true;
            _nowSortType = type;
            sort();

            if (_onUpdateSortType != null)
            {
                _onUpdateSortType.OnNext(_nowSortType);
            }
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


        /// <summary>
        /// ソートする際に使用
        /// </summary>
        public virtual void sort()
        {
            
        }
    }
}
