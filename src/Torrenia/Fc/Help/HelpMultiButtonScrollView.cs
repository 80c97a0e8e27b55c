/*
 * Virtual scroll over HelpListModel's rows. Initialize must run first because Contents reads the
 * model, and each created item is handed that model through SetModel by a subscription made before
 * SetupContents.
 */
using Torrenia.Fc.Help;
using UniRx;
using Extensions;
using UnityEngine;
using System;
using Modules.UI.VirtualScroll;

namespace Torrenia.Fc.Help
{
    public class HelpMultiButtonScrollView : VirtualScroll<HelpListInfo>
    {
        HelpListModel helpListModel;

        protected override HelpListInfo[] Contents
        {
            get { return helpListModel.GetHelpListInfos(); }
        }

        public IObservable<Unit> Initialize(HelpListModel model)
        {
            helpListModel = model;

            OnCreateItemAsObservable().Subscribe(x =>
            {
                var helpMultiButtonScrollItemView = x.GetComponent<HelpMultiButtonScrollItemView>();
                helpMultiButtonScrollItemView.SetModel(model);
            }).AddTo(this);

            return SetupContents();
        }
    }
}
