/*
 * Builds one team from a list of user card ids by looking each id up in the card manager, then
 * keeps running totals of attack (from _attack_max), speed (from _speed_max) and cost.
 * SetModelData has to come first because it stores the manager that DeSerialize and SetNewMember
 * use for lookups. To replace a member, call SetMemberNum to pick the slot, then SetNewMember; the
 * totals are then corrected by the difference between the new and old card rather than summed
 * again.
 */
using System.Collections.Generic;
using System;
using Extensions;

/// <summary>
/// モデルチーム
/// </summary>
public class CardTeam : Model
{
    private UserCardModelManager _cardManager;

    /// <summary>
    /// チームメンバー
    /// </summary>
    public List<CardDeckModel> _deckList { get; private set; }
    /// <summary>
    /// 攻撃力合計
    /// </summary>
    public int _attackTotal { get; private set; }
    /// <summary>
    /// 守備力合計
    /// </summary>
    public int _speedTotal { get; private set; }
    /// <summary>
    /// コスト合計
    /// </summary>
    public int _costTotal { get; private set; }
    /// <summary>
    /// チーム人員選択中
    /// </summary>
    public int _selectMemberNum { get; private set; }
    /// <summary>
    /// 選択中キャラのデータ
    /// </summary>
    public CardDeckModel _selectMember;

    public override void DeSerialize(Dictionary<string, object> item)
    {
        _deckList = new List<CardDeckModel>();

        if (item != null)
        {
            //攻撃力合計
            _attackTotal = 0;

            //守備力合計
            _speedTotal = 0;

            // Reads the keys "0", "1", … up to the entry count minus one, which are the keys
            // SetModelData writes, so the list order is kept.
            for (int i = 0; item.Values.Count > i; i++)
            {
                //カードの情報
                CardDeckModel _model = new CardDeckModel();

                //attackを求めるためカードマスターから取得
                int id = JsonObject.GetIntegerForKey(item, i.ToString());

                // Needs _cardManager to be set already, which SetModelData does before it calls
                // this method.
                UserCardAditiveModel aditiveModel = _cardManager.SearchUserCardAditive(id);

                // If the lookup fails, the empty model is still added below with every stat at 0,
                // so each slot index still matches the position of its id in the input.
                if (null != aditiveModel)
                {
                    //攻撃力を求める
                    int intAttack = aditiveModel._cardMasterModel._attack_max;
                    _attackTotal += intAttack;

                    //守備力を求める
                    int intSpeed = aditiveModel._cardMasterModel._speed_max;
                    _speedTotal += intSpeed;

                    // The arguments go in SetData's order: master card id, user card id, speed,
                    // attack, cost.
                    _model.SetData(aditiveModel._cardMasterModel._card_id, id, intSpeed, intAttack, aditiveModel._cardMasterModel._cost);

                    //コスト集計
                    _costTotal += aditiveModel._cardMasterModel._cost;
                }
                // Each input entry adds exactly one slot, whether the lookup worked or not.
                _deckList.Add(_model);
            }
        }
    }

    public void SetModelData(UserCardModelManager modelmanager, List<System.Object> item)
    {
        // Numbers the entries from 0, so the first card gets key "0", the way the DeSerialize loop
        // reads them.
        int _key = 0;
        _cardManager = modelmanager;

        Dictionary<string, object> temp = new Dictionary<string, object>();

        foreach (Object k in item)
        {
            temp.Add(_key.ToString(), k);
            _key++;
        }

        // The temporary dictionary only exists to feed the shared DeSerialize path with numeric
        // string keys.
        DeSerialize(temp);

    }

    /// <summary>
    /// 選択中の番号をセットする。
    /// </summary>
    /// <param name="num">選択する番号</param>
    public void SetMemberNum(int num)
    {
        // Throws if num is outside the deck list. The selected slot must be set before
        // SetNewMember, which reads and overwrites _deckList[_selectMemberNum].
        this._selectMemberNum = num;
        this._selectMember = this._deckList[this._selectMemberNum];
    }

    /// <summary>
    /// 新しいキャラデータをセットする
    /// </summary>
    /// <param name="card_id">カードのuser_card_id</param>
    public void SetNewMember(int card_id)
    {
        CardDeckModel deck = new CardDeckModel();

        UserCardAditiveModel model = _cardManager.SearchUserCardAditive(card_id);

        if (null != model)
        {
            //攻撃力集計
            int addAttack = model._cardMasterModel._attack_max - _deckList[_selectMemberNum]._attack;
            _attackTotal += addAttack;
            //守備力集計
            int addSpeed = model._cardMasterModel._speed_max - _deckList[_selectMemberNum]._speed;
            _speedTotal += addSpeed;

            deck.SetData(model._cardMasterModel._card_id, card_id, model._cardMasterModel._speed_max, model._cardMasterModel._attack_max,model._cardMasterModel._cost);

            //コスト集計
            _costTotal += model._cardMasterModel._cost - _deckList[_selectMemberNum]._cost;
        }
        else
        {
            // If the id is not found, the old card's stats are taken out of the totals and the
            // slot gets an empty model with zero stats, so the totals still match the list.
            _attackTotal -= _deckList[_selectMemberNum]._attack;
            _speedTotal -= _deckList[_selectMemberNum]._speed;
            _costTotal -= _deckList[_selectMemberNum]._cost;
        }

        //モデルにセットする
        _deckList[_selectMemberNum] = deck;
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }


}
