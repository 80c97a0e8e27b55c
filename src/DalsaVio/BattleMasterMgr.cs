using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable 114

namespace DalsaVio
{
    public class BattleMasterMgr : SingletonMonoBehaviour<BattleMasterMgr>
    {
        public bool _isRetry;

        private GetUserBattlePlayDataModel _getUserBattlePlayData;
        public int _user_battle_id;

        public List<CardData> _player_deck_data = new List<CardData>();
        public List<CardData> _support_deck_data = new List<CardData>();
        public List<CardData> _enemy_deck_data = new List<CardData>();

        public LeaderSkillData _playerLeaderSkill;
        public List<UnitSkillData> _playerUnitSkillList;

        public LeaderSkillData _supportLeaderSkill;
        public UnitSkillData _supportUnitSkill;

        public LeaderSkillData _enemyLeaderSkill;
        public List<UnitSkillData> _enemyUnitSkillList;

        public static readonly float[] TREND_TYPE_LIST = new float[] { 0f, 0.7f, 1f, 1.5f };
        public static readonly List<int> NORMAL = new List<int> { 20, 25, 30, 30 };
        public static readonly List<int> RARE_AROUSAL = new List<int> { 35, 35, 35, 35 };
        public static readonly List<int> RARE = new List<int> { 35, 40, 50, 60 };
        public static readonly List<int> SUPER_RARE_AROUSAL = new List<int> { 70, 70, 70, 70 };
        public static readonly List<int> SUPER_RARE = new List<int> { 60, 70, 80, 80 };
        public static readonly List<int> SPECIAL_SUPER_RARE_AROUSAL = new List<int> { 90, 90, 90, 90 };
        public static readonly List<int> SPECIAL_SUPER_RARE = new List<int> { 80, 90, 100, 100 };
        public static readonly List<int> ULTRA_RARE_AROUSAL = new List<int> { 110, 110, 110, 110 };
        public static readonly List<int> ULTRA_RARE = new List<int> { 100, 110, 120, 120 };
        public static readonly Dictionary<RarityType, List<int>> MAX_LEVEL_OF_RARITY = new Dictionary<RarityType, List<int>> {
        { RarityType.Normal, NORMAL },
        { RarityType.RARE_AROUSAL, RARE_AROUSAL },
        { RarityType.RARE, RARE },
        { RarityType.SUPER_RARE_AROUSAL, SUPER_RARE_AROUSAL },
        { RarityType.SUPER_RARE, SUPER_RARE },
        { RarityType.SPECIAL_SUPER_RARE_AROUSAL, SPECIAL_SUPER_RARE_AROUSAL },
        { RarityType.SPECIAL_SUPER_RARE, SPECIAL_SUPER_RARE },
        { RarityType.ULTRA_RARE_AROUSAL, ULTRA_RARE_AROUSAL },
        { RarityType.ULTRA_RARE, ULTRA_RARE }
    };
        public static readonly Dictionary<int, int> SKILL_PROBABILITY_TABLE = new Dictionary<int, int> {
        { 1, 30 }, { 2, 40 }, { 3, 50 }, { 4, 60 }, { 5, 70 },
        { 6, 75 }, { 7, 80 }, { 8, 85 }, { 9, 90 }
    };
        public static readonly int SUPPORT_COUNT_MAX = 3;
        private static readonly float SUPPORT_APPLY = 0.1f;

        private static readonly int HP_RISING_VALUE = 200;
        private static readonly int ATTACK_RISING_VALUE = 200;
        private static readonly int DEFENSE_RISING_VALUE = 100;
        private static readonly int RECOVERY_RISING_VALUE = 0;
        private static readonly Dictionary<int, int> ADD_COUNT_OF_RARITY = new Dictionary<int, int> {
        { 10, 30 }, {11, 30}, { 20, 30 }, {21, 30},
        { 30, 30 }, {31, 30}, { 40, 30 }, {41, 30},
        {50, 30}
    };
        public Dictionary<RarityType, int> _supportProbablityTable_Normal;
        public Dictionary<RarityType, int> _supportProbablityTable_Friend;

