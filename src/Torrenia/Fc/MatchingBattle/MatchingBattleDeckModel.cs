using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torrenia.Fc.Test.Thumbnail;
using UniRx;

namespace Torrenia.Fc.MatchingBattle
{
    /// <summary>
    /// マッチングバトル・デッキモデル
    /// The teams of the matching battle (team index = position in the server's team list, 0-based;
    /// the team number on the server is 1-based), the owned cards and equipment they are built
    /// from, and the selection that travels through the cache while a card is being chosen.
    /// </summary>
    public class MatchingBattleDeckModel : Model
    {
        private const string ASSIST_POPUP_OPEN = "assist_popup_open";
        private const string SELECT_ASSIST_TEAM_NUMBER = "select_assist_team_no";
        private const string NUMBER_ON_MAIN_DECK = "number_on_main_deck";
        private const string USER_CARD_ID = "user_card_id";
        private const string DEF_ORDER = "def_order";
        /// <summary>The assist team of main deck card n is team n + 2.</summary>
        private const int ASSIST_TEAM_OFFSET = 2;

        private List<ThumbnailBaseInfo> _userCardInfoList = new List<ThumbnailBaseInfo>();
        private List<ThumbnailBaseInfo> _userEquipmentInfoList = new List<ThumbnailBaseInfo>();

        private Subject<MatchingDeckParam> _onClickMainDeckIcon = new Subject<MatchingDeckParam>();
        private Subject<Unit> _onClickAssistDeckIcon = new Subject<Unit>();

        /// <summary>チーム番号 → そのチームのカード</summary>
        public Dictionary<int, List<MatchingDeckParam>> _matchingDeckList = new Dictionary<int, List<MatchingDeckParam>>();

        public int _mainTeamNumber;
        public int _nowSelectTeamNumber;
        public int _nowSelectAssistTeamNumber;
        /// <summary>選択中のカードのチーム内番号</summary>
        public int _selectNumber;
        /// <summary>アシストを編成中のメインデッキのカード番号</summary>
        public int _numberOnMainDeck;
        public int _selectUserCardId;

        public bool _isAssistPopupOpen;
        public bool _isFromMatchingBattle;

        public int _maxCost;

        /// <summary>メインチームのコスト合計</summary>
        public int _deckCost
        {
            get { return _matchingDeckList.ContainsKey(_mainTeamNumber) ? _matchingDeckList[_mainTeamNumber].Sum(param => getCost(param._userCardId)) : 0; }
        }

        /// <summary>選択中のカードのコスト</summary>
        public int _selectCharaCost
        {
            get { return getCost(_selectUserCardId); }
        }

        private int getCost(int userCardId)
        {
            ThumbnailBaseInfo info = findCardInfo(userCardId);
            return info == null ? 0 : info._Card._CardMaster.Cost;
        }

        private ThumbnailBaseInfo findCardInfo(int userCardId)
        {
            return _userCardInfoList.FirstOrDefault(card => card._Card._UserCard._UserCardId == userCardId);
        }

        public IEnumerator fetchCardInfo(ApiResult result)
        {
            List<ThumbnailBaseInfo> userCardInfoList = new List<ThumbnailBaseInfo>();
            foreach (Dictionary<string, object> cardJson in JsonObject.GetListJsonDicForKey(result._data, DefsJsonKey.Card.USER_CARD_LIST))
            {
                ThumbnailBaseInfo info = new ThumbnailBaseInfo();
                info.setUserCardInformation(cardJson);
                userCardInfoList.Add(info);
            }
            _userCardInfoList = userCardInfoList;
            yield return null;
        }

        /// <summary>
        /// Only equipment set on a card is kept.
        /// </summary>
        public IEnumerator fetchEquipmentInfo(ApiResult result)
        {
            List<ThumbnailBaseInfo> userEquipmentInfoList = new List<ThumbnailBaseInfo>();
            foreach (Dictionary<string, object> equipmentJson in JsonObject.GetListJsonDicForKey(result._data, DefsJsonKey.Equipment.USER_EQUIPMENT_LIST))
            {
                ThumbnailBaseInfo info = new ThumbnailBaseInfo();
                info.setUserEquipmentInfomation(equipmentJson);
                if (info._Equipment._UserEquipment._SetUserCardId != 0)
                {
                    userEquipmentInfoList.Add(info);
                }
            }
            _userEquipmentInfoList = userEquipmentInfoList;
            yield return null;
        }

        public IEnumerator setCardInfo(List<ThumbnailBaseInfo> userCardInfoList)
        {
            _userCardInfoList = userCardInfoList;
            yield return null;
        }

        public override void DeSerialize(Dictionary<string, object> jsonObj)
        {
            _matchingDeckList = new Dictionary<int, List<MatchingDeckParam>>();
            Dictionary<string, object> teamList = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.GetDeckList.TEAM_LIST);
            if (teamList != null)
            {
                int teamNumber = 0;
                foreach (KeyValuePair<string, object> team in teamList)
                {
                    List<MatchingDeckParam> deck = new List<MatchingDeckParam>();
                    foreach (object card in (List<object>)team.Value)
                    {
                        Dictionary<string, object> cardJson = card as Dictionary<string, object>;
                        int userCardId = JsonObject.GetIntegerForKey(cardJson, USER_CARD_ID);
                        // def_order is 1-based on the server.
                        int defOrder = JsonObject.GetIntegerForKey(cardJson, DEF_ORDER) - 1;
                        ThumbnailBaseInfo cardInfo = findCardInfo(userCardId);
                        ThumbnailBaseInfo equipmentInfo = _userEquipmentInfoList.FirstOrDefault(equip => equip._Equipment._UserEquipment._SetUserCardId == userCardId);
                        deck.Add(cardInfo == null
                            ? new MatchingDeckParam(userCardId, deck.Count, defOrder)
                            : new MatchingDeckParam(userCardId, deck.Count, defOrder, cardInfo, equipmentInfo));
                    }
                    _matchingDeckList.Add(teamNumber, deck);
                    teamNumber++;
                }
            }

