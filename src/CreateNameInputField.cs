/*
 * Builds a name entry field from a CreateNameInputFieldModel and, each time editing ends, stores
 * the entered string in _text and calls every action the model selected by name. Each action gets
 * this component as its argument, so a handler can read _text. create must run first, because it
 * both chooses the actions and subscribes the end-of-edit handler.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Torrenia.Fc;
using UnityEngine.Events;

public class CreateNameInputField : NodeObject
{
    #region EDITOR
    [SerializeField]
    Text _objInputFieldText;

    [SerializeField]
    InputField _objInputField;

    [SerializeField]
    GameObject _objNode;
    #endregion

    //テキストを返す
    public string _text { get; private set; }

    /// <summary>
    /// Filled by create and run in that order by onEndEditEvent.
    /// </summary>
    List<UnityAction<object>> _actionList = new List<UnityAction<object>>();
    public override void create(object obj, System.Collections.Generic.List<UnityAction<object>> actionList)
    {
        //処理
        CreateNameInputFieldModel model = obj as CreateNameInputFieldModel;
        //モデルのキー情報から、リスト上のユニットアクションを取得する
        if (model._actionNameList != null)
        {
            // An action matches when its delegate's method name equals the listed name; the inner
            // break keeps only the first match for each listed name.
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
        _objInputField.onEndEdit.AddListener(onEndEditEvent);
    }
    public override void createNone()
    {
        // Hides the whole node instead of filling it.
        _objNode.SetActive(false);
    }

    //文字が確定したら文字列を持たせる
    void onEndEditEvent(string changeText)
    {
        //とりあえず文字列を持たせる
        _text = changeText;
        //アクション実行
        foreach (var action in _actionList)
        {
            action(this);
        }
    }


}
