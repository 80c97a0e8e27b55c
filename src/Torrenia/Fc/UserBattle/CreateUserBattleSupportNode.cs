/*
 * Builds one row of a supporter list from a JSON user entry. The model reads user fields and the
 * "leader_card" sub-dictionary, including optional equipment. It then looks up the card, equipment
 * and skill master caches for the card name, equipment rarity and skill text. The node's create
 * fills the rank, level, friend or supporter icon, card and equipment thumbnails, and stat texts.
 * When equipment is present, its stats are added to the card's stats. Action names become
 * delegates, and the button's click runs them with the node as argument.
 */
using Torrenia.Fc.Test.Card;
using Torrenia.Fc.Test.Thumbnail;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// サポーターの一覧を表示するノード
/// </summary>
public class CreateUserBattleSupportNodeModel : Model
{
	/// <summary>アクション名のリスト</summary>
	public List<string> _actionNameList { get; private set; }
	/// <summary>名前</summary>
	public string _name { get; private set; }
    /// <summary>ランク</summary>
	public int _rank { get; private set; }
    /// <summary>Mid</summary>
	public int _mid { get; private set; }
    /// <summary>レベル</summary>
	public int _level { get; private set; }
    /// <summary>フレンドフラグ</summary>
    public bool _isFriend { get; private set; }
    /// <summary>スキル名</summary>
	public string _skillName { get; private set; }
    /// <summary>スキル効果文</summary>
    public string _skillEffect { get; private set; }
    /// <summary>リーダースキルid</summary>
    public int _skillId { get; private set; }
    /// <summary>カードid</summary>
    public int _cardId { get; private set; }
    /// <summary>カードユニークid</summary>
    public int _userCardId { get; private set; }
    /// <summary>カードレベル</summary>
    public int _cardLevel { get; private set; }
    /// <summary>カードリミットブレイク回数</summary>
    public int _limitBreakCount { get; private set; }
    /// <summary>カード名</summary>
    public string _cardName { get; private set; }
    /// <summary>装備id</summary>
    public int _equipmentId { get; private set; }
    /// <summary>装備レアリティ</summary>
    public int _equipmentRarity { get; private set; }
    /// <summary>装備アセットurl</summary>
    public string _equipmentAssetUrl { get; private set; }
    /// <summary>装備リミットブレイク回数</summary>
    public int _equipLimitBreakCount { get; private set; }
    /// <summary>ユーザー装備id</summary>
    public int _userEquipmentId { get; private set; }
    /// <summary>ユーザー装備Json</summary>
    public Dictionary<string, object> _userEquipData { get; private set; }

    /**
     * Jsonからデータを取得
     * @params Deserialize前のインスタンス　AbstractCreateEventListNodeModelのjsonObj参照
     */
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // These four fields come straight from the top level of the user entry.
        _mid            = JsonObject.GetIntegerForKey(jsonObj, "mid");
        _name           = JsonObject.GetStringForKey(jsonObj, "name");
        _rank           = JsonObject.GetIntegerForKey(jsonObj, "rank_id");
        _level          = JsonObject.GetIntegerForKey(jsonObj, "level");

        // リーダーカードの情報
        int friend = JsonObject.GetIntegerForKey(jsonObj, "is_friend");
        // Only the integer 1 counts as a friend. Any other value gives false.
        if (friend == 1) { _isFriend = true; }
		else { _isFriend = false; }
        // Card fields are read from the "leader_card" sub-dictionary. It is looked up again for
        // each field.
        _userCardId     = JsonObject.GetIntegerForKey(JsonObject.GetJsonDicForKey(jsonObj, "leader_card"), DefsJsonKey.UserCard.USER_CARD_ID);
        _cardId         = JsonObject.GetIntegerForKey(JsonObject.GetJsonDicForKey(jsonObj, "leader_card"), DefsJsonKey.Card.ID);
        _cardLevel      = JsonObject.GetIntegerForKey(JsonObject.GetJsonDicForKey(jsonObj, "leader_card"), DefsJsonKey.UserCard.LEVEL);
        _limitBreakCount = JsonObject.GetIntegerForKey(JsonObject.GetJsonDicForKey(jsonObj, "leader_card"), DefsJsonKey.UserCard.LIMIT_BREAK_CNT);
        // The skill id comes from the card master row for _cardId, so this line must run after
        // _cardId is set on the line above.
        _skillId        = JsonObject.GetIntegerForKey(CacheMasterDataManager.getCardMasterByPrimaryKey(_cardId), DefsJsonKey.Card.CARD_SKILL_ID);
		