        private int _passCount;
        private int _drawCount;
        private static readonly int DRAW_MAX_CNT = 2;

        public BattleDataList _battle_data_list = new BattleDataList();

        public bool _isSkip;

        public string _battle_url;

        public void init()
        {
            _getUserBattlePlayData = SingletonMonoBehaviour<BattleAPIMgr>.Instance.getGetUserBattlePlayDataModel();

            //情報パネルの初期化をする
            SingletonMonoBehaviour<BattleGUIMgr>.Instance.open<InfoPanel>();
            //バトルパネルも初期化する
            SingletonMonoBehaviour<BattleGUIMgr>.Instance.open<VSCutInPanel>();

            //バトルで必要なデータをここに入れていく
            _battle_data_list = new BattleDataList();
            //プレイヤー名・エネミー名を代入する
            _battle_data_list._player_name = _getUserBattlePlayData._user_Battle_Conf._battle_player_name;
            _battle_data_list._enemy_name = _getUserBattlePlayData._user_Battle_Conf._battle_enemy_name;
            SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<VSCutInPanel>().setNames(_battle_data_list._player_name, _battle_data_list._enemy_name);

            _player_deck_data.Clear();
            _support_deck_data.Clear();
            _enemy_deck_data.Clear();

            _playerLeaderSkill = new LeaderSkillData();
            _playerUnitSkillList = new List<UnitSkillData>();
            _supportLeaderSkill = new LeaderSkillData();
            _supportUnitSkill = new UnitSkillData();
            _enemyLeaderSkill = new LeaderSkillData();
            _enemyUnitSkillList = new List<UnitSkillData>();

            _supportProbablityTable_Normal = new Dictionary<RarityType, int>();
            _supportProbablityTable_Friend = new Dictionary<RarityType, int>();

            _supportProbablityTable_Normal.Add(RarityType.Normal, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_normal[10.ToString()]);
            _supportProbablityTable_Normal.Add(RarityType.RARE_AROUSAL, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_normal[11.ToString()]);
            _supportProbablityTable_Normal.Add(RarityType.RARE, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_normal[20.ToString()]);
            _supportProbablityTable_Normal.Add(RarityType.SUPER_RARE_AROUSAL, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_normal[21.ToString()]);
            _supportProbablityTable_Normal.Add(RarityType.SUPER_RARE, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_normal[30.ToString()]);
            _supportProbablityTable_Normal.Add(RarityType.SPECIAL_SUPER_RARE_AROUSAL, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_normal[31.ToString()]);
            _supportProbablityTable_Normal.Add(RarityType.SPECIAL_SUPER_RARE, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_normal[40.ToString()]);
            _supportProbablityTable_Normal.Add(RarityType.ULTRA_RARE_AROUSAL, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_normal[41.ToString()]);
            _supportProbablityTable_Normal.Add(RarityType.ULTRA_RARE, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_normal[50.ToString()]);

            _supportProbablityTable_Friend.Add(RarityType.Normal, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_friend[10.ToString()]);
            _supportProbablityTable_Friend.Add(RarityType.RARE_AROUSAL, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_friend[11.ToString()]);
            _supportProbablityTable_Friend.Add(RarityType.RARE, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_friend[20.ToString()]);
            _supportProbablityTable_Friend.Add(RarityType.SUPER_RARE_AROUSAL, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_friend[21.ToString()]);
            _supportProbablityTable_Friend.Add(RarityType.SUPER_RARE, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_friend[30.ToString()]);
            _supportProbablityTable_Friend.Add(RarityType.SPECIAL_SUPER_RARE_AROUSAL, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_friend[31.ToString()]);
            _supportProbablityTable_Friend.Add(RarityType.SPECIAL_SUPER_RARE, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_friend[40.ToString()]);
            _supportProbablityTable_Friend.Add(RarityType.ULTRA_RARE_AROUSAL, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_friend[41.ToString()]);
            _supportProbablityTable_Friend.Add(RarityType.ULTRA_RARE, _getUserBattlePlayData._user_Battle_Conf._battle_rarity_support_friend[50.ToString()]);

            _isSkip = false;
        }

