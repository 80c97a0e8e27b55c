/*
 * Builds the headline row of a notice detail screen: create shows the model's title, keeps the
 * actions whose method names the model lists, and replaces the button's click event so that a
 * click runs them with this component as the argument.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Torrenia.Fc;
using UnityEngine.Events;
//詳細画面のヘッドラインを作成
public class CreateNoticeDetailHeadline : NodeObject
{
    #region EDITOR
    [SerializeField]
    Text _title;

    [SerializeField]
    Button _objButton;

    [SerializeField]
    GameObject _objNode;
    #endregion

    /// <summary>
    /// Run in the order create added them each time the headline button is clicked.
    /// </summary>
    List<UnityAction<object>> _actionList = new List<UnityAction<object>>();

    public override void create(object obj, List<UnityAction<object>> actionList)
    {
        CreateNoticeDetailHeadlineModel model = obj as CreateNoticeDetailHeadlineModel;
        _title.text = model._title;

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

        // A new event object drops any listener set in the editor or by an earlier create.
        Button.ButtonClickedEvent clickEvent = new Button.ButtonClickedEvent();
        clickEvent.AddListener(this.clickEvent);
        _objButton.onClick = clickEvent;

    }
    public override void createNone()
    {
        _objNode.SetActive(false);
    }
    void clickEvent()
    {
        foreach (var action in _actionList)
        {
            action(this);
        }
    }
}
