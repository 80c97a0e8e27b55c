/*
 * Sets up a friend button from its model: label text, the scene to move to, and a count text that
 * toggles a friend badge. On create, it keeps the supplied callbacks whose method names match the
 * model's action names. A click invokes each kept callback with the button itself as the argument.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
public class CreateFriendButton : NodeObject
{
    #region General
    /// <summary>
    /// Exposed so that callbacks receiving this button can read which scene to open.
    /// </summary>
    public SceneManager.Scenes _nextScene { get; private set; }
    #endregion

    #region SerializeField
    [SerializeField]
    private UnityEngine.UI.Image _bgImage;
    [SerializeField]
    private UnityEngine.UI.Text _buttonText;

    [SerializeField]
    private ButtonEventController _button;

    [SerializeField]
    private GameObject _objFriend;

    [SerializeField]
    private Text _friendText;
    #endregion

    #region Privete Field
    private List<UnityAction<object>> _actionList = new List<UnityAction<object>>();
    #endregion

    #region Public Method

    /// <summary>
    /// フレンド申請ボタンの情報生成
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="actionList"></param>
    public override void create(object obj, List<UnityAction<object>> actionList)
    {
        //必要な情報だけを抽出して、それを他へ渡す。
        CreateFriendButtonModel model = obj as CreateFriendButtonModel;
        _buttonText.text = model._text;
        _nextScene = model._nextScene;
        _friendText.text = model._friendText;

        // The friend text must be an integer string, since int.Parse throws otherwise; for
        // example, "3" shows the badge, while "0" or a negative number hides it.
        int check = int.Parse(_friendText.text);
        if(check > 0)
        {
            _objFriend.SetActive(true);
        }
        else
        {
            _objFriend.SetActive(false);
        }
        if (model._actionNameList != null)
        {
            foreach (string actionName in model._actionNameList)
            {
                foreach (UnityAction<object> action in actionList)
                {
                    // For each action name, only the first callback whose method name equals it is
                    // kept.
                    if (actionName == action.Method.Name.ToString())
                    {
                        _actionList.Add(action);
                        break;
                    }
                }
            }
        }
        _button.setAction(clickEvent);
    }
    /// <summary>
    /// 何も実行しない用
    /// </summary>
    public override void createNone()
    {
    }
    #endregion

    #region EventCallBack
    /// <summary>
    /// Each kept callback runs in the order the action names were listed.
    /// </summary>
    private void clickEvent()
    {
        foreach (UnityAction<object> action in _actionList)
        {
            action(this);
        }
    }
    #endregion

}
