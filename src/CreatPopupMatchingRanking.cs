/*
 * Shows a popup that switches between a daily and a total matching-event ranking, each with its
 * own node list and a dropdown of range names. initButtons marks daily as the current view.
 * setViewNodeListFromMatchingRanking then draws whichever list the non-interactable button marks
 * and wires both buttons to swap views. Each swap rebuilds the node list in a coroutine, refills
 * the dropdown and routes the selected index to the caller's action.
 */
using System;
using System.Collections.Generic;
using Torrenia.Fc;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Linq;

public class CreatPopupMatchingRanking : CreatePopup
{
    [SerializeField]
    private Scrollbar _scrollbar;

    [SerializeField]
    private Dropdown _dropdown;

    [SerializeField]
    private Text _text;

    [SerializeField]
    private ButtonExtension _totalRankingButton;

    [SerializeField]
    private Text _totalRankingText;

    [SerializeField]
    private ButtonExtension _dailyRankingButton;

    [SerializeField]
    private Text _dailyRankingText;

    public void initButtons(AccumulatedPointsEventModel model)
    {
        // Leaves the daily button non-interactable, which setViewNodeListFromMatchingRanking reads
        // as daily being the current view; both buttons are shown only while the event flag is
        // set.
        setButtonEnable(ButtonPattern.totalButtonEneble);

        _totalRankingButton.gameObject.SetActive(model._isMatchingEventFlg);
        _dailyRankingButton.gameObject.SetActive(model._isMatchingEventFlg);
    }

    /// <summary>
    /// The non-interactable button marks the ranking currently on screen, so this picks which list
    /// to draw. The click handlers added by a previous call are replaced, so each button keeps one.
    /// </summary>
    public void setViewNodeListFromMatchingRanking(NodeInfoList dailyInfo, NodeInfoList totalInfo, List<DailyRankRangeListModel> dailyModelList, List<RankingRangeListModel> totalModelList, UnityAction<int> dailyAction, UnityAction<int> totalAction)
    {
        _scrollbar.value = 1f;

        if (_dailyRankingButton.Button.interactable == false)
        {
            setDailyRankData(dailyInfo, dailyModelList, dailyAction);
        }
        else
        {
            setTotalRankData(totalInfo, totalModelList, totalAction);
        }

        // The lambdas capture this call's arguments, so a later click redraws from the data passed
        // here until the method is called again.
        _dailyRankingButton.Button.onClick.RemoveAllListeners();
        _dailyRankingButton.Button.onClick.AddListener(() =>
        {
            OnClickDailyRankingButton(dailyInfo, dailyModelList, dailyAction);
        });

        _totalRankingButton.Button.onClick.RemoveAllListeners();
        _totalRankingButton.Button.onClick.AddListener(() =>
        {
            OnClickTotalRankingButton(totalInfo, totalModelList, totalAction);
        });
    }

    /// <summary>
    /// リストの生成
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    private IEnumerator setViewList(NodeInfoList info)
    {
        // The status text and loading indicator go on first, and yielding one frame lets them
        // appear before the old nodes are deleted and the new ones built.
        _text.enabled = true;
        _text.text = "通信中";

        SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();
        yield return null;

        _objCreateList.deleteCreateList();
        setViewNodeList(info, false);
        SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();

        // At least one created node hides the status text; with zero nodes it stays visible and
        // switches to the empty-ranking message.
        if (_objCreateList._CreateObjectList.Count > 0)
        {
            _text.enabled = false;
        }
        else
        {
            _text.text = "ランキング情報がありません。";
        }

        yield return true;
    }

    private void OnClickDailyRankingButton(NodeInfoList dailyInfo, List<DailyRankRangeListModel> dailyModelList, UnityAction<int> dailyAction)
    {
        setDailyRankData(dailyInfo, dailyModelList, dailyAction);

        // Daily is now on screen, so only the total button stays clickable and the daily handler
        // cannot fire again until the view is swapped back.
        setButtonEnable(ButtonPattern.totalButtonEneble);

        _scrollbar.value = 1f;
    }