        /// <summary>
        /// 初期バトルデータをセットする
        /// </summary>
        public void setFirstData()
        {

            CardData _cardData = new CardData();
            int _card_id = 0;
            int _limit_break_cnt = 0;

            SingletonMonoBehaviour<BattleSkillMgr>.Instance.init();

            //Playerの設定
            for (int i = 0; i < _getUserBattlePlayData._player_User_Card_List.Count; i++)
            {
                _cardData = new CardData();
                _card_id = _getUserBattlePlayData._player_User_Card_List[i]._card_id;
                if (_card_id != 0)
                {//カードデータがある場合
                    _limit_break_cnt = (int)_getUserBattlePlayData._player_User_Card_List[i]._limit_break_cnt;
                    _cardData._cardID = _card_id;
                    _cardData._charaID = _getUserBattlePlayData._card_Master[_card_id]._character_id;
                    _cardData._def_order = _getUserBattlePlayData._player_User_Card_List[i]._def_order;
                    _cardData._level = (int)_getUserBattlePlayData._player_User_Card_List[i]._level;
                    _cardData._hp = getHP(_card_id, _cardData._level, _limit_break_cnt, _getUserBattlePlayData._player_User_Card_List[i]._add_hp_cnt);
                    _cardData._apply_hp = _cardData._hp;
                    _cardData._max_hp = _cardData._hp;
                    _cardData._attack = getAttack(_card_id, _cardData._level, _limit_break_cnt, _getUserBattlePlayData._player_User_Card_List[i]._add_at_cnt);
                    _cardData._apply_attack = _cardData._attack;
                    _cardData._critical_attack = _cardData._attack;
                    _cardData._defense = getDefense(_card_id, _cardData._level, _limit_break_cnt, _getUserBattlePlayData._player_User_Card_List[i]._add_df_cnt);
                    _cardData._apply_defense = _cardData._defense;
                    _cardData._recovery = getRecovery(_card_id, _cardData._level, _limit_break_cnt, 0);
                    _cardData._apply_recovery = _cardData._recovery;
                    _cardData._critical_per = _getUserBattlePlayData._card_Master[_card_id]._critical_per;
                    _cardData._apply_critical_per = _cardData._critical_per;
                    _cardData._element = (ElementType)_getUserBattlePlayData._card_Master[_card_id]._element;
                    _cardData._card_asset_url = _getUserBattlePlayData._card_Master[_card_id]._card_asset_url;
                    _cardData._card_img_path = _getUserBattlePlayData._card_Master[_card_id]._card_img_path;
                }
                else
                {//カードデータがない場合
                    _limit_break_cnt = 0;
                    _cardData._cardID = _card_id;
                    _cardData._charaID = 0;
                    _cardData._def_order = -1;
                    _cardData._level = 1;
                    _cardData._hp = 0;
                    _cardData._apply_hp = _cardData._hp;
                    _cardData._max_hp = _cardData._hp;
                    _cardData._attack = 0;
                    _cardData._apply_attack = _cardData._attack;
                    _cardData._critical_attack = _cardData._attack;
                    _cardData._defense = 0;
                    _cardData._apply_defense = _cardData._defense;
                    _cardData._recovery = 0;
                    _cardData._apply_recovery = _cardData._recovery;
                    _cardData._critical_per = 0;
                    _cardData._apply_critical_per = _cardData._critical_per;
                    _cardData._element = ElementType.None;
                    _cardData._card_asset_url = string.Empty;
                    _cardData._card_img_path = string.Empty;
                }
                _player_deck_data.Add(_cardData);
            }

            //Supportの設定
            for (int i = 0; i < _getUserBattlePlayData._support_User_Card_List.Count; i++)
            {
                _cardData = new CardData();
                _card_id = _getUserBattlePlayData._support_User_Card_List[i]._card_id;
                if (_card_id != 0)
                {//カードデータがある場合
                    _cardData._friend_flg = _getUserBattlePlayData._support_User_Card_List[i]._friend_flg;
                    _limit_break_cnt = (int)_getUserBattlePlayData._support_User_Card_List[i]._limit_break_cnt;
                    _cardData._cardID = _card_id;
                    _cardData._charaID = _getUserBattlePlayData._card_Master[_card_id]._character_id;
                    _cardData._level = (int)_getUserBattlePlayData._support_User_Card_List[i]._level;
                    _cardData._hp = getHP(_card_id, _cardData._level, _limit_break_cnt, _getUserBattlePlayData._support_User_Card_List[i]._add_hp_cnt);
                    _cardData._apply_hp = _cardData._hp;
                    _cardData._max_hp = _cardData._hp;
                    _cardData._attack = getAttack(_card_id, _cardData._level, _limit_break_cnt, _getUserBattlePlayData._support_User_Card_List[i]._add_at_cnt);
                    _cardData._apply_attack = _cardData._attack;
                    _cardData._critical_attack = _cardData._attack;
                    _cardData._defense = getDefense(_card_id, _cardData._level, _limit_break_cnt, _getUserBattlePlayData._support_User_Card_List[i]._add_df_cnt);
                    _cardData._apply_defense = _cardData._defense;
                    _cardData._recovery = getRecovery(_card_id, _cardData._level, _limit_break_cnt, 0);
                    _cardData._apply_recovery = _cardData._recovery;
                    _cardData._critical_per = _getUserBattlePlayData._card_Master[_card_id]._critical_per;
                    _cardData._apply_critical_per = _cardData._critical_per;
                    _cardData._element = (ElementType)_getUserBattlePlayData._card_Master[_card_id]._element;
                    _cardData._card_asset_url = _getUserBattlePlayData._card_Master[_card_id]._card_asset_url;
                    _cardData._card_img_path = _getUserBattlePlayData._card_Master[_card_id]._card_img_path;
                }
                else
                {//カードデータがない場合
                    _cardData._friend_flg = false;
                    _limit_break_cnt = 0;
                    _cardData._cardID = _card_id;
                    _cardData._charaID = 0;
                    _cardData._level = 1;
                    _cardData._hp = 0;
                    _cardData._apply_hp = _cardData._hp;
                    _cardData._max_hp = _cardData._hp;
                    _cardData._attack = 0;
                    _cardData._apply_attack = _cardData._attack;
                    _cardData._critical_attack = _cardData._attack;
                    _cardData._defense = 0;
                    _cardData._apply_defense = _cardData._defense;
                    _cardData._recovery = 0;
                    _cardData._apply_recovery = _cardData._recovery;
                    _cardData._critical_per = 0;
                    _cardData._apply_critical_per = _cardData._critical_per;
                    _cardData._element = ElementType.None;
                    _cardData._card_asset_url = string.Empty;
                    _cardData._card_img_path = string.Empty;
                }
                _support_deck_data.Add(_cardData);
            }

            //Enemyの設定
            for (int i = 0; i < _getUserBattlePlayData._enemy_User_Card_List.Count; i++)
            {
                _cardData = new CardData();
                _card_id = _getUserBattlePlayData._enemy_User_Card_List[i]._card_id;
                if (_card_id != 0)
                {//カードデータがある場合
                    _limit_break_cnt = (int)_getUserBattlePlayData._enemy_User_Card_List[i]._limit_break_cnt;
                    _cardData._cardID = _card_id;
                    _cardData._charaID = _getUserBattlePlayData._card_Master[_card_id]._character_id;
                    _cardData._def_order = _getUserBattlePlayData._player_User_Card_List[i]._def_order;
                    _cardData._level = (int)_getUserBattlePlayData._enemy_User_Card_List[i]._level;
                    _cardData._hp = getHP(_card_id, _cardData._level, _limit_break_cnt, _getUserBattlePlayData._enemy_User_Card_List[i]._add_hp_cnt);
                    _cardData._apply_hp = _cardData._hp;
                    _cardData._max_hp = _cardData._hp;
                    _cardData._attack = getAttack(_card_id, _cardData._level, _limit_break_cnt, _getUserBattlePlayData._enemy_User_Card_List[i]._add_at_cnt);
                    _cardData._apply_attack = _cardData._attack;
                    _cardData._critical_attack = _cardData._attack;
                    _cardData._defense = getDefense(_card_id, _cardData._level, _limit_break_cnt, _getUserBattlePlayData._enemy_User_Card_List[i]._add_df_cnt);
                    _cardData._apply_defense = _cardData._defense;
                    _cardData._recovery = getRecovery(_card_id, _cardData._level, _limit_break_cnt, 0);
                    _cardData._apply_recovery = _cardData._recovery;
                    _cardData._critical_per = _getUserBattlePlayData._card_Master[_card_id]._critical_per;
                    _cardData._apply_critical_per = _cardData._critical_per;
                    _cardData._element = (ElementType)_getUserBattlePlayData._card_Master[_card_id]._element;
                    _cardData._card_asset_url = _getUserBattlePlayData._card_Master[_card_id]._card_asset_url;
                    _cardData._card_img_path = _getUserBattlePlayData._card_Master[_card_id]._card_img_path;
                }
                else
                {//カードデータがない場合
                    _limit_break_cnt = 0;
                    _cardData._cardID = _card_id;
                    _cardData._charaID = 0;
                    _cardData._def_order = -1;
                    _cardData._level = 1;
                    _cardData._hp = 0;
                    _cardData._apply_hp = _cardData._hp;
                    _cardData._max_hp = _cardData._hp;
                    _cardData._attack = 0;
                    _cardData._apply_attack = _cardData._attack;
                    _cardData._critical_attack = _cardData._attack;
                    _cardData._defense = 0;
                    _cardData._apply_defense = _cardData._defense;
                    _cardData._recovery = 0;
                    _cardData._apply_recovery = _cardData._recovery;
                    _cardData._critical_per = 0;
                    _cardData._apply_critical_per = _cardData._critical_per;
                    _cardData._element = ElementType.None;
                    _cardData._card_asset_url = string.Empty;
                    _cardData._card_img_path = string.Empty;
                }
                _enemy_deck_data.Add(_cardData);
            }

        }

