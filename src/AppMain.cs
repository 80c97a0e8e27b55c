/*
 * Fills list-row and popup UI elements from server JSON: each Model subclass turns a JSON
 * dictionary into read-only fields in DeSerialize, and the matching NodeObject view casts the
 * object passed to create back to that model and copies its values into Text, Image and Button
 * components. Callbacks handed to create are filtered by method name against the model's
 * action-name list, and the chosen ones are called with the view itself when the row is clicked.
 * Card thumbnails are built by nesting a small dictionary under the thumbnail user-card-list key
 * and running it through CreateThumbnailNodeModel.DeSerialize before handing it to a thumbnail
 * node. Each model's Serialize returns an empty dictionary.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

using Debug = UnityEngine.Debug;

/// <summary>
/// Text row for the gacha detail popup, with an optional element icon beside the text.
/// </summary>
public class CreatePopupGachaDetailTextView : NodeObject
{
    [SerializeField]
    private GameObject _imageObj;
    [SerializeField]
    private UnityEngine.UI.Image _image;
    [SerializeField]
    private UnityEngine.UI.Text _text;
    [SerializeField]
    private RectTransform _transform;

    /// <summary>
    /// Copies text, alignment and font size from the model, then either hides the icon or swaps its
    /// sprite; callBackList is not used.
    /// </summary>
    public override void create(System.Object data , List<UnityEngine.Events.UnityAction<System.Object>> callBackList)
    {
        CreatePopupGachaDetailTextModel model = data as CreatePopupGachaDetailTextModel;
        this._text.text = model._text;
        this._text.alignment = model._alignment;
        this._text.fontSize = model._fontSize;
        // With no element, the icon object is deactivated and _transform is shrunk to zero size at
        // the anchor origin, so the icon takes no space in the layout.
        if( model._element == CardElement.Element.None )
        {
            this._imageObj.SetActive( false );
            this._transform.sizeDelta = new Vector2( 0 , 0 );
            this._transform.anchoredPosition = new Vector2( 0 , 0 );
        }
        else
        {
            // Only the sprite changes here; the active state of _imageObj and the size of
            // _transform are left as they are.
            this._image.sprite = model._sprite;
        }
    }

    public override void createNone()
    {
    }
}

/// <summary>
/// One row of the present box: it shows what was sent and its deadline, and wires the receive
/// button to the caller's callbacks while the present is still receivable.
/// </summary>
public class CreatePresentInformationButton : NodeObject
{

    //送られた日付
    [SerializeField]
    private Text _sendTime;

    //送られた理由
    [SerializeField]
    private Text _message;

    //送られたものの名前
    [SerializeField]
    private Text _title;

    //期限テキストオブジェクト
    [SerializeField]
    private Text _limitText;

    //受け取り期限
    [SerializeField]
    private Text _limitTime;

    //受け取りボタン
    [SerializeField]
    private Button _receiveButton;

    //受け取りボタンテキスト
    [SerializeField]
    private Text _receiveButtonText;

    //サムネイル
    [SerializeField]
    private Image _thumbnail;

    //フレーム
    [SerializeField]
    private Image _frame;



    /// <summary>
    /// The list is cleared and refilled on each create call on the same instance.
    /// </summary>
    private List<UnityEngine.Events.UnityAction<System.Object>> _actionList = new List<UnityEngine.Events.UnityAction<System.Object>>();

    /// <summary>
    /// Holds the receive-button text colour from before this code first changes it, so that a
    /// receivable row can get its normal colour back after a received row has greyed it out.
    /// </summary>
    private Color? _receiveButtonTextColor;



    /// <summary>
    /// Public so that click callbacks, which receive this view, can read the present record.
    /// </summary>
    public CreatePresentInformationButtonModel _model { get; private set; }

    /// <summary>
    /// The model must be assigned first, because setThumbnail and setButtonEvent both read _model.
    /// </summary>
    public override void create(System.Object obj, List<UnityEngine.Events.UnityAction<System.Object>> actionList)
    {
        _model = obj as CreatePresentInformationButtonModel;

        _sendTime.text = _model._sendTime;

        _message.text = _model._message;

        _title.text = _model._title;

        // A null or empty deadline string shows the fixed no-deadline label instead.
        if( !string.IsNullOrEmpty( _model._limitTime ) ){
            _limitTime.text = _model._limitTime;
        }else{
            _limitTime.text = "期限なし";
        }

        setThumbnail();

        setButtonEvent( actionList );
    }

    /// <summary>
    /// サムネイルを設定
    /// 召喚石の場合は周辺に枠を置く
    /// </summary>
    private void setThumbnail()
    {

        // Only ITEM and CARD are handled; any other _type leaves the thumbnail and frame
        // unchanged.
        switch( _model._type )
        {
            case CreatePresentInformationButtonModel.SendType.ITEM:
                // Items get no rarity frame, so the frame image is turned off.
                _thumbnail.sprite = ItemAssetBundleManager.getSprite( _model._sendId , ItemAssetBundleManager.ThumbnailType.Default );
                _frame.enabled = false;
                break;

            case CreatePresentInformationButtonModel.SendType.CARD:
                _thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite( _model._sendId );
                // Rarity and element come from the cached card master row for the sent id, not
                // from the present JSON.
                var cardData = CacheMasterDataManager.getCardMasterByPrimaryKey( _model._sendId );
                var rarity = JsonObject.GetIntegerForKey( cardData , DefsJsonKey.Thumbnail.ThumbnailMaster.RARITY );
                var element = JsonObject.GetIntegerForKey( cardData , DefsJsonKey.Thumbnail.ThumbnailMaster.ELEMENT );
                Sprite[] sprs = Resources.LoadAll<Sprite>( DefsClient.AtlasPaths.THUMBNAIL_PATH );
                // The frame is the atlas sprite named element type, underscore, rarity type; for
                // example, if those print as A and B, the sprite named "A_B" is used. Array.Find
                // returns null when no name matches.
                _frame.sprite = Array.Find( sprs , ( Sprite sprite ) => {
                    return sprite.name.Equals( CardElement.getElementType( element ).ToString()
                                               + "_" + CreateThumbnailNodeController.getRarity( rarity ).ToString() );
                } );
                break;
        }
    }

    /// <summary>
    /// ボタンのイベントを設定
    /// </summary>
    /// <param name="actionList">Action list.</param>
    private void setButtonEvent( List<UnityEngine.Events.UnityAction<System.Object>> actionList )
    {
        // The common atlas is loaded on every call, so both button sprites can be looked up by
        // name below.
        Sprite[] sprs = Resources.LoadAll<Sprite>( DefsClient.AtlasPaths.COMMON_PATH );
        // Emptied before refilling, so calling create again on the same instance does not keep the
        // previous present's callbacks.
        _actionList.Clear();
        // Runs before either branch below changes the text colour, so the colour cached is the one
        // the text had at first.
        if( _receiveButtonTextColor == null ){
            _receiveButtonTextColor = _receiveButtonText.color;
        }
        // Status 1 is the receivable state; every other value is shown as already received.
        if( _model._status == 1 ){
            _receiveButton.image.sprite = Array.Find( sprs , ( Sprite Sprite ) => {
                return Sprite.name.Equals( "btn_ss_blue" );
            } );

            _limitTime.color = new Color( 246f/255f , 54f/255f , 153f/255f , 1f );

            _receiveButtonText.text = "受け取る";
            _receiveButtonText.color = _receiveButtonTextColor.Value;
            _limitText.enabled = true;
            _receiveButton.interactable = true;
            // For each name in the model's list, in order, the first callback whose method name
            // matches is added. A name with no match is skipped, and a name listed twice adds its
            // callback twice.
            if( _model._actionNameList != null ){
                foreach( var action in _model._actionNameList ){
                    foreach( var callBack in actionList ){
                        if( action == callBack.Method.Name.ToString() ){
                            _actionList.Add( callBack );
                            break;
                        }
                    }
                }
            }

            // A new event object replaces the old one instead of adding a listener, so listeners
            // from earlier create calls are not called again.
            var onClick = new Button.ButtonClickedEvent();
            onClick.AddListener( clickEvent );
            _receiveButton.onClick = onClick;

        }else{
            // In the received state _actionList stays empty and the button is made
            // non-interactable; onClick is not replaced.
            _receiveButton.image.sprite = Array.Find( sprs , ( Sprite Sprite ) => {
                return Sprite.name.Equals( "btn_ss_grey" );
            } );

            _limitTime.color = new Color( 98f/255f , 118f/255f , 134f/255f , 1f );

            _receiveButtonText.text = "受け取り済";
            _receiveButtonText.color = new Color( 98f/255f , 118f/255f , 134f/255f , 1f );
            _limitText.enabled = false;
            _receiveButton.interactable = false;
        }
    }


    public override void createNone()
    {
    }

    /// <summary>
    /// Passes the view itself, so each callback can reach _model.
    /// </summary>
    private  void clickEvent()
    {
        foreach( var callBack in _actionList ){
            callBack( this );
        }
    }
}

/// <summary>
/// A single present entry from the server, deserialized from a JSON dictionary keyed by the
/// ScenarioTransferred constants.
/// </summary>
public class CreatePresentInformationButtonModel : Model
{
    /// <summary>
    /// The numbers match the values placed in the lookup table in DeSerialize.
    /// </summary>
    public enum SendType
    {
        ITEM = 1,
        CARD = 2,
    };


    // 送られたものの種類
    public SendType _type{ get; private set; }

    // プレゼントデータID
    public int _id{ get; private set; }

    // 送られたものID
    public int _sendId{ get; private set; }

    // 送った数
    public int _sendNum{ get; private set; }

    // 送った時間
    public String _sendTime{ get; private set; }

    // 送った理由
    public String _message{ get; private set; }

    // 送られたものの種類名
    public String _title{ get; private set; }

    // 受け取り期限
    public String _limitTime{ get; private set; }

    // 受け取った時間
    public String _receiveTime{ get; private set; }

    // 受け取り状態
    public int _status{ get; private set; }

    //クリック後に実行したい関数
    public List<string> _actionNameList { get; private set; }
    /// <summary>
    /// Reads every field with JsonObject helpers; the action list is read only when it is present
    /// and the status equals the accept constant.
    /// </summary>
    public override void DeSerialize(Dictionary<string , object> jsonObj)
    {
        // The type arrives as a string and is mapped to SendType through a lookup table.
        String type = JsonObject.GetStringForKey( jsonObj , DefsJsonKey.ScenarioTransferred.TYPE );
        if( type != null )
        {
            var dicSendType = new Dictionary<string , int>()
            {
                { DefsJsonKey.ScenarioTransferred.ITEM , ( int )CreatePresentInformationButtonModel.SendType.ITEM },
                { DefsJsonKey.ScenarioTransferred.CARD , ( int )CreatePresentInformationButtonModel.SendType.CARD },
            };

            int sendType;
            // A missing or unknown type string leaves _type at its default of 0, which is neither
            // ITEM nor CARD, so setThumbnail does nothing.
            if( dicSendType.TryGetValue( type , out sendType ) )
            {
                switch( sendType )
                {
                    case ( int )SendType.ITEM:
                        _type = SendType.ITEM;
                        break;
                    case ( int )SendType.CARD:
                        _type = SendType.CARD;
                        break;
                }
            }
        }

        _id = JsonObject.GetIntegerForKey( jsonObj , DefsJsonKey.ScenarioTransferred.ID );

        _sendId = JsonObject.GetIntegerForKey( jsonObj , DefsJsonKey.ScenarioTransferred.SEND_ID );

        _sendNum = JsonObject.GetIntegerForKey( jsonObj , DefsJsonKey.ScenarioTransferred.SEND_NUM );

        _sendTime = JsonObject.GetStringForKey( jsonObj , DefsJsonKey.ScenarioTransferred.SEND_TIME );

        _message = JsonObject.GetStringForKey( jsonObj , DefsJsonKey.ScenarioTransferred.MESSAGE );

        _title = JsonObject.GetStringForKey( jsonObj , DefsJsonKey.ScenarioTransferred.TITLE );

        _limitTime = JsonObject.GetStringForKey( jsonObj , DefsJsonKey.ScenarioTransferred.LIMIT_TIME );
        _receiveTime = JsonObject.GetStringForKey( jsonObj , DefsJsonKey.ScenarioTransferred.RECEIVE_TIME );

        _status = JsonObject.GetIntegerForKey( jsonObj , DefsJsonKey.ScenarioTransferred.STATUS );

        // When this check fails, _actionNameList stays null and the view adds no callbacks.
        if( jsonObj.ContainsKey( DefsJsonKey.ScenarioTransferred.ACTION ) && this._status == DefsPhp.ScenarioTransferred.IS_STATUS_ACCEPT ){
            // The value must already be a List<string>; the entries are copied into a new list
            // that this model owns.
            List<string> array = jsonObj[DefsJsonKey.ScenarioTransferred.ACTION] as List<string>;
            this._actionNameList = new List<string>();
            foreach( string obj in array ){
                this._actionNameList.Add( obj );
            }
        }
    }

    /// <summary>
    /// Returns an empty dictionary and only writes a log line; no fields are written out.
    /// </summary>
    public override Dictionary<String , System.Object> Serialize()
    {
        Dictionary<String , System.Object> param = new Dictionary<String , System.Object>();
        Lg.d( "現在使われておりません" );
        return param;
    }
}

/// <summary>
/// Raid reward history row. It shows the same raid data as CreateRivalHistoryNode, with labelled
/// discoverer and MVP names and a thumbnail that always has a limit-break count of 0.
/// </summary>
public class CreateRemunerationNode : NodeObject
{
    //サムネイル
    [SerializeField]
    private CreateThumbnailHistoryNode _thumbnail;

    //受注終了時間
    [SerializeField]
    private Text _objEndRaidTime;

    //レイドボス名
    [SerializeField]
    private Text _objRaidBossName;

    //レイドボスレベル
    [SerializeField]
    private Text _objRaidBossLevel;

    //発見者ユーザー名
    [SerializeField]
    private Text _objDiscoveryName;

    //討伐数
    [SerializeField]
    private Text _objResultMessage;

    //MVPユーザー名
    [SerializeField]
    private Text _objMvpUserName;

    [SerializeField]
    private GameObject _nodeObject;

    /// <summary>
    /// Kept public with _discoveryCardId so that click callbacks receiving this node can tell which
    /// raid and card the row refers to.
    /// </summary>
    public int _raidBattleId { get; private set; }

    public int _discoveryCardId { get; private set; }

    private List<UnityEngine.Events.UnityAction<object>> _actionList = new List<UnityEngine.Events.UnityAction<object>>();

    /// <summary>
    /// Fills the texts, builds the discoverer-card thumbnail, formats the end time and collects the
    /// matching callbacks; nothing in create binds clickEvent to a button.
    /// </summary>
    public override void create( object obj , List<UnityEngine.Events.UnityAction<object>> actionList )
    {
        var rivalHistoryModel = obj as CreateRivalHistoryNodeModel;

        _raidBattleId = rivalHistoryModel._raid_battle_id;

        _discoveryCardId = rivalHistoryModel._discovery_card_id;

        _objRaidBossName.text = rivalHistoryModel._raid_boss_name;

        // For example, a boss level of 30 is shown as "Lv.30".
        _objRaidBossLevel.text = "Lv." + rivalHistoryModel._raid_boss_level;

        _objDiscoveryName.text = "発見者:" + rivalHistoryModel._discovery_name;

        // The first five characters of the result message are dropped; for example, a 12-character
        // message shows its last 7 characters.
        _objResultMessage.text = rivalHistoryModel._result_message.Substring( 5 );

        _objMvpUserName.text = "MVP:" + rivalHistoryModel._mvp_user_name;


        //サムネイル生成用のJSONを作成
        var thumbnailJson = new Dictionary<string , System.Object>{
            { DefsJsonKey.Thumbnail.USER_CARD_ID , 0 },
            { DefsJsonKey.Thumbnail.CARD_ID , rivalHistoryModel._discovery_card_id },
            { DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT , 0 }
        };
        // The thumbnail model expects the card fields nested under the user-card-list key, not at
        // the top level.
        var userCardJson = new Dictionary<string , System.Object>{
            { DefsJsonKey.Thumbnail.USER_CARD_LIST , thumbnailJson }
        };
        //ノードにセット
        var thumbnailModel = new CreateThumbnailNodeModel();
        thumbnailModel.DeSerialize( userCardJson );
        // The thumbnail node gets no callbacks, so only this row reacts to clicks.
        _thumbnail.create( thumbnailModel , null );

        // DateTime.Parse uses the current culture and throws on text it cannot read.
        var localTime = DateTime.Parse( rivalHistoryModel._end_raid_time );

        // Month and day without leading zeros, then the 24-hour hour and a two-digit minute; for
        // example, 9:05 in the evening shows as 21:05.
        _objEndRaidTime.text = localTime.ToString( "M/d H:mm" );
        // Same name matching as the present button: the first callback with a matching method name
        // is added once for each listed name.
        if( rivalHistoryModel._actionNameList != null ){
            foreach( var action in rivalHistoryModel._actionNameList ){
                foreach( var callBack in actionList ){
                    if( action == callBack.Method.Name.ToString() ){
                        _actionList.Add( callBack );
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides the whole row when there is no data to show.
    /// </summary>
    public override void createNone()
    {
        _nodeObject.SetActive( false );
    }

    /// <summary>
    /// Public, with no binding in this code, so it has to be hooked up from outside this class.
    /// </summary>
    public void clickEvent()
    {
        foreach( var callBack in _actionList ){
            // The return marker is written to the cache once for each callback, before that
            // callback runs, so every callback can already read it.
            Cache.getInstance().set( DefsCache.RivalHistory.RETUREN_REWARDLIST , "return_rewardlist" );
            callBack( this );
        }
    }
}


/// <summary>
/// Raid history row for the rival history list. It is filled the same way as
/// CreateRemunerationNode, but without label prefixes and with the real limit-break count on the
/// thumbnail.
/// </summary>
public class CreateRivalHistoryNode : NodeObject
{
    //サムネイル
    [SerializeField]
    private CreateThumbnailHistoryNode _thumbnail;

    //受注終了時間
    [SerializeField]
    private Text _objEndRaidTime;

    //レイドボス名
    [SerializeField]
    private Text _objRaidBossName;

    //レイドボスレベル
    [SerializeField]
    private Text _objRaidBossLevel;

    //発見者ユーザー名
    [SerializeField]
    private Text _objDiscoveryName;

    //討伐数
    [SerializeField]
    private Text _objResultMessage;

    //MVPユーザー名
    [SerializeField]
    private Text _objMvpUserName;

    public int _raidBattleId { get; private set; }

    public int _discoveryCardId { get; private set; }

    private List<UnityEngine.Events.UnityAction<object>> _actionList = new List<UnityEngine.Events.UnityAction<object>>();

    /// <summary>
    /// Fills texts, the thumbnail and the end time, then adds the callbacks named in the model to
    /// _actionList.
    /// </summary>
    public override void create( object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
    {
        var rivalHistoryModel = obj as CreateRivalHistoryNodeModel;

        _raidBattleId = rivalHistoryModel._raid_battle_id;

        _discoveryCardId = rivalHistoryModel._discovery_card_id;

        _objRaidBossName.text = rivalHistoryModel._raid_boss_name;

        _objRaidBossLevel.text = "Lv." + rivalHistoryModel._raid_boss_level;

        // Discoverer and MVP names are shown without the label prefixes used in
        // CreateRemunerationNode.
        _objDiscoveryName.text = rivalHistoryModel._discovery_name;

        _objResultMessage.text = rivalHistoryModel._result_message.Substring(5);

        _objMvpUserName.text = rivalHistoryModel._mvp_user_name;

   
        //サムネイル生成用のJSONを作成
        var thumbnailJson = new Dictionary<string, System.Object>{
             { DefsJsonKey.Thumbnail.CARD_ID,rivalHistoryModel._discovery_card_id},
             { DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT,rivalHistoryModel._limit_break_cnt}
        };
        // Unlike the reward row, no user card id is supplied, and the model's limit-break count is
        // passed to the thumbnail.
        var userCardJson = new Dictionary<string, System.Object>{
            { DefsJsonKey.Thumbnail.USER_CARD_LIST,thumbnailJson}
        };
        //ノードにセット
        var thumbnailModel = new CreateThumbnailNodeModel();
        thumbnailModel.DeSerialize(userCardJson);
        _thumbnail.create(thumbnailModel, null);

        var localTime = DateTime.Parse(rivalHistoryModel._end_raid_time);

        // Same month/day and 24-hour time format as the reward row.
        _objEndRaidTime.text = localTime.ToString("M/d H:mm");
        if (rivalHistoryModel._actionNameList != null)
        {
            foreach (string action in rivalHistoryModel._actionNameList)
            {
                foreach (var callBack in actionList)
                {
                    if (action == callBack.Method.Name.ToString())
                    {
                        this._actionList.Add(callBack);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Does nothing, so an empty slot keeps whatever it showed before.
    /// </summary>
    public override void createNone()
    {
    }

    /// <summary>
    /// Calls each collected callback with this node; the node is not hooked to a button in this
    /// code.
    /// </summary>
    public void clickEvent()
    {
        foreach( var callBack in _actionList ){
            callBack( this );
        }
    }
}




/// <summary>
/// One raid history record used by both the rival history and reward rows.
/// </summary>
public class CreateRivalHistoryNodeModel : Model
{
    //レイドバトルID
    public int _raid_battle_id { get; private set; }

    //受注終了時間
    public string _end_raid_time { get; private set; }

    //レイドボス名
    public string _raid_boss_name { get; private set; }

    //レイドボスレベル
    public int _raid_boss_level { get; private set; }

    //発見者ユーザー名
    public string _discovery_name { get; private set; }

    //発見カードID
    public int _discovery_card_id { get; private set; }

    //討伐数
    public string _result_message { get; private set; }

    //MVPユーザー名
    public string _mvp_user_name { get; private set; }

    //サムネイル用
    public int _thumbnailImage { get; private set; }

    //発見カードのフラグ
    public bool _discovery_flg { get; private set; }

    //凸数
    public int _limit_break_cnt { get; private set; }

    //クリック後に実行したい関数
    public List<string> _actionNameList { get; private set; }
    /// <summary>
    /// Reads the RivalHistory keys; the action list is read whenever the literal "action" key is
    /// present, with no status check.
    /// </summary>
    public override void DeSerialize(Dictionary<string , object> jsonObj)
    {
        _raid_battle_id = JsonObject.GetIntegerForKey( jsonObj , DefsJsonKey.RivalHistory.RAID_BATTLE_ID );
        _end_raid_time = JsonObject.GetStringForKey( jsonObj , DefsJsonKey.RivalHistory.END_RAID_TIME );
        _raid_boss_name = JsonObject.GetStringForKey( jsonObj , DefsJsonKey.RivalHistory.RAID_BOSS_NAME );
        _raid_boss_level = JsonObject.GetIntegerForKey( jsonObj , DefsJsonKey.RivalHistory.RAID_BOSS_LEVEL );
        _discovery_name = JsonObject.GetStringForKey( jsonObj , DefsJsonKey.RivalHistory.DISCOVERY_NAME );
        _discovery_card_id = JsonObject.GetIntegerForKey( jsonObj , DefsJsonKey.RivalHistory.DISCOVERY_CARD_ID );
        _result_message	= JsonObject.GetStringForKey( jsonObj , DefsJsonKey.RivalHistory.RESULT_MESSAGE );
        _mvp_user_name = JsonObject.GetStringForKey( jsonObj , DefsJsonKey.RivalHistory.MVP_USER_NAME );
        // Reads the same key as _discovery_card_id, so the two fields always hold the same value.
        _thumbnailImage = JsonObject.GetIntegerForKey( jsonObj , DefsJsonKey.RivalHistory.DISCOVERY_CARD_ID );
        _discovery_flg = JsonObject.GetBooleanForKey( jsonObj , DefsJsonKey.RivalHistory.DISCOVERY_FLG );
        _limit_break_cnt = JsonObject.GetIntegerForKey( jsonObj , DefsJsonKey.RivalHistory.DISCOVERY_LIMIT_BREAK_CNT );
        // The value must already be a List<string>; without the key, _actionNameList stays null
        // and no callbacks are added.
        if( jsonObj.ContainsKey( "action" ) ){
            List<string> array = jsonObj[ "action" ] as List<string>;
            this._actionNameList = new List<string>();
            foreach( string obj in array ){
                this._actionNameList.Add( obj );
            }
        }
    }

    /// <summary>
    /// Returns an empty dictionary; nothing is written out.
    /// </summary>
    public override Dictionary<String , System.Object> Serialize()
    {
        Dictionary<String , System.Object> param = new Dictionary<String , System.Object>();
        return param;
    }
}

/// <summary>
/// Character button in the scenario character selection list: it shows the character's name,
/// default card thumbnail and an unread marker.
/// </summary>
public class CreateScenarioCharaButton : NodeObject
{
    //キャラオブジェクト
    [SerializeField]
    private CreateThumbnailScenarioCharaNode _thumbnail;

    //キャラに名前
    [SerializeField]
    private Text _charaName;

    [SerializeField]
    private Button _selectButton;

    //未読数オブジェクト
    [SerializeField]
    private Image _objNewImage;

    //ノードオブジェクト
    [SerializeField]
    private GameObject _objNode;
    
    private List<UnityEngine.Events.UnityAction<object>> _actionList = new List<UnityEngine.Events.UnityAction<object>>();



    public CreateScenarioCharaButtonModel _model { get; private set; }

    /// <summary>
    /// Fills the name and unread marker, builds the thumbnail, collects the matching callbacks and
    /// then binds the click handler.
    /// </summary>
    public override void create(object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
    {
        _model = obj as CreateScenarioCharaButtonModel;

        _charaName.text = _model._charaName;

        // The marker only shows whether something is unread; a count of 3 looks the same as a
        // count of 1.
        if ( this._model._unreadCount > 0) {
            _objNewImage.enabled = true;
        } else {
            _objNewImage.enabled = false;
        }

        //サムネイル生成用のJSONを作成
        var thumbnailJson = new Dictionary<string, System.Object>{
             {DefsJsonKey.Thumbnail.USER_CARD_LIST,1}, 
             {DefsJsonKey.Thumbnail.CARD_ID,  _model._defaultCardId}
        };
        // The inner dictionary sets the user-card-list key to 1 together with the default card id,
        // and is then nested under that same key, which is the layout the thumbnail model reads.
        var userCardJson = new Dictionary<string, System.Object>{
            { DefsJsonKey.Thumbnail.USER_CARD_LIST,thumbnailJson}
        };
        //ノードにセット
        var thumbnailModel = new CreateThumbnailNodeModel();
        thumbnailModel.DeSerialize(userCardJson);
        _thumbnail.create(thumbnailModel, null);

        // Callbacks are added to _actionList without clearing it first.
        if ( _model._actionNameList != null ) {
            foreach (string action in _model._actionNameList)
            {
                foreach (var callBack in actionList)
                {
                    if (action == callBack.Method.Name.ToString())
                    {
                        this._actionList.Add(callBack);
                        break;
                    }
                }
            }
        }

        // A new event object replaces the old one, so the button has exactly one listener bound
        // here.
        var onClick = new Button.ButtonClickedEvent();
        onClick.AddListener(clickEvent);
        this._selectButton.onClick = onClick;
    }

    /// <summary>
    /// Hides the node for empty slots.
    /// </summary>
    public override void createNone()
    {
        _objNode.SetActive(false);
    }

    /// <summary>
    /// Passes this button, so the callback can read _model to find out which character was picked.
    /// </summary>
    private void clickEvent()
    {
        foreach (var callBack in this._actionList)
        {
            callBack(this);
        }
    }  
}

/// <summary>
/// One entry in the character selection list.
/// </summary>
public class CreateScenarioCharaButtonModel : Model
{
    public int _id { get; private set; }
    public string _charaName { get; private set; }
    public string _charaNameDetail { get; private set; }
    public int _defaultCardId { get; private set; }
    public int _unreadCount { get; private set; }

    //クリック後に実行したい関数
    public List<string> _actionNameList { get; private set; }
    /// <summary>
    /// _charaNameDetail is not set here and stays null.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        _id = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Scenario.characterSelect.CHARACTER_ID);
        _charaName = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Scenario.characterSelect.CHARACTER_NAME);
        _unreadCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Scenario.characterSelect.UNREAD_COUNT);
		_defaultCardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Scenario.characterSelect.DEFAULT_CARD_ID);
		// Reads the literal "action" key, which must hold a List<string>; without it,
		// _actionNameList stays null.
		if( jsonObj.ContainsKey( "action" ) ){
			List<string> array = jsonObj[ "action" ] as List<string>;
			this._actionNameList = new List<string>();
			foreach( string obj in array ){
				this._actionNameList.Add( obj );
			}
		}
    }

    /// <summary>
    /// Returns an empty dictionary and only writes a log line.
    /// </summary>
    public override Dictionary<string, object> Serialize()
    {
        Dictionary<string, System.Object> param = new Dictionary<string, System.Object>();
        Lg.d("現在使われておりません");
        return param;
    }
}