    private void OnClickTotalRankingButton(NodeInfoList totalInfo, List<RankingRangeListModel> totalModelList, UnityAction<int> totalAction)
    {
        setTotalRankData(totalInfo, totalModelList, totalAction);
        setButtonEnable(ButtonPattern.dailyButtonEneble);

        _scrollbar.value = 1f;
    }

    /// <summary>
    /// デイリーランキングリストデータ設置
    /// </summary>
    /// <param name="dailyInfo"></param>
    /// <param name="dailyModelList"></param>
    /// <param name="dailyAction"></param>
    private void setDailyRankData(NodeInfoList dailyInfo, List<DailyRankRangeListModel> dailyModelList, UnityAction<int> dailyAction)
    {
        // The coroutine runs up to its first yield right away, so the status text and loading
        // indicator are on before the dropdown is refilled in this frame; the node list itself is
        // rebuilt on the next frame.
        StartCoroutine(setViewList(dailyInfo));
        _dropdown.ClearOptions();

        // ClearOptions has just emptied the dropdown, so this branch runs each time and option i
        // is the name of dailyModelList[i]; picking the third entry calls dailyAction(2).
        if (_dropdown.options.Count <= 0)
        {
            List<Dropdown.OptionData> dropDownData = new List<Dropdown.OptionData>();

            foreach (var d in dailyModelList)
            {
                Dropdown.OptionData option = new Dropdown.OptionData(d._name);
                dropDownData.Add(option);
            }

            _dropdown.AddOptions(dropDownData);
        }

        // Removing first leaves one listener, so after a swap from total to daily totalAction no
        // longer receives daily indices.
        _dropdown.onValueChanged.RemoveAllListeners();
        _dropdown.onValueChanged.AddListener(dailyAction);
    }

    /// <summary>
    /// トータルランキングリストデータ設置
    /// </summary>
    /// <param name="totalInfo"></param>
    /// <param name="totalModelList"></param>
    /// <param name="totalAction"></param>
    private void setTotalRankData(NodeInfoList totalInfo, List<RankingRangeListModel> totalModelList, UnityAction<int> totalAction)
    {
        StartCoroutine(setViewList(totalInfo));
        _dropdown.ClearOptions();

        if (_dropdown.options.Count <= 0)
        {
            List<Dropdown.OptionData> dropDownData = new List<Dropdown.OptionData>();

            foreach (var d in totalModelList)
            {
                Dropdown.OptionData option = new Dropdown.OptionData(d._name);
                dropDownData.Add(option);
            }

            _dropdown.AddOptions(dropDownData);
        }

        _dropdown.onValueChanged.RemoveAllListeners();
        _dropdown.onValueChanged.AddListener(totalAction);
    }

    /// <summary>
    /// ボタンの有効無効を設置
    /// </summary>
    /// <param name="pattern"></param>
    private void setButtonEnable(ButtonPattern pattern)
    {
        // totalButtonEneble makes total the clickable button, leaving daily as the shown view;
        // dailyButtonEneble is the reverse, and any other value changes nothing.
        switch (pattern)
        {
            case ButtonPattern.totalButtonEneble:
                _totalRankingButton.Button.interactable = true;
                _dailyRankingButton.Button.interactable = false;

                break;

            case ButtonPattern.dailyButtonEneble:
                _totalRankingButton.Button.interactable = false;
                _dailyRankingButton.Button.interactable = true;
                break;

            default:
                break;
        }
    }

    public override void closeAnimetion(UnityAction<float> callBack)
    {
        // Dropdown raises onValueChanged when its value changes, so the listeners go first;
        // otherwise resetting the value to 0 below would call the ranking action.
        _dropdown.onValueChanged.RemoveAllListeners();

        base.closeAnimetion(callBack);
        _scrollbar.value = 1f;
        _dropdown.value = 0;
        _dropdown.ClearOptions();
    }

    private enum ButtonPattern
    {
        totalButtonEneble = 1,
        dailyButtonEneble = 2
    }
}