            _mainTeamNumber = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GetDeckList.ACTIVE_TEAM_NO) - 1;
            _maxCost = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.DeckModel.MAX_DECK_COST);

            // The selection keys are only in the data this model saved in the cache.
            _nowSelectTeamNumber = jsonObj.ContainsKey(DefsJsonKey.DeckModel.SELECT_TEAM_NUMBER) ? JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.DeckModel.SELECT_TEAM_NUMBER) - 1 : _mainTeamNumber;
            _selectNumber = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.DeckModel.SELECT_CARD_NUMBER);
            _selectUserCardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.DeckModel.SELECT_USER_CARD_ID);
            _nowSelectAssistTeamNumber = JsonObject.GetIntegerForKey(jsonObj, SELECT_ASSIST_TEAM_NUMBER);
            _numberOnMainDeck = JsonObject.GetIntegerForKey(jsonObj, NUMBER_ON_MAIN_DECK);
            _isAssistPopupOpen = JsonObject.GetBooleanForKey(jsonObj, ASSIST_POPUP_OPEN);
        }

        /// <summary>
        /// The teams and the selection, in the shape DeSerialize reads, for the cache.
        /// </summary>
        public override Dictionary<string, object> Serialize()
        {
            Dictionary<string, object> teamList = new Dictionary<string, object>();
            foreach (KeyValuePair<int, List<MatchingDeckParam>> team in _matchingDeckList.OrderBy(pair => pair.Key))
            {
                teamList.Add("team" + (team.Key + 1), team.Value.Select(param => (object)new Dictionary<string, object>
                {
                    { USER_CARD_ID, param._userCardId },
                    { DEF_ORDER, param._defultOrderNumber + 1 }
                }).ToList());
            }
            return new Dictionary<string, object>
            {
                { DefsJsonKey.GetDeckList.TEAM_LIST, teamList },
                { DefsJsonKey.GetDeckList.ACTIVE_TEAM_NO, _mainTeamNumber + 1 },
                { DefsJsonKey.DeckModel.MAX_DECK_COST, _maxCost },
                { DefsJsonKey.DeckModel.SELECT_TEAM_NUMBER, _nowSelectTeamNumber + 1 },
                { DefsJsonKey.DeckModel.SELECT_CARD_NUMBER, _selectNumber },
                { DefsJsonKey.DeckModel.SELECT_USER_CARD_ID, _selectUserCardId },
                { SELECT_ASSIST_TEAM_NUMBER, _nowSelectAssistTeamNumber },
                { NUMBER_ON_MAIN_DECK, _numberOnMainDeck },
                { ASSIST_POPUP_OPEN, _isAssistPopupOpen }
            };
        }

        /// <summary>
        /// API parameters of the deck save: the active team and each team as "userCardId-defOrder"
        /// strings under team1, team2 and so on.
        /// </summary>
        public Dictionary<string, object> SerializeApiParam()
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add(DefsJsonKey.DeckModel.ParamApi.DECK_ACTIVE_NUMBER, (_mainTeamNumber + 1).ToString());
            foreach (KeyValuePair<int, List<MatchingDeckParam>> team in _matchingDeckList.OrderBy(pair => pair.Key))
            {
                param.Add("team" + (team.Key + 1), team.Value.Select(one => one.Serialize()).ToList());
            }
            return param;
        }

        /// <summary>
        /// Puts the card into the selected slot of the selected team; when the card already sits in
        /// another slot of that team, the two slots swap cards.
        /// </summary>
        public void changeDeck(int userCardId)
        {
            List<MatchingDeckParam> deck = _matchingDeckList[_nowSelectTeamNumber];
            MatchingDeckParam selected = deck[_selectNumber];
            MatchingDeckParam same = deck.FirstOrDefault(param => param._userCardId == userCardId);
            if (same != null)
            {
                same.setCharaData(selected._userCardId);
            }
            selected.setCharaData(userCardId);
        }

        /// <summary>
        /// A main deck card was tapped: its assist team is the one to show.
        /// </summary>
        public void onClickMainDeckIcon(MatchingDeckParam param)
        {
            _numberOnMainDeck = param._deckOrderNumber;
            _nowSelectAssistTeamNumber = param._deckOrderNumber + ASSIST_TEAM_OFFSET;
            _onClickMainDeckIcon.OnNext(param);
        }

        public IObservable<MatchingDeckParam> onClickMainDeckIconAsObservable()
        {
            return _onClickMainDeckIcon;
        }

        public void onClickAssistDeckIcon()
        {
            _onClickAssistDeckIcon.OnNext(Unit.Default);
        }

        public IObservable<Unit> onClickAssistDeckIconAsObservable()
        {
            return _onClickAssistDeckIcon;
        }
    }
}