		// リーダーカードに装備が付いている場合の情報格納
		_userEquipData = JsonObject.GetJsonDicForKey(JsonObject.GetJsonDicForKey(jsonObj, "leader_card"), "equipment");
        // A null "equipment" entry means no equipment. Otherwise the ids and limit break count
        // come from the user data, and rarity and asset URL come from the equipment master row for
        // _equipmentId.
        if(_userEquipData != null){
            _equipmentId = JsonObject.GetIntegerForKey(_userEquipData, "equipment_id");
            _userEquipmentId = JsonObject.GetIntegerForKey(_userEquipData, "user_equipment_id");
			var equipmentMaster = CacheMasterDataManager.getEquipmentMasterByPrimaryKey(_equipmentId);
            _equipmentRarity = JsonObject.GetIntegerForKey(equipmentMaster, "rarity");
            _equipmentAssetUrl = JsonObject.GetStringForKey(equipmentMaster, "equipment_asset_url");
            _equipLimitBreakCount = JsonObject.GetIntegerForKey(_userEquipData, "limit_break_cnt");
		}
        else
        {
            // These defaults make _equipmentId 0 when no equipment is present. create tests that
            // with _equipmentId > 0.
            _equipmentId = 0;
            _equipmentRarity = 0;
            _equipmentAssetUrl = string.Empty;
            _equipLimitBreakCount = 0;
        }

        // スキルmasterから取得
        Dictionary<string, object> skillMaster = CacheMasterDataManager.getSkillMasterByPrimaryKey(_skillId);
        // A missing skill master row falls back to the DefsStr placeholders, so the skill texts
        // are never taken from a null row.
        if (skillMaster != null)
        {
            _skillName   = JsonObject.GetStringForKey(skillMaster, DefsJsonKey.Skill.NAME);
            _skillEffect = JsonObject.GetStringForKey(skillMaster, DefsJsonKey.Skill.EXPLANATION);
        }
        else
        {
            _skillName = DefsStr.Skill.NONE_SKILL_NAME;
            _skillEffect = DefsStr.Skill.NONE_SKILL_EXPLANATION;
        }
		
        // カードmasterから取得
		var cardMaster  = CacheMasterDataManager.getCardMasterByPrimaryKey(_cardId);
		// The card name is read from the card master. It may be empty, in which case create shows
		// "---".
		_cardName   = JsonObject.GetStringForKey(cardMaster, DefsJsonKey.Card.NAME);

        // Actionリストに登録されたアクション限定でActionに突っ込む
        if (jsonObj.ContainsKey("action"))
        {
            // The value must be a List<string>. It is copied into a new list. When "action" is
            // absent, the list stays null.
            List<string> actionNameList = jsonObj["action"] as List<string>;

            _actionNameList = new List<string>();
            foreach (string action in actionNameList)
            {
                _actionNameList.Add(action);
            }
        }
    }

    /**
     * Jsonに整形
     * @return Json形式(Dictionary<string, object>)の成果物
     */
    public override Dictionary<string, object> Serialize()
    {
        // Converts the bool back to the 1/0 form that DeSerialize reads.
        int friend;
        if (!_isFriend) { friend = 0; }
        else { friend = 1; }

        // ユーザーカード
        Dictionary<string, object> userCardData = new Dictionary<string, object>
        {
            {DefsJsonKey.UserCard.USER_CARD_ID,  _userCardId},
            {DefsJsonKey.Card.ID,           _cardId},
            {DefsJsonKey.UserCard.LEVEL,         _cardLevel},
            {DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT, _limitBreakCount},
            {DefsJsonKey.UserCard.SET_USER_EQUIPMENT_ID, _userEquipmentId}
        };

        // ユーザー情報
        Dictionary<string, object> jsonData = new Dictionary<string, object>
        {
            {"mid",                 _mid},
            {"name",                _name},
            {"level",               _level},
            {"is_friend", friend},
            {DefsJsonKey.Card.LEADER_SKILL_ID,          _skillId},
            {DefsJsonKey.Thumbnail.USER_CARD_LIST, userCardData}
        };


        // The output nests the card data under USER_CARD_LIST and writes the skill id under
        // LEADER_SKILL_ID. It omits rank, skill and card names, equipment details and action
        // names.
        return jsonData;
    }
}

namespace Torrenia.Fc.UserBattle
{
	/// <summary>
	///	サポーターの一覧を生成するスクリプト
	/// </summary>
	public class CreateUserBattleSupportNode : NodeObject
	{
		/// <summary>カードのサムネイル</summary>
		[SerializeField]
		private Test.Thumbnail.Thumbnail _cardThumbnail;

