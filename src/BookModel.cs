/*
 * Builds the card book data from a server dictionary. BookModelManager turns the character master
 * and card master tables into lists, then pairs each card with its character in a BookModel.
 * BookModel holds no data of its own and is filled only through SetModels, and both Serialize
 * methods return null. The two search methods are linear scans over the lists DeSerialize builds,
 * so DeSerialize must run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class BookModel : Model {
    public CharaMasterModel _charaMasterModel {
        get; private  set;
    }
    public CardMasterModel _cardMasterModel {
        get; private set;
    }

    public void SetModels(CardMasterModel cardMaster, CharaMasterModel charaModel) {
        this._cardMasterModel = cardMaster;
        this._charaMasterModel = charaModel;
    }

    public override void DeSerialize(Dictionary<string, object> item) {
        // Returns early on null, and does nothing with any other input either; the pair is set
        // only through SetModels.
        if(item == null) {
            return;
        }
    }

    public override Dictionary<string, object> Serialize() {
        return null;
    }
}

public class BookModelManager : Model {
    /// <summary>
    /// キャラマスタモデル
    /// </summary>
    public List<CharaMasterModel> _charaMaserList {
        get; private set;
    }
    /// <summary>
    /// カードマスターモデル
    /// </summary>
    public List<CardMasterModel> _cardMasterList {
        get; private set;
    }
    /// <summary>
    /// BookModelリスト
    /// </summary>
    public List<BookModel> _bookModelList {
        get;private set;
    }

    public override void DeSerialize(Dictionary<string, object> item) {
        //キャラマスターデータを初期化
        this._charaMaserList = new List<CharaMasterModel>();
        // Each table is read as a dictionary of row dictionaries, and only its values are kept; a
        // missing key or a value of another type throws.
        foreach(object charaMaster in ((Dictionary<string, Dictionary<string, object>>) item["chara_master"]).Values) {
            CharaMasterModel model = new CharaMasterModel();
            model.DeSerialize((Dictionary<string, object>)charaMaster);
            this._charaMaserList.Add(model);
        }

        //カードマスターデータを初期化
        this._cardMasterList = new List<CardMasterModel>();
        // The card list is read from DefsJsonKey.Card.MASTER, while the character list above comes
        // from the "chara_master" key.
        foreach(object cardMaster in ((Dictionary<string, Dictionary<string, object>>) item[DefsJsonKey.Card.MASTER]).Values) {
            CardMasterModel model = new CardMasterModel();
            model.DeSerialize((Dictionary<string, object>)cardMaster);
            this._cardMasterList.Add(model);
        }

        //モデルの初期化
        this._bookModelList = new List<BookModel>();
        foreach(CardMasterModel cardModel in this._cardMasterList) {
            int charaID = cardModel._charactor_id;
            CharaMasterModel charaModel = SeartCharaMaster(charaID);
            BookModel model = new BookModel();
            model.SetModels(cardModel, charaModel);
            this._bookModelList.Add(model);
        }
    }

    public override Dictionary<string, object> Serialize() {
        return null;
    }



    /// <summary>
    /// キャラマスタから指定IDのモデルを返す
    /// </summary>
    /// <param name="charaID"></param>
    /// <returns></returns>
    public CharaMasterModel SeartCharaMaster(int charaID) {
        // An empty list logs a message and returns null. Otherwise the first row with a matching
        // id is returned, and no match also returns null.
        if(this._charaMaserList.Count==0 ) {
            Debug.Log("CharaMasterList:None");
            return null;
        }

        foreach(CharaMasterModel chara in _charaMaserList) {
            if(chara._charactor_id == charaID) {
                return chara;
            }
        }
        return null;
    }

    /// <summary>
    /// カードマスターから指定IDのモデルを返す
    /// </summary>
    /// <param name="cardID"></param>
    /// <returns></returns>
    public CardMasterModel SearchCardMaster(int cardID) {
        // Same scan as SeartCharaMaster, matched on the card id.
        if(this._cardMasterList.Count ==0) {
            Debug.Log("CardMasterList:None");
            return null;
        }

        foreach(CardMasterModel card in _cardMasterList) {
            if(card._card_id == cardID) {
                return card;
            }
        }
        return null;
    }
}