        /// <summary>
        /// スキルに関するバトルデータをセットする
        /// </summary>
        /// <returns>The skill data.</returns>
        public IEnumerator setSkillData()
        {
            //カードのアセットをセットする
            yield return StartCoroutine(SingletonMonoBehaviour<BattleAssetBundleMgr>.Instance.setDeckCard(_player_deck_data, _support_deck_data, _enemy_deck_data));
            //スキルに関する部分を一つにする
            SingletonMonoBehaviour<BattleSkillMgr>.Instance.setSkillData(_playerLeaderSkill, _playerUnitSkillList, _supportLeaderSkill, _supportUnitSkill, _enemyLeaderSkill,
                                                                         _enemyUnitSkillList);
            //リトライでなければ保存する
            if (!_isRetry)
            {
                saveDeck();
            }
        }

        /// <summary>
        /// 攻撃力計算式
        /// </summary>
        private int getAttack(int card_id, int level, int limit_break_cnt, int add_cnt)
        {
            int _max_level = getMaxLevel(card_id, limit_break_cnt);
            int _base_attack = _getUserBattlePlayData._card_Master[card_id]._attack_def;
            int _max_attack = _getUserBattlePlayData._card_Master[card_id]._attack_max;
            int _attack_trend = _getUserBattlePlayData._card_Master[card_id]._attack_trend;

            return calcParam(level, _max_level, _base_attack, _max_attack, _attack_trend, HP_RISING_VALUE, add_cnt);
        }

