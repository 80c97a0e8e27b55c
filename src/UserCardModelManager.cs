/*
 * Holds the player's card collection, deserialized from one server response, and keeps it joined,
 * sorted and partly selected. DeSerialize builds the user card, skill master, character master and
 * card master lists. It then pairs each user card with its card and character master entries into
 * UserCardAditiveModel objects, which the remaining members work on. Sorting replaces the joined
 * list with a newly ordered one and pushes the sort type into every card, and the ascending flag
 * carries over between sorts. A separate list tracks the selected cards, matched by user card id.
 */
using UnityEngine;
using System.Collections.Generic;


public class UserCardModelManager : Model {

	/// <summary>
	/// Joined view of each user card with its masters; this is the list that gets sorted, searched
	/// and trimmed by OmitUserCard.
	/// </summary>
	public List<UserCardAditiveModel> _userCardAditiveList { get; private set; }
	public List<UserCardModel> _userChardList{ get; private set; }
	public List<CharaMasterModel> _charaMaserList{ get; private set; }
	public List<CardMasterModel> _cardMasterList{ get; private set; }
	public List<Dictionary<string,object>> _skillMasterList { get; private set; }

	public CardSortType _sortType { get; private set; }
	/// <summary>
	/// True means ascending order; Sort reads it and ReverseListOrder flips it. DeSerialize does
	/// not reset it.
	/// </summary>
	public bool _isAscFlg = false;

	/// <summary>
	/// Cards the player has selected, changed only through the selection methods below and
	/// recreated empty by each DeSerialize call.
	/// </summary>
	public List<UserCardAditiveModel> _selectedUserCardAditiveList { get; private set; }


	#region Load

	/// <summary>
	/// Replaces every list on each call. A missing key makes the dictionary indexer throw
	/// KeyNotFoundException, and an entry of another type makes the cast throw
	/// InvalidCastException.
	/// </summary>
	public override void DeSerialize(Dictionary<string, object> item) {
		_userChardList = new List<UserCardModel>();
		_selectedUserCardAditiveList = new List<UserCardAditiveModel> ();
		List<object> data;
		UserCardModel model;

		//カード
		data = (List<object>)item[DefsJsonKey.UserCard.LIST];
		foreach(System.Object card in data){
			model = new UserCardModel();
			model.DeSerialize((Dictionary<string, object>)card);
			_userChardList.Add(model);
		}

		//スキルマスター
		this._skillMasterList = JsonObject.GetListJsonDicForKey (item, "skill_master");

		//キャラマスター
		_charaMaserList = new List<CharaMasterModel>();
		data = (List<object>)item[DefsJsonKey.Character.MASTER];
		foreach(System.Object chara in data){
			CharaMasterModel _charaMasterModel = new CharaMasterModel();
			_charaMasterModel.DeSerialize((Dictionary<string, object>)chara);
			_charaMaserList.Add(_charaMasterModel);
		}

		//カードマスター
		_cardMasterList = new List<CardMasterModel>();
		data = (List<object>)item[DefsJsonKey.Card.MASTER];
		foreach(System.Object card in data){
			CardMasterModel _cardMasterModel = new CardMasterModel();
			_cardMasterModel.DeSerialize((Dictionary<string, object>)card);
			_cardMasterList.Add(_cardMasterModel);
		}

		_userCardAditiveList = new List<UserCardAditiveModel> ();


		//全カード情報をくっつけて返す
		UserCardAditiveModel modelAditive;
		// The join runs last because it needs both master lists filled first. Every user card's
		// card id needs a card master entry; otherwise SearchCardMaster returns null and reading
		// _charactor_id throws. A missing character entry only stores null in the joined model.
		foreach(UserCardModel userCard in _userChardList){
			int cardId = userCard._card_id;
			CardMasterModel targetCardMasterModel = 
				SearchCardMaster(cardId);
			int charaId = targetCardMasterModel._charactor_id;
			CharaMasterModel targetCharaMasterModel =
				SearchCharaMaster(charaId);
			modelAditive = new UserCardAditiveModel();
			modelAditive.SetModels(userCard,targetCharaMasterModel,targetCardMasterModel);
			_userCardAditiveList.Add(modelAditive);
		}

		// The first order is total-stat order, reversed if _isAscFlg is already true.
		Sort ( CardSortType.TOTAL ) ;

	}

