/*
 * Builds a text button for a notice detail entry: create copies the text, detail id and category
 * from a CreateNoticeDetailButtonModel, picks the actions the model names, and installs a fresh
 * click event. A click runs those actions in order with this component as the argument, so
 * handlers can read _detailId and _category.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Torrenia.Fc;
using UnityEngine.Events;

public class CreateNoticeDetailButton : NodeObject
{
    #region EDITOR
    [SerializeField]
    Text _text;

    [SerializeField]
    Button _button;

    [SerializeField]
    GameObject _nodeObject;
    #endregion

    public int _detailId { get; private set; }
    public string _category { get; private set; }

    List<UnityAction<object>> _actionList = new List<UnityAction<object>>();

    public override void create(object obj, System.Collections.Generic.List<UnityAction<object>> actionList)
    {
        //文字列
        CreateNoticeDetailButtonModel model = obj as CreateNoticeDetailButtonModel;
        _text.text = model._text;

        _detailId = model._detailId;

        _category = model._category;

        // Cleared here so that calling create again on a reused node does not keep actions chosen
        // for the previous model.
        _actionList.Clear();

        //モデルのキー情報から、リスト上のユニットアクションを取得する
        if (model._actionNameList != null)
        {
            foreach (var actionName in model._actionNameList)
            {
                foreach (var action in actionList)
                {
                    //同じメソッド名があったらリストに追加する。
                    if (actionName == action.Method.Name.ToString())
                    {
                        _actionList.Add(action);
                        break;
                    }
                }
            }
        }

        // Assigning a new event object replaces any listeners already on onClick rather than
        // adding to them.
        Button.ButtonClickedEvent clickEvent = new Button.ButtonClickedEvent();
        clickEvent.AddListener(this.clickEvent);
        _button.onClick = clickEvent;
    }
    public override void createNone()
    {
        _nodeObject.SetActive(false);
    }

    void clickEvent()
    {
        foreach (var action in _actionList)
        {
            action(this);
        }
    }
}
