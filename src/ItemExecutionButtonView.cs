/*
 * Draws an item-use button from an ItemExecutionButtonModel and runs the model's actions when it
 * is clicked. create stores the model, sets the label, and shows a grey, non-interactive button
 * when the model reports it is off. It also resolves the model's action names into callbacks from
 * the list it is given.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Torrenia;

/// <summary>
/// アイテム実行ボタンのビュークラス.
/// </summary>
public class ItemExecutionButtonView : NodeObject
{
    [SerializeField]
    private Button _button;
    [SerializeField]
    private Image _image;
    [SerializeField]
    private Text _text;

    public ItemExecutionButtonModel _model { get; private set; }

    private List<UnityEngine.Events.UnityAction<object>> _actionList = new List<UnityEngine.Events.UnityAction<object>>();

    public override void create(object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
    {
        ItemExecutionButtonModel parseObj = obj as ItemExecutionButtonModel;
        _model = parseObj;
        if (parseObj != null)
        {
            // The label and sprite are updated only while this object is active, but the actions
            // are resolved either way.
            if (base.gameObject.activeSelf)
            {
                _text.text = parseObj._numText;
                if (!parseObj._isOnButton)
                {
                    _button.interactable = false;
                    Sprite[] spriteArray = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
                    _image.sprite = Array.Find(spriteArray, sprite =>
                    {
                        return sprite.name.Equals(DefsClient.CommonSpriteNames.BTN_SS_GREY);
                    });
                }
            }
            _actionList = getUnityActionList(parseObj._actionNameList, actionList);
        }
    }

    public override void createNone()
    {
    }

    /// <summary>
    /// ClickEvent
    /// </summary>
    public void clickEvent()
    {
        foreach (UnityEngine.Events.UnityAction<object> action in _actionList)
        {
            // Each resolved action runs in list order and receives this view as its argument, so
            // it can read _model.
            action(this);
        }
    }
}
