/*
 * Up/down buttons that report a step through callbacks. Start registers PointerDown handlers on
 * both triggers. set must run before the first press, since each handler calls both stored
 * actions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


public class ExchangeSliderNumber : MonoBehaviour
{
    [SerializeField]
    private Text _valueText;

    [SerializeField]
    private EventTrigger upEventTrigger, downEventTrigger;

    int _value;

    UnityAction<int> _action;
    UnityAction _changeViewAction;

    void Start()
    {
        // 上ボタンの処理
        SetEventTrigger(upEventTrigger, OnClickUp);

        // 下ボタンの処理
        SetEventTrigger(downEventTrigger, OnClickDown);
    }

    void SetEventTrigger(EventTrigger eventTrigger, UnityAction<PointerEventData> action)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        // PointerDown fires when the press starts, not when it is released.
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((data) => action((PointerEventData)data));
        eventTrigger.triggers.Add(entry);
    }

    public void set(int value, UnityAction<int> action, UnityAction changeViewAction)
    {
        _changeViewAction = changeViewAction;

        _action = action;
        _value = value;
    }

    // 値を増やす
    void OnClickUp(PointerEventData data)
    {
        SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_002);
        // Up passes +_value and down passes -_value, so _value is the step size: set with 5, a
        // down press sends -5.
        _action(_value);

        _changeViewAction();
    }

    // 値を減らす
    void OnClickDown(PointerEventData data)
    {
        SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_002);
        _action(_value * -1);

        _changeViewAction();
    }

    public void setValueText(int value)
    {
        // Only changes the label; _value, the step size, stays as it was.
        _valueText.text = value.ToString();
    }
}
