using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The buttons of the event top page, each bound to the action the page gives for it. The deck
/// select button shows only for a matching battle event.
/// </summary>
public class AccumulatedPointsEventButtonManager : MonoBehaviour
{
    public enum ButtonAction
    {
        OpenRankingPopup,
        OpenRewardPopup,
        OpenHowTo,
        OpenCautionStatementPopUp,
        ChangeExchangeShopScene,
        OpenRaivelPopup,
        ChangeDeckSelectScene,
        ChangeFlappyCircusScene,
    }

    [System.Serializable]
    public class ActionButton
    {
        public ButtonAction _action;
        public Button _button;
    }

    [SerializeField]
    private List<ActionButton> _buttonList;

    /// <summary>
    /// A button whose action the page does not give is hidden.
    /// </summary>
    public void set(AccumulatedPointsEventModel model, Dictionary<ButtonAction, UnityAction> buttonAction)
    {
        foreach (ActionButton tmp in _buttonList)
        {
            UnityAction action;
            bool isShow = buttonAction.TryGetValue(tmp._action, out action);
            if (tmp._action == ButtonAction.ChangeDeckSelectScene)
            {
                isShow = isShow && model._isMatchingEventFlg;
            }
            tmp._button.gameObject.SetActive(isShow);
            // The event is replaced, so setting the page again does not stack listeners.
            tmp._button.onClick = new Button.ButtonClickedEvent();
            if (isShow)
            {
                tmp._button.onClick.AddListener(action);
            }
        }
    }
}