        /// <summary>
        /// HP計算式
        /// </summary>
        private int getHP(int card_id, int level, int limit_break_cnt, int add_cnt)
        {
            int _max_level = getMaxLevel(card_id, limit_break_cnt);
            int _base_hp = _getUserBattlePlayData._card_Master[card_id]._hp_def;
            int _max_hp = _getUserBattlePlayData._card_Master[card_id]._hp_max;
            int _hp_trend = _getUserBattlePlayData._card_Master[card_id]._hp_trend;

            return calcParam(level, _max_level, _base_hp, _max_hp, _hp_trend, ATTACK_RISING_VALUE, add_cnt);
        }

        /// <summary>
        /// 防御力計算式
        /// </summary>
        private int getDefense(int card_id, int level, int limit_break_cnt, int add_cnt)
        {
            int _max_level = getMaxLevel(card_id, limit_break_cnt);
            int _base_defense = _getUserBattlePlayData._card_Master[card_id]._defense_def;
            int _max_defense = _getUserBattlePlayData._card_Master[card_id]._defense_max;
            int _defense_trend = _getUserBattlePlayData._card_Master[card_id]._defense_trend;

            return calcParam(level, _max_level, _base_defense, _max_defense, _defense_trend, DEFENSE_RISING_VALUE, add_cnt);
        }