		/// <summary>装備のサムネイル</summary>
		[SerializeField]
		private Test.Thumbnail.Thumbnail _equipmentThumbnail;

		/// <summary>クリック用のイベント</summary>
		[SerializeField]
		private Button _button;

		/// <summary>サポーター名</summary>
		[SerializeField]
		private Text _supportName;

		/// <summary>カード名</summary>
		[SerializeField]
		private Text _cardName;

		/// <summary>レベル</summary>
		[SerializeField]
		private Text _level;

		/// <summary>スピード</summary>
		[SerializeField]
		private Text _speed;

		/// <summary>アタック</summary>
		[SerializeField]
		private Text _attack;

		/// <summary>ディフェンス</summary>
		[SerializeField]
		private Text _defense;
		
		/// <summary>テクニック</summary>
		[SerializeField]
		private Text _technique;

		/// <summary>回避</summary>
		[SerializeField]
		private Text _evade;

		/// <summary>スキル名</summary>
		[SerializeField]
		private Text _skillName;

		/// <summary>スキル効果文</summary>
		[SerializeField]
		private Text _skillEffect;

		/// <summary>フレンド</summary>
		[SerializeField]
		private UnityEngine.UI.Image _friendIcon;

		/// <summary>ランクivew</summary>
		[SerializeField]
		private UserRankView _userRankView;

		/// <summary>
		/// This is the object createNone deactivates to hide the whole row.
		/// </summary>
		[SerializeField]
		private UnityEngine.GameObject _nodeObject;

		/// <summary>
		/// A copy of the model's mid, readable from the node by actions that receive it in
		/// clickEvent.
		/// </summary>
		public int _mid { get; private set; }

		/// <summary>カードJSON </summary>
		public Dictionary<string, object> _card { get; private set; }

        /// <summary>アクションリスト</summary>
        private List<UnityEngine.Events.UnityAction<object>> _actionList = new List<UnityEngine.Events.UnityAction<object>>();

        /// <summary>データ保有のオブジェクト</summary>
        public CreateUserBattleSupportNodeModel _model { private set; get; }

