/*
 * Shows a data takeover input field whose title comes from its model. On each create call, it
 * keeps those supplied callbacks whose method names match names in the model's action list. When
 * editing ends, the entered text is stored on the node and every kept callback is invoked with the
 * node itself as the argument.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class CreateDataTakeoverInputField : NodeObject
{
    #region General
    public string _text { get; private set; }
    #endregion

    #region SerializeField
    [SerializeField]
    private InputField _objInputField;
    [SerializeField]
    private Text _objInputFieldText;
    [SerializeField]
    private Text _objTitleText;
    [SerializeField]
    private GameObject _objNode;
    #endregion

    #region Privete Field
    /// <summary>
    /// Callbacks kept by create, in the order of the model's action names.
    /// </summary>
    private List<UnityAction<object>> _actionList = new List<UnityAction<object>>();
    #endregion

    #region Public Method

    /// <summary>
    /// データ引き継ぎ入力欄の情報生成
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="actionList"></param>
    public override void create(object obj, List<UnityAction<object>> actionList)
    {
        CreateDataTakeoverInputFieldModel model = obj as CreateDataTakeoverInputFieldModel;
        _objTitleText.text = model._title;
        _objTitleText.color = Defs.DEFAULT_FONT_COLOR;

        if (model._actionNameList != null)
        {
            foreach (string actionName in model._actionNameList)
            {
                foreach (UnityAction<object> action in actionList)
                {
                    // For each action name, only the first callback with a matching method name is
                    // taken; names with no match add nothing.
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

    /// <summary>
    /// 何も実行しない用
    /// </summary>
    public override void createNone()
    {
        _objNode.SetActive(false);
    }
    #endregion

    #region EventCallBack

    /// <summary>
    /// _text is set before the callbacks run, so each callback can read the entered text from the
    /// node passed to it.
    /// </summary>
    private void onEndEditEvent(string changeText)
    {
        _text = changeText;
        foreach (UnityAction<object> action in _actionList)
        {
            action(this);
        }
    }
    #endregion

}