	/// <summary>
    /// 各カードにソートタイプを設定する
    /// </summary>
    /// <param name="_type">設定するソートタイプ</param>
	void SetSortType( CardSortType _type ) {
		// Sets the given type on each joined card.
		foreach ( UserCardAditiveModel cardModel in _userCardAditiveList ) {
			cardModel.SetSortType(_type);
		}
    }

    /// <summary>
    /// ユーザーカードを削除
    /// </summary> 
    /// <param name="userCardId">削除をしたいユーザーカードのユーザーカードID</param>
	public void OmitUserCard (int userCardId) {
		// Removes only the first joined card with that user card id, and only from the joined
		// list; the raw user card list and the selection keep their copies. The loop returns
		// straight after RemoveAt because continuing a foreach over a modified List throws
		// InvalidOperationException. An unknown id changes nothing.
		int targetIndex = 0;
		foreach (UserCardAditiveModel userCardAditiveModel in _userCardAditiveList) {
			bool check = (userCardAditiveModel._userCardModel._user_card_id == userCardId) ;
			if (check) {
				_userCardAditiveList.RemoveAt(targetIndex);
				return;
			}
			targetIndex++;
		}
	}
	#endregion

	#region Search
	/// <summary>
	/// The four Search methods share one pattern: a linear scan that returns the first match, or
	/// null when the list is empty (after logging) or nothing matches.
	/// </summary>
	public CharaMasterModel SearchCharaMaster (int charaID) {
		if (_charaMaserList.Count == 0) {
			Debug.Log ("CharaMasterList:None");
			return null;
		}
		foreach(CharaMasterModel _charaMasterModel in _charaMaserList){
			if(_charaMasterModel._charactor_id == charaID) {
				return _charaMasterModel;
			}
		}
		return null;
	}

	public CardMasterModel SearchCardMaster (int cardID) {
		if (_cardMasterList.Count == 0) {
			Debug.Log ("CardMasterList:None");
			return null;
		}
		foreach(CardMasterModel _cardMasterModel in _cardMasterList){
			if(_cardMasterModel._card_id == cardID) {
				return _cardMasterModel;
			}
		}
		return null;
	}

	public UserCardModel SearchUserCard (int userID) {
		if (_userChardList.Count == 0) {
			Debug.Log ("UserCardList:None");
			return null;
		}
		foreach(UserCardModel userCard in _userChardList){
			if(userCard._user_card_id == userID) {
				return userCard;
			}
		}
		return null;
	}

	public UserCardAditiveModel SearchUserCardAditive (int userID) {
		if (_userCardAditiveList.Count == 0) {
			Debug.Log ("UserCardAditiveList:None");
			return null;
		}
		foreach(UserCardAditiveModel cardModel in _userCardAditiveList){
			if(cardModel._userCardModel._user_card_id == userID) {
				return cardModel;
			}
		}
		return null;
	}

    /// <summary>
    /// 同一カードのリストを持ってくる
    /// </summary>
    /// <param name="card_id">同一カードの基準にとるカードID</param>
    public List<UserCardAditiveModel> SerchCardIDList(int card_id , int user_card_id) {
        // Collects the other copies of one card. For card id 10 and user card id 5, it returns
        // every joined card with card id 10 except user card 5, in current list order, or an empty
        // list if there are none.
        List<UserCardAditiveModel> sameCardList = new List<UserCardAditiveModel>();
        foreach (UserCardAditiveModel cardModel in _userCardAditiveList) {
            if (cardModel._userCardModel._card_id == card_id &&
                cardModel._userCardModel._user_card_id != user_card_id) {
                sameCardList.Add(cardModel);
            }
        }
        return sameCardList;
    }


