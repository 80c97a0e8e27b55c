/*
 * Holds what an item-use button shows: how many of the item the player has, how many one press
 * uses, and the names of its click actions. It fills those values from a dictionary built by
 * createJsonObjData, and Serialize rebuilds the same shape. _isOnButton decides whether the button
 * can be pressed, and _numText builds the label, greyed out when the button is off. The single and
 * multi entry points differ only in the use count and in setting _isMulti.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// アイテム実行ボタンのモデルクラス
/// </summary>
public class ItemExecutionButtonModel : ItemModel
{
    private bool _IsMulti;
    private readonly int EXECUTION_SINGLE_NUM = 1;

    public ItemExecutionButtonModel(Category category, SubCategory subCategory, int itemId)
    {
        _category = category;
        _subCategory = subCategory;
        _itemId = itemId;

    }

    public Category _category { get; private set; }

    public SubCategory _subCategory { get; private set; }

    public int _itemId { get; private set; }

    /// <summary>
    /// 所持数を取得
    /// </summary>
    public int _playerNum { get; private set; }

    /// <summary>
    /// 実行数を取得
    /// </summary>
    public int _executionNum { get; private set; }

    /// <summary>
    /// アクション名の取得
    /// </summary>
    public List<string> _actionNameList { get; private set; }

    /// <summary>
    /// 使うテキストの取得
    /// </summary>
    public string _numText
    {
        get
        {
            // A use count of 0 or 1 shows "使う". Any larger count shows "まとめて使う".
            string useText = _executionNum <= 1 ? "使う" : "まとめて使う";
            // When the button is off, the label is wrapped in a rich-text colour tag so that it
            // appears grey.
            return _isOnButton ? useText : "<color='" + Defs.FONT_COLOR_CODE_GRAY_ON_BTN + "'>" + useText + "</color>";
        }
    }

    /// <summary>
    /// 複数実行か
    /// </summary>
    public bool _isMulti
    {
        get { return _IsMulti; }
        set { _IsMulti = value; }
    }

    /// <summary>
    /// ボタンがON状態か
    /// </summary>
    public bool _isOnButton
    {
        get
        {
            // The button is on only if the player has enough items. For example, owning 3 with a
            // use count of 5 turns it off.
            var isOnButton = _executionNum <= _playerNum ? true : false;
            // Recovery items are also turned off when the player's current point is already at or
            // above its maximum.
            if (isOnButton && Enum.IsDefined(typeof(RecoveryItemId), _itemId))
            {
                if (ItemModel.getPlayerMaxPoint(_itemId, _subCategory) <= ItemModel.getPlayerPoint(_itemId, _subCategory))
                {
                    //回復可能なパラメータが最大値に達していたらボタンを押せなくする
                    isOnButton = false;
                }
            }
            return isOnButton;
        }
    }

    /// <summary>
    /// JsonからModelを作成する(1個実行用)
    /// </summary>
    public void DeSerializeBySingle(List<string> actionNameList, int playerNum)
    {
        // A single use always sets the use count to 1.
        DeSerialize(createJsonObjData(actionNameList, playerNum, EXECUTION_SINGLE_NUM));
    }

    /// <summary>
    /// JsonからModelを作成する(複数実行用)
    /// </summary>
    public void DeSerializeByMulti(List<string> actionNameList, int playerNum, int executionNum)
    {
        _isMulti = true;
        DeSerialize(createJsonObjData(actionNameList, playerNum, executionNum));
    }

    /// <summary>
    /// JosnからModelを作成する
    /// </summary>
    /// <param name="jsonObj"></param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // A null dictionary leaves every value as it was.
        if (jsonObj != null)
        {
            _actionNameList = JsonObject.GetListStringJsonDicForKey(jsonObj, DefsJsonKey.BannerItem.Button.ACTION_NAME_LIST);
            _playerNum = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.BannerItem.Button.PLAYER_NUM);
            _executionNum = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.BannerItem.Button.EXECUTION_NUM);
        }
    }

    /// <summary>
    /// Modelの情報からJsonをシリアライズする
    /// </summary>
    /// <returns></returns>
    public override Dictionary<string, object> Serialize()
    {
        return createJsonObjData(_actionNameList, _playerNum, _executionNum);
    }

    /// <summary>
    /// Json用のボディを生成
    /// </summary>
    private Dictionary<string, object> createJsonObjData(List<string> actionNameList, int playerNum = 0, int executionNum = 0)
    {
        var actionNameJsonList = new List<object>();
        // actionNameList must not be null, because the foreach would throw on null.
        foreach (string actionName in actionNameList)
        {
            actionNameJsonList.Add(actionName);
        }
        var jsonObject = new Dictionary<string, object>()
        {
            { DefsJsonKey.BannerItem.Button.ACTION_NAME_LIST, actionNameJsonList},
            { DefsJsonKey.BannerItem.Button.PLAYER_NUM, playerNum},
            { DefsJsonKey.BannerItem.Button.EXECUTION_NUM, executionNum}
        };
        return jsonObject;
    }
}