        /**
		 * ノード生成メソッド
		 * @params obj      生成に必要なデータのみのシリアライズ対象
		 * @params actionList 割り当てるaction
		 */
        public override void create(object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
        {
			// All sprites under the common atlas path are loaded on every create. They are used
			// only to look up the friend or supporter icon by name.
			Sprite[] spriteArray = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
			// This is an as-cast. A wrong type leaves _model null, and the next line throws
			// NullReferenceException.
			_model = obj as CreateUserBattleSupportNodeModel;
            _mid = _model._mid;
			_supportName.text = _model._name;

			// ランクをセット
			_userRankView.setSprite(_model._rank);
            // The user level is shown with int.ToString.
            _level.text = _model._level.ToString();

            // フレンドか否かを判別
            if (_model._isFriend)
            {
                // Array.Find returns null when no sprite has the expected name, which leaves the
                // icon with no sprite.
                _friendIcon.sprite = System.Array.Find<Sprite>(spriteArray, (sprite) => sprite.name.Equals(DefsClient.CommonSpriteNames.ICON_FRIEND));
            }
            else
            {
                _friendIcon.sprite = System.Array.Find<Sprite>(spriteArray, (sprite) => sprite.name.Equals(DefsClient.CommonSpriteNames.ICON_SUPPORTER));
            }

            
            
			// サムネイルにセット
			var cardData = new Dictionary<string, object>()
			{
				{DefsJsonKey.Thumbnail.CARD_ID, _model._cardId},
				{DefsJsonKey.Thumbnail.USER_CARD_ID, _model._userCardId},
				{DefsJsonKey.Thumbnail.LEVEL, _model._cardLevel},
				{DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT, _model._limitBreakCount}
			};

			// The card info is built from the model's fields under Thumbnail keys. The equipment
			// info takes the raw equipment dictionary, which is null when nothing is equipped.
			var cardInfo = new Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo();
			var equipmentInfo = new Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo();
			cardInfo.setUserCardInformation(cardData);
			equipmentInfo.setUserEquipmentInfomation(_model._userEquipData);
			// The card expansion is updated from the parsed card object. HideOtherthanLimitBreak
			// is then called after that update.
			_cardThumbnail.UpdateContents(cardInfo, false);
			_cardThumbnail.OtherExpansionController.UpdateContentsCard(cardInfo._Card);
			_cardThumbnail.OtherExpansionController.HideOtherthanLimitBreak();
			// The equipment thumbnail's base contents are always updated. Its expansion is only
			// updated when equipment is present.
			_equipmentThumbnail.UpdateContents(equipmentInfo, false);
			
			// 装備を付けていない場合はサムネを裏面にする
			if(_model._equipmentId > 0)
			{
				_equipmentThumbnail.OtherExpansionController.UpdateContentsEquipment(equipmentInfo._Equipment);
				_equipmentThumbnail.OtherExpansionController.HideOtherthanLimitBreak();
			}
						
			// カード名
			if(string.IsNullOrEmpty(_model._cardName)) { _cardName.text = "---"; }
			else { _cardName.text = _model._cardName; }

			// スキル名・スキル効果文
			if(string.IsNullOrEmpty(_model._skillName)) { _skillName.text = "---"; }
			else { _skillName.text = _model._skillName; }
			// An empty or null skill name or effect text shows "---".
			if(string.IsNullOrEmpty(_model._skillEffect)) { _skillEffect.text = "---"; }
			else { _skillEffect.text = _model._skillEffect; }
			
			// カードパラメータセット
			if(_model._equipmentId > 0) 
			{
				// With equipment, each stat is the card's calculated value plus the equipment's.
				// For example, a card speed of 120 and an equipment speed of 15 show "135".
				_speed.text = (cardInfo._Card._CalculationCard._CalculationSpeed + equipmentInfo._Equipment._CalculationEquipment._CalculationSpeed).ToString();
				_attack.text = (cardInfo._Card._CalculationCard._CalculationAttack + equipmentInfo._Equipment._CalculationEquipment._CalculationAttack).ToString();
				_defense.text = (cardInfo._Card._CalculationCard._CalculationDefense + equipmentInfo._Equipment._CalculationEquipment._CalculationDefense).ToString();
				// Technique and evade sums go through Calculation.getParamAlphabet instead of
				// ToString.
				_technique.text = Torrenia.Fc.Card.Calculation.getParamAlphabet((cardInfo._Card._CalculationCard._CalculationTechnique + equipmentInfo._Equipment._CalculationEquipment._CalculationTechnique));
				_evade.text = Torrenia.Fc.Card.Calculation.getParamAlphabet((cardInfo._Card._CalculationCard._CalculationEvade + equipmentInfo._Equipment._CalculationEquipment._CalculationEvade));
			}
			else
			{
				// Without equipment, the card's own values are used. Technique and evade use the
				// card's precomputed text fields.
				_speed.text = cardInfo._Card._CalculationCard._CalculationSpeed.ToString();
				_attack.text = cardInfo._Card._CalculationCard._CalculationAttack.ToString();
				_defense.text = cardInfo._Card._CalculationCard._CalculationDefense.ToString();
				_technique.text = cardInfo._Card._CalculationCard._CalculationTechniqueText;
				_evade.text = cardInfo._Card._CalculationCard._CalculationEvadeText;
			}
			
            // アクションを割り当て
            if (_model._actionNameList != null)
            {
                // Same matching rule as the other nodes: the first delegate whose Method.Name
                // equals each name is added. Names with no match are dropped, and _actionList
                // grows on every create call.
                foreach (string actionName in _model._actionNameList)
                {
                    foreach (UnityEngine.Events.UnityAction<object> action in actionList)
                    {
                        if (actionName == action.Method.Name.ToString())
                        {
                            this._actionList.Add(action);
                            break;
                        }
                    }
                }
            }
			
			// イベント登録
            UnityEngine.UI.Button.ButtonClickedEvent events = new UnityEngine.UI.Button.ButtonClickedEvent();			
			// A new ButtonClickedEvent replaces onClick, so clickEvent is its only listener. Any
			// listeners set earlier, including from the inspector, are dropped. Repeated create
			// calls do not stack click handlers.
			events.AddListener(clickEvent);
            _button.onClick = events;

        }

        /**
         * ノートを生成させないときのCreateメソッド
         */
        public override void createNone()
        {
			// Nodeごと非表示
			_nodeObject.SetActive(false);
        }
		
        /// <summary>
        /// クリック時のイベント
        /// </summary>
        private void clickEvent()
		{
			// Each matched action receives this node, so it can read _mid and _model. The actions
			// run in the order they were matched.
			foreach (UnityEngine.Events.UnityAction<object> action in this._actionList)
			{
				action(this);
			}
		}
	}
}
