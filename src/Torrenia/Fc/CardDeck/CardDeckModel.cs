/*
 * Holds the state of the deck-editing screens: the user's cards and equipped items parsed from API
 * data, the list of formed decks, the main (active) team index, the selected team index and the
 * cost values. Deck data comes in through DeSerialize (server JSON) or
 * CreateDeckListFromDeckListInfo (an existing DeckListInfo). Both match ids against the card and
 * equipment lists that the FetchUser* methods fill, so those must run first or every lookup finds
 * nothing. Edits go through changeDeck, changeAutoEditDeck and changeMainTeam, and
 * SerializeApiParam turns the decks back into request parameters with 1-based team numbers. UniRx
 * subjects pass decide, defense-order and long-press events on to subscribers.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;

using UniRx;

using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.CardDeck
{
	public class CardDeckModel 
    {

        /// <summary>
        /// Each subject is created lazily by its AsObservable method; until then the matching
        /// firing method drops its event.
        /// </summary>
        private Subject<ThumbnailBaseInfo> _onLongPresseThumbnail;
        private Subject<DeckListInfo> _passDeckListInfo;
        private Subject<bool> _onDecideDeck;
        private DeckListInfo _deckListInfo;
        /// <summary>
        /// Both lists start empty rather than null, so the lookup loops in DeSerialize and
        /// CreateDeckListFromDeckListInfo simply find nothing if called before fetching.
        /// </summary>
        private List<ThumbnailBaseInfo> _userCardInfoList = new List<ThumbnailBaseInfo>();
        private List<ThumbnailBaseInfo> _userEquipmentInfoList = new List<ThumbnailBaseInfo>();

        private AutoEditModel _autoEditModel;

        //コストとか、決定済みのただセーブするだけのよ
        public int _mainTeamNumber{ get; private set; }
        /// <summary>
        /// -1 means no cost or card has been read yet; DeSerialize overwrites these only when the
        /// JSON carries the key.
        /// </summary>
        public int _selectDeckCost = -1;
        public int _maxDeckCost{ get; private set;}
        public int _selectUserCardId = -1;

        //スクロール位置決めるためのやつ
        public int _nowSelectTeamNumber = -1;

        //編成済みのデッキのリスト
        public List<DeckInfo> _deckList { get; private set; }

        //viewができた時使う
        public DeckListInfo getDeckListInfo()
        {
            return _deckListInfo;
        }
        //選択画面にいった時に変える
        public void changeNowSelectDeck( int nowSelect )
        {
            // The field and _deckListInfo are updated together so the cached info and the model
            // agree on the selected team.
            _nowSelectTeamNumber = nowSelect;
            _deckListInfo.setNowSelectDeck(_nowSelectTeamNumber);
        }
        public void changeMainTeam()
        {
            // Promotes whichever team is currently selected to main, so changeNowSelectDeck must
            // have set a valid index first.
            _mainTeamNumber = _nowSelectTeamNumber;
            _deckListInfo.setMainDeckNum(_mainTeamNumber);
        }
        /// <summary>
        /// Builds a fresh AutoEditModel per call and replaces the selected team's slot in
        /// _deckList, then rebuilds _deckListInfo's array so both hold the new deck;
        /// _nowSelectTeamNumber must be a valid index, and -1 would throw.
        /// </summary>
        public IEnumerator changeAutoEditDeck(){

            _autoEditModel = new AutoEditModel();
            _autoEditModel.setCardDeckModel(this,_nowSelectTeamNumber);

            DeckInfo deck = new DeckInfo ();

            if(_userCardInfoList != null){
                deck = _autoEditModel.autoEditDeck(_userCardInfoList,_userEquipmentInfoList);
            }

            _deckList[_nowSelectTeamNumber] = deck;
            _deckListInfo.setDeckListInfo(_deckList.ToArray());
            yield return null;
        }

        /// <summary>
        /// Parses into a local list and assigns it only after the loop, so an exception part way
        /// leaves the previous list in place; the overload below does the same without a coroutine.
        /// </summary>
        public IEnumerator FetchUserCardInfo(ApiResult result)
        {
            List<ThumbnailBaseInfo> userCardInfoList = new List<ThumbnailBaseInfo>();

            List<Dictionary<string, object>> listCardlIst = JsonObject.GetListJsonDicForKey(result._data, DefsJsonKey.Card.USER_CARD_LIST);
            foreach (Dictionary<string, object> cardJsonList in listCardlIst )
            {
                ThumbnailBaseInfo thumbnailBaseInfo = new ThumbnailBaseInfo ();
                thumbnailBaseInfo.setUserCardInformation (cardJsonList);
                userCardInfoList.Add (thumbnailBaseInfo);
            }
            _userCardInfoList = userCardInfoList;
            yield return null;
        }
        public void FetchUserCardInfo( Dictionary<string, object> data)
        {
            List<ThumbnailBaseInfo> userCardInfoList = new List<ThumbnailBaseInfo>();

            List<Dictionary<string, object>> listCardlIst = JsonObject.GetListJsonDicForKey(data, DefsJsonKey.Card.USER_CARD_LIST);
            foreach (Dictionary<string, object> cardJsonList in listCardlIst )
            {
                ThumbnailBaseInfo thumbnailBaseInfo = new ThumbnailBaseInfo ();
                thumbnailBaseInfo.setUserCardInformation (cardJsonList);
                userCardInfoList.Add (thumbnailBaseInfo);
            }
            _userCardInfoList = userCardInfoList;
        }
        //ユーザーがもってる装備データを修得
        public IEnumerator FetchUserEquipmentInfo(ApiResult result)
        {
            List<ThumbnailBaseInfo> userEquipmentInfoList = new List<ThumbnailBaseInfo>();

            List<Dictionary<string, object>> listEquiplIst = JsonObject.GetListJsonDicForKey(result._data, DefsJsonKey.Equipment.USER_EQUIPMENT_LIST);
            foreach (Dictionary<string, object> cardJsonList in listEquiplIst )
            {
                ThumbnailBaseInfo thumbnailBaseInfo = new ThumbnailBaseInfo();
                thumbnailBaseInfo.setUserEquipmentInfomation( cardJsonList);
                // Only equipment attached to a card (nonzero card id) is kept, so
                // _userEquipmentInfoList holds equipped items only.
                if(thumbnailBaseInfo._Equipment._UserEquipment._SetUserCardId != 0){//関連付けされてたら
                    userEquipmentInfoList.Add(thumbnailBaseInfo);
                }
            }
            _userEquipmentInfoList = userEquipmentInfoList;
            yield return null;
        }
            
        //取ってきたデータとユーザカードリストから編成済みのDeckListを作る（DeckListModelで使う
        public void CreateDeckListFromDeckListInfo(DeckListInfo deckListInfo){

            _deckListInfo = deckListInfo;

            _nowSelectTeamNumber = _deckListInfo._NowSelectDeck;

            //コストとか
            _maxDeckCost = _deckListInfo._MaxDeckCost;
            _selectDeckCost = _deckListInfo._NowSelectDeckCost;
            _mainTeamNumber = _deckListInfo._MainDeckNum;
            // The selected card is optional, so _selectUserCardId keeps its previous value when
            // none is set.
            if(_deckListInfo._SelectCardInfo != null){
                _selectUserCardId = _deckListInfo._SelectCardInfo._Card._UserCard._UserCardId;
            }

            //リスト全体
            _deckList = new List<DeckInfo>();
            for(int i = 0; _deckListInfo._getDeckInfoList.Length > i ; i++){
                //１チーム分のループ
                for(int j = 0 ; _deckListInfo._getDeckInfoList[i]._getInfoList.Length > j ; j++){
                    int setUserEquipId = _deckListInfo._getDeckInfoList[i]._getInfoList[j]._ThumbnailBaseInfo._Card._UserCard._SetUserEquipmentId ;
                    if(setUserEquipId != 0){
                        for(int k = 0; _userEquipmentInfoList.Count > k ; k++){
                            if(_userEquipmentInfoList[k]._Equipment._UserEquipment._UserEquipmentId == setUserEquipId){
                                _deckListInfo._getDeckInfoList[i]._getInfoList[j].setEquipmentInfo(_userEquipmentInfoList[k]);
                            }
                        }
                    }
                }
                _deckList.Add( _deckListInfo._getDeckInfoList[i]);
            }
        }

        public void DeSerialize( Dictionary<string , object> jsonObj){
            
            //デッキのリストの初期化
            _deckList = new List<DeckInfo>();

            //デッキデータの取得
            Dictionary<string ,object > jsonDicDeckList = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.GetDeckList.TEAM_LIST);

            //データから実際に使うデータにして、リストに加えていく
            if(jsonDicDeckList != null){
                foreach(KeyValuePair<string,object> pair in jsonDicDeckList ){
                    // Each team value is cast to List<object> without a check; the dictionary's
                    // enumeration order decides each team's index in _deckList.
                    List<object> deckCardList = (List<object>)pair.Value;

                    List<CardDeckInfo> cardDeckInfoslist = new List<CardDeckInfo>();
                    // add is the card's 0-based position within its team, counted in JSON order.
                    int add = 0;
                    foreach ( object obj in deckCardList)
                    {
                        Dictionary<string,object> deckJsonData = obj as Dictionary<string,object >;

                        ThumbnailBaseInfo selectCardInfo = null;
                        ThumbnailBaseInfo selectEquipInfo = null;

                        int getCardId = JsonObject.GetIntegerForKey(deckJsonData,"user_card_id");
                        // def_order is 1-based in the JSON; for example, 3 becomes 2.
                        int getOrderNum = JsonObject.GetIntegerForKey(deckJsonData,"def_order")-1;

                        // If no owned card matches, selectCardInfo stays null, but a CardDeckInfo
                        // is still added so slot positions keep their order.
                        foreach(ThumbnailBaseInfo userCard in _userCardInfoList){
                            if(getCardId != userCard._Card._UserCard._UserCardId) continue;

                            selectCardInfo = userCard;

                            // Equipment is found by the card it is set to, not by the card's
                            // equipment id; the first match wins.
                            foreach(ThumbnailBaseInfo userEquip in _userEquipmentInfoList){
                                if(getCardId == userEquip._Equipment._UserEquipment._SetUserCardId){
                                    selectEquipInfo = userEquip;
                                    break;
                                }
                            }

                            break;
                        }

                        CardDeckInfo addInfo = new CardDeckInfo(selectCardInfo,selectEquipInfo,add,getOrderNum);
                        cardDeckInfoslist.Add(addInfo);

                        add++;
                    }
                    DeckInfo deckInfo = new DeckInfo();
                    deckInfo.setCardDeckInfoList(cardDeckInfoslist.ToArray());
                    _deckList.Add(deckInfo);
                }
            }

            _deckListInfo = new DeckListInfo ();
            _deckListInfo.setDeckListInfo(_deckList.ToArray());


            //今の編成データの取得と初期化
            _mainTeamNumber = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GetDeckList.ACTIVE_TEAM_NO) -1;

            _deckListInfo.setMainDeckNum(_mainTeamNumber);

            // Without a saved selection, the selected team falls back to the main team.
            if(jsonObj.ContainsKey(DefsJsonKey.DeckModel.SELECT_TEAM_NUMBER)){
                _nowSelectTeamNumber = (int)JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.DeckModel.SELECT_TEAM_NUMBER) -1;
            }else{
                _nowSelectTeamNumber = _mainTeamNumber;
            }
            _deckListInfo.setNowSelectDeck(_nowSelectTeamNumber);

            //セーブしてある情報からもってくるデータ達、モデル内では上書きしない

            //そのチームのデッキコストを取得
            if(jsonObj.ContainsKey(DefsJsonKey.DeckModel.DECK_COST)){
                // Like the two keys below, this field keeps its previous value when the key is
                // absent.
                _selectDeckCost = (int)JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.DeckModel.DECK_COST);//受け取ったのを優先；
            }

            //今編成しているカードの情報を取得
            if(jsonObj.ContainsKey(DefsJsonKey.DeckModel.SELECT_USER_CARD_ID)){
                _selectUserCardId = (int)JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.DeckModel.SELECT_USER_CARD_ID);//受け取ったのを優先；
            }

            //マックスコストもってくるもよ
            if(jsonObj.ContainsKey(DefsJsonKey.DeckModel.MAX_DECK_COST)){
                _maxDeckCost = (int)JsonObject.GetIntegerForKey(jsonObj,DefsJsonKey.DeckModel.MAX_DECK_COST);
                // The max cost goes to _deckListInfo only when present; the other two saved values
                // stay in the model alone.
                _deckListInfo.setMaXDeckCost(_maxDeckCost);
            }
        }


        //API叩くためのパラメータを作る
        public Dictionary<string , object> SerializeApiParam(bool isMainTeamDecide){

            Dictionary <string , object> param = new Dictionary<string, object>();

            //作れるチーム数
            param.Add(DefsJsonKey.DeckModel.ParamApi.DECK_MAX, DefsJsonKey.DeckModel.ParamApi.DECK_MAX_DEFAULT);

            //何番がアクティブなのか
            if(isMainTeamDecide){
                param.Add(DefsJsonKey.DeckModel.ParamApi.DECK_ACTIVE_NUMBER, (_nowSelectTeamNumber + 1).ToString());
            }else{
                param.Add(DefsJsonKey.DeckModel.ParamApi.DECK_ACTIVE_NUMBER, (_mainTeamNumber + 1).ToString());
            }

            string addString = "team";

            for(int i = 0 ; _deckList.Count > i ; i++){

                CardDeckInfo[] infoList = _deckList[i]._getInfoList;

                List<string> addList = new List<string>();

                for(int j = 0; infoList.Length > j ; j++){
                    addList.Add(infoList[j].Serialize());
                }
                param.Add(addString + (i+1).ToString(),addList);
            }

            return param;
        }

        /// <summary>
        /// Puts userCardInfo into the slot of the previously selected card in the current team;
        /// _SelectCardInfo must be non-null. orderNum is the slot already holding the picked card
        /// (-1 if absent); sameCount is the old card's slot, and stays 0 if it isn't found.
        /// </summary>
        public IEnumerator changeDeck(ThumbnailBaseInfo userCardInfo){

            int sameCount = 0;
            int orderNum = -1;

            //変更前のやつの領土
            ThumbnailBaseInfo changeSelectCard = _deckListInfo._SelectCardInfo;
            //今選んでるやつの領土
            ThumbnailBaseInfo selectInfoFromList = userCardInfo;

            int count = 0;
            while(_deckListInfo._getDeckInfoList[_nowSelectTeamNumber]._getInfoList.Length > count){
                CardDeckInfo nowDeck = _deckListInfo._getDeckInfoList[_nowSelectTeamNumber]._getInfoList[count];

                UnityEngine.Debug.Log(nowDeck._ThumbnailBaseInfo._Card._CardMaster.Name);
                if(selectInfoFromList._Card._UserCard._UserCardId == nowDeck._UserCardId){
                    orderNum = count;
                }
                if(changeSelectCard._Card._UserCard._UserCardId == nowDeck._UserCardId){
                    sameCount = count;
                }
                count++;
            }

            // Example: team [A,B,C], selected B, user picks C: orderNum 2, sameCount 1, so slot 2
            // gets B and slot 1 gets C with its equipment cleared, giving [A,C,B]. Picking an
            // outside card D gives [A,D,C].
            if(orderNum != -1){//選んだcardがデッキに入ってる場合
                _deckListInfo._getDeckInfoList[_nowSelectTeamNumber]._getInfoList[orderNum].set(changeSelectCard, -1);
                _deckListInfo._getDeckInfoList[_nowSelectTeamNumber]._getInfoList[sameCount].set(selectInfoFromList, -1);
                _deckListInfo._getDeckInfoList[_nowSelectTeamNumber]._getInfoList[sameCount].setEquipmentInfo(null);
            }else{
                _deckListInfo._getDeckInfoList[_nowSelectTeamNumber]._getInfoList[sameCount].set(selectInfoFromList, -1);
                _deckListInfo._getDeckInfoList[_nowSelectTeamNumber]._getInfoList[sameCount].setEquipmentInfo(null);
            }

            yield return null;
        }

        //選択デッキが使われているデッキかどうか
        public bool getIsActuveDeck(int selectDeckNumber)
        {
            // True only when the given index equals the main team index.
            return (_mainTeamNumber == selectDeckNumber) ? true : false;
        }
            
        //デッキで決定と言われたらやること
        public IObservable<bool> OnDecideDeckAsObservable(){
            // The first call creates the subject; later calls return the same one.
            return _onDecideDeck ?? (_onDecideDeck = new Subject<bool> ());    
        }
        public void OnDecideDeck(bool isMainTeamDecide){
            // With no observable requested yet the subject is null and the event is dropped.
            if (_onDecideDeck != null) _onDecideDeck.OnNext (isMainTeamDecide);
        }


        //配置順重視シーンへいくとき、これできるDeckData渡してあげて
        public IObservable<DeckListInfo> OnClickDefenseOrderlAsObservable(){
            // Lazily created like the other subjects; changeDefenseOrderScene drops its event
            // until this has been called.
            return _passDeckListInfo ?? (_passDeckListInfo = new Subject<DeckListInfo> ());    
        }
        public void changeDefenseOrderScene(DeckListInfo listInfo){
            if (_passDeckListInfo != null) _passDeckListInfo.OnNext (listInfo);
        }

        //カードを選んだとき
        public void OnClickThumbnail( ThumbnailBaseInfo info){
            // The selection and team are stored in the cache before pushing the card-select scene,
            // so that scene can read them; the cached object is the same _deckListInfo instance.
            _deckListInfo.setSelectCard(info);
            _deckListInfo.setNowSelectDeck(_nowSelectTeamNumber);

            Cache.getInstance().set(DefsCache.Card.SELECT_DECK, _deckListInfo);
            SceneManager.Instance.pushScene(SceneManager.Scenes.CardDeckSelectCard);

        }
        //カードをロングプレスした時
        public void OnLongPressedThumbnail( ThumbnailBaseInfo info){
            // Dropped unless OnLongPressedThumbnailAsObservable has been called first.
            if (_onLongPresseThumbnail != null) _onLongPresseThumbnail.OnNext (info);
        }
        public IObservable<ThumbnailBaseInfo> OnLongPressedThumbnailAsObservable(){
            return _onLongPresseThumbnail ?? (_onLongPresseThumbnail = new Subject<ThumbnailBaseInfo> ());    
        }


        //サーバー通信が行われるかどうかを決める関数
        public bool isCommunicate( SceneManager.Scenes nextScene ){
            // False for the three deck scenes (moving between them needs no server call) and true
            // for any other scene.
            return (nextScene == SceneManager.Scenes.CardDeck||nextScene == SceneManager.Scenes.CardDeckSelectCard||nextScene ==SceneManager.Scenes.CardDeckDefenseOrder)? false :true ;
        } 
	}
}
