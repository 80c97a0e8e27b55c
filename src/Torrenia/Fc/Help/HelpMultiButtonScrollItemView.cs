/*
 * Shows one virtual-scroll row of help buttons. Initialize instantiates a HelpScrollItemView under
 * each entry of parentList, one per frame. UpdateContents fills those buttons from the row's names
 * and hides any left over. Clicks go to the HelpListModel given by SetModel, whose OnClickAction
 * receives the button's name.
 */
using Torrenia.Fc.Help;
using Extensions;
using Modules.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

namespace Torrenia.Fc.Help
{
    public class HelpMultiButtonScrollItemView : VirtualScrollItem<HelpListInfo>
    {
        [SerializeField]
        List<RectTransform> parentList;
        [SerializeField]
        GameObject prefab;

        HelpListInfo helpListInfo;
        List<HelpScrollItemView> itemViewList = new List<HelpScrollItemView>();

        HelpListModel helpListModel;

        public void SetModel(HelpListModel model)
        {
            helpListModel = model;
            // The starting row comes from the item's Index and is null when Index is past the last
            // row.
            helpListInfo = model.GetHelpListInfo(Index);
        }

        public override IObservable<Unit> Initialize()
        {
            return Observable.FromCoroutine(() => CreateItemViewList());
        }

        protected override void UpdateContents(HelpListInfo info)
        {
            this.helpListInfo = info;
            UpdateViews();
        }

        void UpdateViews()
        {
            if (helpListInfo != null)
            {
                // Expects at least as many created buttons as names in the row, so a two-name row
                // needs two parents.
                for (int i = 0; i < helpListInfo.NameList.Count; i++)
                {
                    // A new HelpInfo per pass is captured by the closure, so each button reports
                    // its own name. SetButtonAction drops the previous listener when a recycled
                    // row is refilled.
                    var info = new HelpInfo(helpListInfo.NameList[i]);
                    itemViewList[i].SetInfo(info);
                    itemViewList[i].SetButtonAction(() =>
                    {
                        helpListModel.OnClickAction.Invoke(info.Name);
                    });
                }
                for (int i = 0; i < itemViewList.Count; i++)
                {
                    // With two buttons and a one-name row, button 0 is shown and button 1 is
                    // hidden.
                    if (i < helpListInfo.NameList.Count)
                    {
                        if (!itemViewList[i].gameObject.activeSelf) itemViewList[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        itemViewList[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        IEnumerator CreateItemViewList()
        {
            for (int i = 0; i < parentList.Count; i++)
            {
                var parentItemView = UnityUtility.Instantiate<HelpScrollItemView>(parentList[i].gameObject, prefab, false);
                itemViewList.Add(parentItemView);
                // Yielding once per button spreads the instantiation over frames.
                yield return null;
            }

        }
    }

}
