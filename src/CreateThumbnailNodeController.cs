/*
 * Holds the behaviour of one thumbnail node. It turns the action names listed in the model into
 * callbacks, runs them on click or long press, and gives static helpers for status text, rarity
 * buckets and parameter values. The constructor keeps the view and model, then matches each name
 * list from the model against the supplied actions. This fills four lists: normal click, protected
 * click, normal long press and protected long press. clickEvent and longPressEvent pick a list
 * from the protection flag handed in by the view and call each action in it with the view. A
 * static label table, built once in the static constructor, backs the status text lookups.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;


public class CreateThumbnailNodeController
{
    private CreateThumbnailNodeModel _model;
    private CreateThumbnailNode _view;
    private List<UnityAction<object>> _clickActionList;
    private List<UnityAction<object>> _longPressActionList;
    private List<UnityAction<object>> _protectionClickActionList;
    private List<UnityAction<object>> _protectionLongPressActionList;

    /// <summary>
    /// Label for each sort type; a type missing from it gets the fallback text in both
    /// getStatusText overloads.
    /// </summary>
    private static readonly Dictionary<ThumbnailSortType, string> _sortTextList;

    public CreateThumbnailNodeController(CreateThumbnailNode view, CreateThumbnailNodeModel model, List<UnityAction<object>> actionList)
    {
        if (model != null)
        {
            _model = model;
        }
        else
        {
            Lg.d("Modelが存在しません。");
        }
        if (view != null)
        {
            _view = view;
        }
        else
        {
            Lg.d("Viewが存在しません。");
        }

        // The four lists are created before setActionList, so they are empty rather than null even
        // when no actions are supplied.
        _clickActionList = new List<UnityAction<object>>();
        _longPressActionList = new List<UnityAction<object>>();
        _protectionClickActionList = new List<UnityAction<object>>();
        _protectionLongPressActionList = new List<UnityAction<object>>();

        this.setActionList(actionList);
    }

    static CreateThumbnailNodeController()
    {
        Dictionary<ThumbnailSortType, string> list = new Dictionary<ThumbnailSortType, string>();
        list.Add(ThumbnailSortType.CardId, "No.");
        list.Add(ThumbnailSortType.Hp, "Hp");
        list.Add(ThumbnailSortType.Attack, "攻撃");
        list.Add(ThumbnailSortType.Speed, "スピード");
        list.Add(ThumbnailSortType.Technique, "テクニック");
        list.Add(ThumbnailSortType.Evade, "回避");
        list.Add(ThumbnailSortType.Cost, "コスト");
        list.Add(ThumbnailSortType.Rarity, "レア度");
        list.Add(ThumbnailSortType.Level, "Lv");
        list.Add(ThumbnailSortType.Element, "属性");
        list.Add(ThumbnailSortType.LimitBreak, "限界突破");
        list.Add(ThumbnailSortType.DearDegree, "親愛度");
        list.Add(ThumbnailSortType.UserCardId, "入手順");
        list.Add(ThumbnailSortType.Defense, "防御");
        list.Add(ThumbnailSortType.Recovery, "回復");

        _sortTextList = list;
    }

    // コストが現在の上限を超えていないか
    public bool isCostOverProtection(int value)
    {

        // Strictly greater: a cost equal to the limit is not protected.
        return _model.getThumbnailStatus(ThumbnailStatus.Cost) > value;
    }

    /// <summary>
    /// For each name in a model list, the first action whose target method name matches is added.
    /// Names with no match are skipped, the result follows the model's name order, and a name
    /// listed twice adds its action twice.
    /// </summary>
    private void setActionList(List<UnityAction<object>> actionList)
    {
        if (actionList == null)
        {
            return;
        }

        // クリック
        if (_model._actionClickNameList != null)
        {
            foreach (string modelActionName in _model._actionClickNameList)
            {
                foreach (UnityAction<object> action in actionList)
                {
                    if (modelActionName == action.Method.Name.ToString())
                    {
                        _clickActionList.Add(action);
                        break;
                    }
                }
            }
        }

        // プロテクトしている時のクリック
        if (_model._actionProtectionClickNameList != null)
        {
            foreach (string modelActionName in _model._actionProtectionClickNameList)
            {
                foreach (UnityAction<object> action in actionList)
                {
                    if (modelActionName == action.Method.Name.ToString())
                    {
                        _protectionClickActionList.Add(action);
                        break;
                    }
                }
            }
        }
        
        // 長押し
        if (_model._actionLongPressNameList != null)
        {
            foreach (string modelActionName in _model._actionLongPressNameList)
            {
                foreach (UnityAction<object> action in actionList)
                {
                    if (modelActionName == action.Method.Name.ToString())
                    {
                        _longPressActionList.Add(action);
                        break;
                    }
                }
            }
        }

        // プロテクトしている時の長押し
        if (_model._actionProtectionLongPressNameList != null)
        {
            foreach (string modelActionName in _model._actionProtectionLongPressNameList)
            {
                foreach (UnityAction<object> action in actionList)
                {
                    if (modelActionName == action.Method.Name.ToString())
                    {
                        _protectionLongPressActionList.Add(action);
                        break;
                    }
                }
            }
        }
    }

    public void clickEvent(bool isProtection)
    {
        // Clicks do something only when the model's GetFlg is set; longPressEvent has no such
        // check.
        if (_model.getThumbnailFlg(ThumbnailFlg.GetFlg))
        {
            if( isProtection )
            {
                foreach( UnityAction<object> action in _protectionClickActionList )
                {
                    // Each action receives the view that was tapped as its argument.
                    action( _view );
                }
            }
            else
            {
                foreach (UnityAction<object> action in _clickActionList)
                {
                    action(_view);
                }
            }
        }
    }

    public void longPressEvent(bool isProtection)
    {
        if (isProtection)
        {
            foreach (UnityAction<object> action in _protectionLongPressActionList)
            {
                action(_view);
            }
        }
        else
        {
            foreach (UnityAction<object> action in _longPressActionList)
            {
                action(_view);
            }
        }
    }

    public static string getStatusText(CreateThumbnailNodeModel model, ThumbnailSortType type)
    {
        // Rarity, Technique and Evade are all in _sortTextList, so their ContainsKey checks pass;
        // the fallback text matters only in the last branch, for types not in the table.
        if (type == ThumbnailSortType.Rarity)
        {
            // Rarity is bucketed with getRarity and shown as the name of the matching CardRarity
            // value.
            return _sortTextList.ContainsKey(type) ? ((CardRarity)Enum.ToObject(typeof(CardRarity), model.getRarity())).ToString() : "項目なし";
        }
        else if (type == ThumbnailSortType.Technique || type == ThumbnailSortType.Evade)
        {
            // Technique and Evade are shown as text from the model, not as numbers.
            ThumbnailTextType tType = type == ThumbnailSortType.Technique ? ThumbnailTextType.TechniqueText : ThumbnailTextType.EvadeText;
            return _sortTextList.ContainsKey(type) ? model.getSortStatusText(tType) : "項目なし";
        }
        else if (type == ThumbnailSortType.Element || type == ThumbnailSortType.UserCardId)
        {
            // Element and UserCardId show no text.
            return string.Empty;
        }
        else
        {
            // Other types show the model's numeric sort value, e.g. a Level of 25 becomes "25".
            return _sortTextList.ContainsKey(type) ? model.getSortStatus(type).ToString() : "項目なし";
        }
    }

    /// <summary>
    /// Returns the label for a sort type, not a card's value.
    /// </summary>
    public static string getStatusText(ThumbnailSortType type)
    {
        return _sortTextList.ContainsKey(type) ? _sortTextList[type] : "項目なし";
    }

    /// <summary>
    /// Rounds a raw rarity up to the next multiple of ten, up to 50; 90 and above give 90, and 51
    /// to 89 give 0. For example, 35 gives 40, 10 gives 10, 11 gives 20, 0 or a negative value
    /// gives 10, and 60 gives 0.
    /// </summary>
    public static int getRarity(int rarity)
    {
        if (rarity <= 10)
        {
            return 10;
        }
        else if (rarity <= 20)
        {
            return 20;
        }
        else if (rarity <= 30)
        {
            return 30;
        }
        else if (rarity <= 40)
        {
            return 40;
        }
        else if (rarity <= 50)
        {
            return 50;
        }
        else if (rarity >= 90)
        {
            return 90;
        }
        return 0;
    }

    #region パラメータの算出処理

    // カードのレベルによるパラメータの算出
    public static int calculationParam(int maxLevel, int level, int paramDefault, int paramMax, int paramTrend)
    {
        // The trend looked up from paramTrend is wrapped with the default and maximum values
        // before CardMasterModel does the level calculation.
        CardMasterModel.CardParameter cp = new CardMasterModel.CardParameter(paramDefault, paramMax, CardTrend.getTrend(paramTrend));
        // 限界突破は常に0を渡す
        return CardMasterModel.calculateParameter(cp, maxLevel, level, 0, 0);
    }

    /// <summary>
    /// Adds a fixed step per rise: 100 with 5 per rise and 3 rises gives 115.
    /// </summary>
    public static int calculationRisingParam(int value, int risingValue, int risingCount)
    {
        return value + (risingValue * risingCount);
    }

    /// <summary>
    /// Walks the table in its enumeration order, keeping the last value seen, and stops at the
    /// first entry whose key is above value. It returns that entry's letter; if value reaches every
    /// key it returns the last entry's letter, and for an empty table it returns an empty string.
    /// </summary>
    public static string getParamAlphabet(int value)
    {
        string returnStr = string.Empty;

        foreach (KeyValuePair<int, string> pair in Defs.cardParamAlphabetFromMaxValue)
        {
            returnStr = pair.Value;
            if (value < pair.Key)
            {
                break;
            }
        }

        return returnStr;
    }

    #endregion
}
