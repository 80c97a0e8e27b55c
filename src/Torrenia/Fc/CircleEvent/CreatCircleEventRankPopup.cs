/*
 * Runs a ranking popup whose two tab buttons switch between a personal ranking, with a range
 * drop-down, and a circle ranking. InitButtons must run before SetCircleEventRankingPopupView,
 * because the view picks which list to show from whether the personal button is interactable; a
 * disabled button marks the selected tab. Each list is rebuilt by a coroutine that clears the
 * created nodes and lays out the given NodeInfoList. Closing the popup strips the drop-down back
 * to empty so the next open can fill it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace Torrenia.Fc.CircleEvent {

    public class CreatCircleEventRankPopup : CreatePopup {

        private enum ButtonPattern {
            Presonal,
            Circle,
        }

        [SerializeField] Scrollbar scrollBar;
        [SerializeField] Dropdown dropDown;
        [SerializeField] Text baseText;
        [SerializeField] ButtonExtension personalButton;
        [SerializeField] ButtonExtension circleButton;

        /// <summary>
        /// ボタン初期化処理
        /// </summary>
        /// <param name="model"></param>
        public void InitButtons(AccumulatedPointsEventModel model) {
            SetButtonEnable(ButtonPattern.Presonal);
            // Both tab buttons are shown only for circle events; otherwise the popup stays on the
            // personal tab set just above.
            personalButton.gameObject.SetActive(model.IsCircleEventFlg);
            circleButton.gameObject.SetActive(model.IsCircleEventFlg);
        }

        /// <summary>
        /// ビュー作成
        /// </summary>
        /// <param name="personalInfo"></param>
        /// <param name="circleInfo"></param>
        /// <param name="personalModelList"></param>
        public void SetCircleEventRankingPopupView(NodeInfoList personalInfo, NodeInfoList circleInfo, List<RankingRangeListModel> personalModelList, UnityAction<int> personalDropDownAction) {

            // The scroll bar goes back to value 1 on open and on every tab switch, so each list
            // starts from the same position.
            scrollBar.value = 1f;
            if (!personalButton.Button.interactable) {
                SetPersonalRankData(personalInfo, personalModelList, personalDropDownAction);
            }
            else {
                SetCircleRankData(circleInfo);
            }
            // The listeners capture the lists passed here, so tab switches reuse these
            // NodeInfoLists rather than receiving new data.
            personalButton.Button.onClick.AddListener(() => {
                OnClickPersonalButton(personalInfo, personalModelList, personalDropDownAction);
            });
            circleButton.Button.onClick.AddListener(() => {
                OnClickCircleButton(circleInfo);
            });
        }

        /// <summary>
        /// 個人ランキングを見るボタンを押下した時の処理
        /// </summary>
        /// <param name="personalInfo"></param>
        /// <param name="personalModelList"></param>
        /// <param name="personalDropDownAction"></param>
        private void OnClickPersonalButton(NodeInfoList personalInfo, List<RankingRangeListModel> personalModelList, UnityAction<int> personalDropDownAction) {
            dropDown.gameObject.SetActive(true);
            SetPersonalRankData(personalInfo, personalModelList, personalDropDownAction);
            SetButtonEnable(ButtonPattern.Presonal);
            scrollBar.value = 1f;
        }

        /// <summary>
        /// サークルランキングを見るボタンを押下した時の処理
        /// </summary>
        private void OnClickCircleButton(NodeInfoList circleInfo) {
            dropDown.gameObject.SetActive(false);
            SetCircleRankData(circleInfo);
            SetButtonEnable(ButtonPattern.Circle);
            scrollBar.value = 1f;
        }

        /// <summary>
        /// 個人ランキングビューを設定する
        /// </summary>
        /// <param name="personalInfo"></param>
        /// <param name="personalModelList"></param>
        /// <param name="rankAction"></param>
        private void SetPersonalRankData(NodeInfoList personalInfo, List<RankingRangeListModel> personalModelList, UnityAction<int> rankAction) {
            StartCoroutine(SetViewList(personalInfo));

            // Options and the change listener are added only while the drop-down is empty, so
            // returning to the personal tab duplicates neither; closeAnimetion empties the
            // drop-down again.
            if (dropDown.options.Count <= 0) {
                List<Dropdown.OptionData> optionDataList = new List<Dropdown.OptionData>();
                foreach (RankingRangeListModel model in personalModelList) {
                    Dropdown.OptionData option = new Dropdown.OptionData(model._name);
                    optionDataList.Add(option);
                }

                dropDown.AddOptions(optionDataList);
                dropDown.onValueChanged.AddListener(rankAction);
            }
        }

        /// <summary>
        /// サークルランキングビューの設定
        /// </summary>
        /// <param name="circleInfo"></param>
        private void SetCircleRankData(NodeInfoList circleInfo) {
            StartCoroutine(SetViewList(circleInfo));
        }

        /// <summary>
        /// ビュー設定
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private IEnumerator SetViewList(NodeInfoList info) {
            baseText.enabled = true;
            baseText.text = "通信中";

            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();
            // Waiting one frame lets the communicating text and the loading indicator appear
            // before the old nodes are deleted and the new ones built.
            yield return null;
            _objCreateList.deleteCreateList();
            setViewNodeList(info, false);

            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();

            // The placeholder text stays, now showing the no-ranking message, only when no nodes
            // were created, as with an empty NodeInfoList.
            if (_objCreateList._CreateObjectList.Count > 0) {
                baseText.enabled = false;
            }
            else {
                baseText.text = "ランキング情報がありません。";
            }

            yield return true;
        }

        /// <summary>
        /// ボタンの有効非表示の切り替え
        /// </summary>
        /// <param name="pattern"></param>
        private void SetButtonEnable(ButtonPattern pattern) {
            switch (pattern) {
                case ButtonPattern.Presonal:
                    personalButton.Button.interactable = false;
                    circleButton.Button.interactable = true;
                    break;

                case ButtonPattern.Circle:
                    personalButton.Button.interactable = true;
                    circleButton.Button.interactable = false;
                    break;
            }
        }

        /// <summary>
        /// ビュー削除時に呼ばれるアニメーション処理
        /// </summary>
        /// <param name="callBack"></param>
        public override void closeAnimetion(UnityAction<float> callBack) {
            // Listeners are removed before the value is reset to 0, because setting a different
            // value raises onValueChanged and would otherwise call the range action while closing.
            dropDown.onValueChanged.RemoveAllListeners();
            base.closeAnimetion(callBack);
            dropDown.value = 0;
            dropDown.ClearOptions();
        }
    }
}