        /// <summary>
        /// 回復力計算式
        /// </summary>
        private int getRecovery(int card_id, int level, int limit_break_cnt, int add_cnt)
        {
            int _max_level = getMaxLevel(card_id, limit_break_cnt);
            int _base_recovery = _getUserBattlePlayData._card_Master[card_id]._recovery_def;
            int _max_recovery = _getUserBattlePlayData._card_Master[card_id]._recovery_max;
            int _recovery_trend = _getUserBattlePlayData._card_Master[card_id]._recovery_trend;

            return calcParam(level, _max_level, _base_recovery, _max_recovery, _recovery_trend, RECOVERY_RISING_VALUE, add_cnt);
        }

        private int calcParam(int level, int max_level, int base_status, int max_status, int trend, int addValue, int addCnt)
        {
            int addValues = 0; //上昇補正値
            if (level == 1 || max_level <= 1)
            { //レベル1・マックスレベル1の場合は、上昇率を無視して下限値を返す
                addValues = base_status;
            }
            else if (level >= max_level)
            { //レベルがレアリティ毎の最大値オーバーの場合、上限値を返す
                addValues = max_status;
            }
            else
            { //レベル1~最大値の場合は上昇率を元に計算する
                addValues = base_status + (int)((max_status - base_status) * Mathf.Pow(((float)(level - 1) / (float)(max_level - 1)), TREND_TYPE_LIST[trend]) + 0.5f); //小数点以下四捨五入
            }
            return addValues + addValue * addCnt;
        }

        private int getMaxLevel(int card_id, int limit_break_cnt)
        {
            int _max_level = 0;
            int _rarity = _getUserBattlePlayData._card_Master[card_id]._rarity;
            _max_level = MAX_LEVEL_OF_RARITY[(RarityType)_rarity][limit_break_cnt];
            return _max_level;
        }

        /// <summary>
        /// リーダースキルの発動
        /// </summary>
        public void actionLeaderSkill()
        {
            if (_playerLeaderSkill._id != 0)
            {
                SingletonMonoBehaviour<BattleSkillMgr>.Instance.activateLeaderSkill(_playerLeaderSkill, _player_deck_data, _enemy_deck_data);
            }
            if (_enemyLeaderSkill._id != 0)
            {
                SingletonMonoBehaviour<BattleSkillMgr>.Instance.activateLeaderSkill(_enemyLeaderSkill, _enemy_deck_data, _player_deck_data);
            }
        }

        /// <summary>
        /// ユニットスキルの発動
        /// </summary>
        /// <param name="isPlayer">If set to <c>true</c> is player.</param>
        /// <param name="deckNum">Deck number.</param>
        public bool actionUnitSkill(bool isPlayer, int deckNum)
        {
            if (isPlayer)
            {
                return SingletonMonoBehaviour<BattleSkillMgr>.Instance.activateUnitSkill(_playerUnitSkillList[deckNum], _player_deck_data);
            }
            else
            {
                return SingletonMonoBehaviour<BattleSkillMgr>.Instance.activateUnitSkill(_enemyUnitSkillList[deckNum], _enemy_deck_data);
            }

        }

        /// <summary>
        /// ユニットスキルの発動
        /// </summary>
        /// <param name="isPlayer">If set to <c>true</c> is player.</param>
        public void applyUnitSkill(bool isPlayer)
        {
            if (isPlayer)
            {
                SingletonMonoBehaviour<BattleSkillMgr>.Instance.unitSkillEffectApply(_playerUnitSkillList[SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum], _player_deck_data, _enemy_deck_data, isPlayer);
            }
            else
            {
                SingletonMonoBehaviour<BattleSkillMgr>.Instance.unitSkillEffectApply(_enemyUnitSkillList[SingletonMonoBehaviour<UserBattleMgr>.Instance._battleEnemyDeckNum], _enemy_deck_data, _player_deck_data, isPlayer);
            }
            SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<InfoPanel>().deckCardParaChange();
        }