    /// <summary>
    /// 既に選択済みかどうか
    /// </summary>
    public bool IsSearchSelectedUserCardAditive (int card_id) {
        // The argument is compared with user card ids, not master card ids.
        foreach (UserCardAditiveModel cardModel in _selectedUserCardAditiveList) {
            if (cardModel._userCardModel._user_card_id == card_id) {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 選択しようとしてきたカードが、選択中のカードと同じカードであり、かつ選択中のカードのIDではない場合はTrueを返す。
    /// </summary>
    /// <param name="model">対象カードのModel</param>
    /// <param name="comparisonModel">比較対象カードのModel</param>
    public bool isCardLimitBreackMaterial( UserCardAditiveModel model, UserCardAditiveModel comparisonModel) 
    {
        // True only for a different copy of the same master card: same card id, different user
        // card id. The same copy passed twice, or two different cards, give false.
        bool isCardIdCheck = model._cardMasterModel._card_id == comparisonModel._cardMasterModel._card_id;
        bool isUserCardIdCheck = model._userCardModel._user_card_id == comparisonModel._userCardModel._user_card_id;

        // 基準カードのカードIDと同じでかつ既に追加しようとしてきたカードのIDと異なるかどうか
        bool isLimitBreakUserCard = isCardIdCheck && ! isUserCardIdCheck;


        return isLimitBreakUserCard;
    }

    /// <summary>
    /// 既に選択済みのカードを追加
    /// </summary>
    public void SetSelectUserAditiveCard(int card_id) {
        // Looks the card up by user card id and adds it without a duplicate check; an id not in
        // the joined list adds null.
        UserCardAditiveModel model = SearchUserCardAditive(card_id);
        _selectedUserCardAditiveList.Add(model);
    }

    /// <summary>
    /// 既に選択済みのカードを削除
    /// </summary>
    public void RemoveSelectedUserAditiveCard(int card_id) {
        // Same remove-then-return pattern as OmitUserCard, working on the selection list only; an
        // unknown id changes nothing.
        int removeIndex = 0;
        foreach(UserCardAditiveModel cardModel in _selectedUserCardAditiveList) {
            bool check = cardModel._userCardModel._user_card_id == card_id;
            if (check) {
                _selectedUserCardAditiveList.RemoveAt(removeIndex);
                return;
            }
            removeIndex++;
        }
    } 




    /// <summary>
    /// 全て解除
    /// </summary>
    public void clearAllSelectedUserAditiveCard() {
        _selectedUserCardAditiveList.Clear();
    }


	#endregion

	#region Update

	public override Dictionary<string, object> Serialize () {
		// Nothing is sent back from this model.
		return null;
	}

	#endregion

    #region 並べ替え
    /// <summary>
    /// 並べ替え
    /// </summary>
    public void Sort (CardSortType sortType) {
        _sortType = sortType;
        // ATTRIBUTE and CLOSENESS keep _userCardAditiveList in its order: when ascending the copy
        // is turned back first, as the reverse below turns it again.
        List<UserCardAditiveModel> sortList = new List<UserCardAditiveModel>();

        // Each helper returns a new list in descending order of its key, and the ascending flag is
        // applied afterwards. A sort type matched by no case leaves sortList empty, and that empty
        // list replaces the card list.
        switch (sortType) {
            case CardSortType.ATTACK:
                sortList = SortAttack();
                break;
            case CardSortType.ATTRIBUTE:
            case CardSortType.CLOSENESS:
                sortList = new List<UserCardAditiveModel>(_userCardAditiveList);
                if (_isAscFlg) {
                    sortList.Reverse();
                }
                break;
            case CardSortType.GETTIME:
                sortList = SortGettime();
                break;
            case CardSortType.LEVEL:
                sortList = SortLevel();
                break;
            case CardSortType.RARE:
                sortList = SortRare();
                break;
            case CardSortType.SPEED:
                sortList = SortSpeed();
                break;
            case CardSortType.TOTAL:
                sortList = SortTotal();
                break;

        }
        //昇順のときは並び替えた結果を反転する
        if (_isAscFlg) {
            sortList.Reverse();
        } 
        
        _userCardAditiveList = sortList;
        // Has to follow the assignment above, since SetSortType walks _userCardAditiveList.
        SetSortType( sortType );
    }

    /// <summary>
    /// 並び順をひっくり返す
    /// </summary>    
    public void ReverseListOrder() {
        // Flipping the flag along with the in-place reverse makes later Sort calls keep the
        // direction now shown.
        _isAscFlg = !_isAscFlg;
        _userCardAditiveList.Reverse();
    }

    /// <summary>
    /// 攻撃力順
    /// </summary>
    List<UserCardAditiveModel> SortAttack() {
        // Insertion sort, O(n²): each card goes in front of the first entry with a strictly
        // smaller max attack, so equal values keep their previous relative order. With values 5,
        // 8, 5 the list grows [5], then [8, 5], then [8, 5, 5], with the second 5 placed after the
        // first.
        List<UserCardAditiveModel> sortList = new List<UserCardAditiveModel>();
        foreach (UserCardAditiveModel model in _userCardAditiveList) {
            bool isInsert = false;
            for (int i = 0; i < sortList.Count; i++) {
                if (sortList[i]._cardMasterModel._attack_max < model._cardMasterModel._attack_max) {
                    sortList.Insert(i , model);
                    isInsert = true;
                    break;
                }
            }
            if (!isInsert) {
                sortList.Add(model);
            }
        }
        return sortList;
    }

    /// <summary>
    /// 取得順(降順ならオートソート)
    /// </summary>
    List<UserCardAditiveModel> SortGettime() {
        List<UserCardAditiveModel> sortList = new List<UserCardAditiveModel>();
        foreach (UserCardAditiveModel model in _userCardAditiveList) {
            bool isInsert = false;
            for (int i = 0; i < sortList.Count; i++) {
                // Ordered by user card id, largest first; equal ids keep their previous order.
                if (sortList[i]._userCardModel._user_card_id < model._userCardModel._user_card_id) {
                    sortList.Insert(i, model);
                    isInsert = true;
                    break;
                }
            }
            if (!isInsert) {
                sortList.Add(model);
            }
        }
        return sortList;
    }

    /// <summary>
    /// レベル順
    /// </summary>
    List<UserCardAditiveModel> SortLevel() {
        List<UserCardAditiveModel> sortList = new List<UserCardAditiveModel>();
        foreach (UserCardAditiveModel model in _userCardAditiveList) {
            bool isInsert = false;
            for (int i = 0; i < sortList.Count; i++) {
                // Level comes from the user card, unlike attack, speed and rarity, which come from
                // the card master.
                if (sortList[i]._userCardModel._level < model._userCardModel._level) {
                    sortList.Insert(i, model);
                    isInsert = true;
                    break;
                }
            }
            if (!isInsert) {
                sortList.Add(model);
            }
        }
        return sortList;
    }

    /// <summary>
    /// レア順
    /// </summary>
    List<UserCardAditiveModel> SortRare() {
        List<UserCardAditiveModel> sortList = new List<UserCardAditiveModel>();
        foreach (UserCardAditiveModel model in _userCardAditiveList) {
            bool isInsert = false;
            for (int i = 0; i < sortList.Count; i++) {
                // Higher rarity value first; ties keep their previous order.
                if (sortList[i]._cardMasterModel._rarity < model._cardMasterModel._rarity) {
                    sortList.Insert(i, model);
                    isInsert = true;
                    break;
                }
            }
            if (!isInsert) {
                sortList.Add(model);
            }
        }
        return sortList;
    }

    /// <summary>
    /// 速さ順
    /// </summary>
    List<UserCardAditiveModel> SortSpeed() {
        List<UserCardAditiveModel> sortList = new List<UserCardAditiveModel>();
        foreach (UserCardAditiveModel model in _userCardAditiveList) {
            bool isInsert = false;
            for (int i = 0; i < sortList.Count; i++) {
                // Same insertion scheme as SortAttack, with max speed as the key.
                if (sortList[i]._cardMasterModel._speed_max < model._cardMasterModel._speed_max) {
                    sortList.Insert(i, model);
                    isInsert = true;
                    break;
                }
            }
            if (!isInsert) {
                sortList.Add(model);
            }
        }
        return sortList;
    }

    /// <summary>
    /// 合計値順
    /// </summary>
    List<UserCardAditiveModel> SortTotal() {
        List<UserCardAditiveModel> sortList = new List<UserCardAditiveModel>();
        foreach (UserCardAditiveModel model in _userCardAditiveList) {
            bool isInsert = false;
            for (int i = 0; i < sortList.Count; i++) {
                // The key is max speed plus max attack, so a card with 100 attack and 50 speed
                // (150) goes before one with 90 and 50 (140). This is the order DeSerialize
                // applies.
                if ((sortList[i]._cardMasterModel._speed_max + sortList[i]._cardMasterModel._attack_max) < (model._cardMasterModel._speed_max + model._cardMasterModel._attack_max)) {
                    sortList.Insert(i, model);
                    isInsert = true;
                    break;
                }
            }
            if (!isInsert) {
                sortList.Add(model);
            }
        }
        return sortList;
    }
	#endregion
}
