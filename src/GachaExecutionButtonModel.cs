/*
 * Describes one draw button. It is built with its group id, category and screen position, then
 * filled by DeSerialize, which also marks box draws by the presence of the box reset key. Its
 * read-only properties turn those values and the inherited draw data into the texts, color tag,
 * item image id and position flags that GachaExecutionButtonView and GachaResources read. Box
 * draws blank the normal title and name and show only the reset title.
 */
using System.Collections.Generic;

/// <summary>
/// ガチャを引くボタンに関するクラス
/// </summary>
public class GachaExecutionButtonModel : GachaDetailInfo
{
    #region プロパティ

    /// <summary>
    /// ガチャにおけるピックアップ対象アイテムIDのカテゴリ
    /// </summary>
    public Torrenia.Fc.Constants.Gacha.Category _category { get; private set; }

    /// <summary>
    /// ガチャで使用するアイテム名
    /// </summary>
    public string _useItemName { get; private set; }

    /// <summary>
    /// ガチャボタンタイトル
    /// </summary>
    public string _gachaBtnTitle
    {
        get { return _isBox ? string.Empty : base._gachaBtnTitle; }
    }

    /// <summary>
    /// ガチャボタンタイトル（ボックスガチャ用）
    /// </summary>
    public string _gachaBtnBoxTitle
    {
        get { return _isBox ? "リセット" : string.Empty; }
    }

    /// <summary>
    /// ガチャボタン名
    /// </summary>
    public string _gachaBtnName
    {
        get {
            // #009cff is the default, and only WALLET draws change it: to #ff5aaf when _isWallet
            // holds, otherwise to #ff8a01 when _isSet holds.
            string gachaBtnNameText = "#009cff";
            // カテゴリがウォレットガチャのみ以下を設定
            if(_category == Torrenia.Fc.Constants.Gacha.Category.WALLET){
                if(_isWallet){
                    gachaBtnNameText = "#ff5aaf";
                } else if(_isSet) {
                    gachaBtnNameText = "#ff8a01";
                }
            }
            // The name is wrapped in a rich text color tag, so with #ff5aaf a base name N becomes
            // <color='#ff5aaf'>N</color>.
            return _isBox ? string.Empty : "<color='" + gachaBtnNameText +"'>" + base._gachaBtnName + "</color>";
        }
    }

    /// <summary>
    /// ガチャの数え方
    /// </summary>
    public string _countName {
        // WALLET draws use the wallet count word, and every other category uses the gacha point
        // count word.
        get { return _category == Torrenia.Fc.Constants.Gacha.Category.WALLET ? DefsStr.ConceptName.WALLER_ITEM_COUNT_NAME : DefsStr.ConceptName.GACHA_POINT_COUNT_NAME; }
    }

    /// <summary>
    /// アイテム画像のID
    /// </summary>
    public ItemModel.ItemId _itemImageId {
        get {
            return Torrenia.Fc.Gacha.Common.getItemIdFromCategory(_category);
        }
    }

    /// <summary>
    /// ガチャのボタンの表示位置
    /// </summary>
    private Torrenia.Fc.Constants.Gacha.ExecutionButtonPosition _position;

    /// <summary>
    /// Each of the four position flags compares the one stored position, so at most one of them is
    /// true.
    /// </summary>
    public bool _isUpperLeft { get { return checkPosition(Torrenia.Fc.Constants.Gacha.ExecutionButtonPosition.UpperLeft); } }

    /// <summary>
    /// 右上に表示するかどうか
    /// </summary>
    public bool _isUpperRight { get { return checkPosition(Torrenia.Fc.Constants.Gacha.ExecutionButtonPosition.UpperRight); } }

    /// <summary>
    /// 左下に表示するかどうか
    /// </summary>
    public bool _isLowerLeft { get { return checkPosition(Torrenia.Fc.Constants.Gacha.ExecutionButtonPosition.LowerLeft); } }

    /// <summary>
    /// 右下に表示するかどうか
    /// </summary>
    public bool _isLowerRight { get { return checkPosition(Torrenia.Fc.Constants.Gacha.ExecutionButtonPosition.LowerRight); } }

    /// <summary>
    /// 引換完了した時に表示するかどうか
    /// </summary>
    public bool _isOffViewDrawingEnd { get {return _category == Torrenia.Fc.Constants.Gacha.Category.POINT || _category == Torrenia.Fc.Constants.Gacha.Category.TICKET; } }

    /// <summary>
    /// ガチャグループID
    /// </summary>
    public int _gachaGroupId { get; private set; }

    /// <summary>
    /// ボックスガチャかどうか
    /// </summary>
    public bool _isBox { get; private set; }

    #endregion

    #region Serialize/DeSerialize

    /// <summary>
    /// Category and position are fixed here and have no setter; the inherited draw data arrives
    /// only later, through DeSerialize.
    /// </summary>
    public GachaExecutionButtonModel(int gachaGroupId, Torrenia.Fc.Constants.Gacha.Category category, Torrenia.Fc.Constants.Gacha.ExecutionButtonPosition position)
    {
        _gachaGroupId = gachaGroupId;
        _category = category;
        _position = position;
    }

    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        base.DeSerialize(jsonObj);
        // Only the presence of the key counts and its value is not read, so a key holding false
        // still marks a box draw.
        _isBox = jsonObj.ContainsKey(DefsJsonKey.GachaDetailList.GachaList.GachaInfo.DetailList.IS_BOX_RESET);
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }

    #endregion

    private bool checkPosition(Torrenia.Fc.Constants.Gacha.ExecutionButtonPosition targetPosition)
    {
        return _position == targetPosition ? true : false;
    }
}