        /// <summary>
        /// サポートデッキの適応
        /// </summary>
        public void supportApply()
        {
            if (_support_deck_data[0]._friend_flg)
            {
                //友情スキルのアニメーションを呼ぶ
                SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<SkillDirectionPanel>().playSupportSkillAnim((int)_support_deck_data[0]._element,
                                                                                                                   () => supportFriendApply());
            }
            else
            {
                _player_deck_data[SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._apply_hp += Mathf.RoundToInt(_support_deck_data[0]._hp * SUPPORT_APPLY);
                _player_deck_data[SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._apply_attack += Mathf.RoundToInt(_support_deck_data[0]._attack * SUPPORT_APPLY);
                //情報パネルを更新する
                SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<InfoPanel>().deckCardParaChange();
            }

        }

        /// <summary>
        /// サポート友情スキル適用
        /// </summary>
        private void supportFriendApply()
        {
            SingletonMonoBehaviour<BattleSkillMgr>.Instance.unitSkillEffectApply(_supportUnitSkill, _player_deck_data, _enemy_deck_data, true);
            _player_deck_data[SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._apply_hp += Mathf.RoundToInt(_support_deck_data[0]._hp * SUPPORT_APPLY);
            _player_deck_data[SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._apply_attack += Mathf.RoundToInt(_support_deck_data[0]._attack * SUPPORT_APPLY);

            //情報パネルを更新する
            SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<InfoPanel>().deckCardParaChange();
        }

        /// <summary>
        /// スキップした時
        /// </summary>
        public void skip()
        {
            _isSkip = true;
            SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<FadeInOutPanel>().StartFadeIn(() => onEndActionFadeOut());
        }

        /// <summary>
        /// 途中再生後、フェードを開始してスキップ再生する
        /// </summary>
        public void startDigest()
        {
            SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<FadeInOutPanel>().StartFadeIn(() => onEndActionFadeOut());
        }

        /// <summary>
        /// FadeInアクションが完了した際のコールバック
        /// </summary>
        private void onEndActionFadeOut()
        {
            StartCoroutine(coroutineWaitEndAction());
        }

        private IEnumerator coroutineWaitEndAction()
        {
            Time.timeScale = 10;
            if (SingletonMonoBehaviour<UserBattleMgr>.Instance._state == UserBattleState.VSDisplay)
            {
                if (SingletonMonoBehaviour<BattleGUIMgr>.Instance.isOpen<VSCutInPanel>())
                {
                    SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<VSCutInPanel>().pressButton();
                }
                else
                {
                    SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<InfoPanel>().fadeinDecks();
                }
            }
            else if (SingletonMonoBehaviour<UserBattleMgr>.Instance._state == UserBattleState.SelectCard && SingletonMonoBehaviour<UserBattleMgr>.Instance._isPlayerCardDead)
            {
                SingletonMonoBehaviour<UserBattleMgr>.Instance.setBattlePlayerDeckNum(SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<InfoPanel>().searchPlayerDeckNum());
            }
            while (!SingletonMonoBehaviour<UserBattleMgr>.Instance._isBattleEnd)
            {
                yield return null;
            }
            Time.timeScale = 1;
        }

        public void saveDeck()
        {

            savePlayerDeck();
            saveEnemyDeck();
        }

        public void savePlayerDeck()
        {
            saveDeck(_player_deck_data, _playerUnitSkillList, true);
        }

        public void saveEnemyDeck()
        {
            saveDeck(_enemy_deck_data, _enemyUnitSkillList, false);
        }

        private void saveDeck(List<CardData> deckInfo, List<UnitSkillData> unitSkillData, bool isPlayer)
        {
            Dictionary<string, object> deckJson = new Dictionary<string, object>();
            Dictionary<string, object> info;
            for (int i = 0; i < deckInfo.Count; i++)
            {
                info = new Dictionary<string, object>();
                info.Add(UserBattleJsonKey.APPLY_HP, deckInfo[i]._apply_hp);
                info.Add(UserBattleJsonKey.APPLY_ATTACK, deckInfo[i]._apply_attack);
                info.Add(UserBattleJsonKey.APPLY_CRITICAL_PER, deckInfo[i]._apply_critical_per);
                info.Add(UserBattleJsonKey.APPLY_CRITICAL_ATTACK, deckInfo[i]._critical_attack);
                info.Add(UserBattleJsonKey.APPLY_DEFENSE, deckInfo[i]._apply_defense);
                info.Add(UserBattleJsonKey.APPLY_RECOVERY, deckInfo[i]._apply_recovery);
                info.Add(UserBattleJsonKey.DAMAGE_RECOVERY_PER, deckInfo[i]._damageRecoveryPer);
                info.Add(UserBattleJsonKey.DAMAGE_RECOVERY_CNT, deckInfo[i]._damageRecoveryCnt);
                info.Add(UserBattleJsonKey.GIVEN_DAMAGE_RECOVERY_PER, deckInfo[i]._givenDamageRecoveryPer);
                info.Add(UserBattleJsonKey.GIVEN_DAMAGE_RECOVERY_CNT, deckInfo[i]._givenDamageRecoveryCnt);
                info.Add(UserBattleJsonKey.ISAVOIDANCE, Convert.ToInt32(deckInfo[i]._isNotDamage));
                info.Add(UserBattleJsonKey.AVOIDANCE_CNT, deckInfo[i]._notDamageCnt);
                info.Add(UserBattleJsonKey.ISRERAISE, Convert.ToInt32(deckInfo[i]._isReRaise));
                info.Add(UserBattleJsonKey.RERAISE_CNT, deckInfo[i]._reRaiseCnt);
                info.Add(UserBattleJsonKey.SKILL_BROBABILITY, unitSkillData[i]._apply_skillProbability);
                deckJson.Add(i.ToString(), info);
            }

            if (isPlayer)
            {
                EncryptPlayerPrefs.setJsonObject(Defs.PLAYER_PREFS_KEY.BRILABEX_PLAYER_DECK, deckJson);
            }
            else
            {
                EncryptPlayerPrefs.setJsonObject(Defs.PLAYER_PREFS_KEY.BRILABEX_ENEMY_DECK, deckJson);
            }
        }

        /// <summary>
        /// 与ダメージを入力
        /// </summary>
        /// <param name="isPlayer">If set to <c>true</c> is player.</param>
        /// <param name="givenDamage">Given damage.</param>
        public void setGivenDamage(bool isPlayer, int givenDamage)
        {
            if (isPlayer)
            {
                _enemy_deck_data[SingletonMonoBehaviour<UserBattleMgr>.Instance._battleEnemyDeckNum]._givenDamage = givenDamage;
            }
            else
            {
                _player_deck_data[SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._givenDamage = givenDamage;
            }

            _passCount++;

            if (_passCount >= 2)
            {
                _passCount = 0;
                if (!_enemy_deck_data[SingletonMonoBehaviour<UserBattleMgr>.Instance._battleEnemyDeckNum]._isNotDamage && _enemy_deck_data[SingletonMonoBehaviour<UserBattleMgr>.Instance._battleEnemyDeckNum]._givenDamage == 0
                    && !_player_deck_data[SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._isNotDamage && _player_deck_data[SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._givenDamage == 0)
                {
                    _drawCount++;
                    if (_drawCount >= DRAW_MAX_CNT)
                    {
                        _drawCount = 0;
                        SingletonMonoBehaviour<UserBattleMgr>.Instance._isDrawDead = true;
                    }
                }
                else
                {
                    _drawCount = 0;
                }
            }
        }

        public void changeNextScene()
        {
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattleResult);
        }

        public bool getisSkip()
        {
            return _isSkip;
        }

        public GetUserBattlePlayDataModel getGetUserBattlePlayData()
        {
            return _getUserBattlePlayData;
        }

    }

}
