/*
 * Builds a support player row for a battle from a CreateUserBattleSupportNodeModel. create shows
 * the player's name and level and picks a friend or supporter icon from the common sprite atlas.
 * It then wraps the card fields in a thumbnail model so the embedded thumbnail node renders the
 * card. The speed, attack, defense, technique and evade texts are read back from that thumbnail,
 * so they rely on it having been created first. Caller delegates are kept by method name, and the
 * button click runs them with this node.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CreateUserBattleSupportNode : NodeObject
{
    // ユーザーID
    public int _mid {get; private set;}

    [SerializeField]
    Button _button = null;

    [SerializeField]
    Text _supportName = null;

    [SerializeField]
    Text _cardName = null;

    [SerializeField]
    Text _level = null;

    [SerializeField]
    Text _speed = null;

    [SerializeField]
    Text _attack = null;

    [SerializeField]
    Text _defense = null;

    [SerializeField]
    Text _technique = null;

    [SerializeField]
    Text _evade = null;

    [SerializeField]
    CreateThumbnailOthersPlayerNode _thumbnail = null;

    [SerializeField]
    Text _skillName = null;

    [SerializeField]
    Text _skillEffect = null;

    [SerializeField]
    Image _friendIcon = null;

    [SerializeField]
    GameObject _nodeObject = null;

    /// <summary>
    /// Delegates chosen in create; clickEvent calls them in order, passing this node.
    /// </summary>
    List<UnityAction<object>> _actionList = new List<UnityAction<object>>();

    // サムネイルに送るためのカード情報
    public Dictionary<string, object> _card {get; private set;}

    // ノードのモデル
    public CreateUserBattleSupportNodeModel _model {get; private set;}


    /// <summary>
    /// ノードを作成します。
    /// </summary>
    public override void create(object obj, List<UnityAction<object>> actionList)
    {
        // Loads every sprite under the common atlas path on each create; the icon lookups search
        // this array by name, and Array.Find returns null when no sprite has that name.
        Sprite[] spriteArray = Resources.LoadAll<UnityEngine.Sprite>(DefsClient.AtlasPaths.COMMON_PATH);

        _model = obj as CreateUserBattleSupportNodeModel;
        _mid = _model._mid;
        
        _supportName.text = _model._name;
        _level.text = _model._level.ToString();

        if(_model._isFriend){
            _friendIcon.sprite = Array.Find(spriteArray, sprite => sprite.name.Equals(DefsClient.CommonSpriteNames.ICON_FRIEND));
        }else{
            _friendIcon.sprite = Array.Find(spriteArray, sprite => sprite.name.Equals(DefsClient.CommonSpriteNames.ICON_SUPPORTER));
        }
        
        // Card id, user card id, card level and limit break count, nested under the user card list
        // key, form the dictionary given to CreateThumbnailNodeModel.DeSerialize.
        var cardStatus = new Dictionary<string, object>()
        {
            {DefsJsonKey.Thumbnail.CARD_ID,_model._cardId},
            {DefsJsonKey.Thumbnail.USER_CARD_ID,_model._userCardId},
            {DefsJsonKey.Thumbnail.LEVEL,_model._cardLevel},
            {DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT, _model._limitBreakCount},
        }as Dictionary<string,object>;

        var thumbnailNodeModelJson = new Dictionary<string, object>()
        {
            {DefsJsonKey.Thumbnail.USER_CARD_LIST,cardStatus},

        }as Dictionary<string,object>;

        CreateThumbnailNodeModel thumbnailNodeModel = new CreateThumbnailNodeModel();

        // json→モデルデータに変換
        thumbnailNodeModel.DeSerialize(thumbnailNodeModelJson);

        //サムネ生成
        _thumbnail.create(thumbnailNodeModel, null);

        // A null or empty card name, skill name or skill effect shows "---" instead of a blank.
        if(string.IsNullOrEmpty(_model._cardName))
        {
            _cardName.text = "---";
        }
        else
        {
            _cardName.text = _model._cardName;
        }
        

        if(string.IsNullOrEmpty(_model._skillName))
        {
            _skillName.text = "---";
        }
        else
        {
            _skillName.text = _model._skillName;
        }

        if(string.IsNullOrEmpty(_model._skillEffect))
        {
            _skillEffect.text = "---";
        }
        else
        {
            _skillEffect.text = _model._skillEffect;
        }

        // These stats come from the thumbnail, not from the support model, so these lines must
        // stay after _thumbnail.create.
        _speed.text = _thumbnail.getStatus(ThumbnailSortType.Speed).ToString();
        _attack.text = _thumbnail.getStatus(ThumbnailSortType.Attack).ToString();
        _defense.text = _thumbnail.getStatus(ThumbnailSortType.Defense).ToString();
        _technique.text = _thumbnail.getStatusText(ThumbnailTextType.TechniqueText);
        _evade.text = _thumbnail.getStatusText(ThumbnailTextType.EvadeText);

        // アクションリストの作成
        if(_model._actionNameList != null)
        {
            foreach(string actionName in _model._actionNameList)
            {
                foreach (UnityAction<object> action in actionList)
                {
                    // Matches by method name and keeps the first hit; a name with no matching
                    // delegate adds nothing.
                    if (actionName == action.Method.Name.ToString())
                    {
                        this._actionList.Add(action);
                        break;
                    }
                }
            }
        }

        // クリック処理
        Button.ButtonClickedEvent e = new Button.ButtonClickedEvent();
        e.AddListener (clickEvent);
        _button.onClick = e;
    }

    /// <summary>
    /// 画像なしの場合のノード
    /// </summary>
    public override void createNone()
    {
        _nodeObject.SetActive(false);
    }

    /// <summary>
    /// クリックイベント
    /// </summary>
    void clickEvent()
    {
        foreach (UnityAction<object> action in _actionList)
        {
            action(this);
        }
        return;
    }
}
