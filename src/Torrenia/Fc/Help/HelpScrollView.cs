/*
 * Virtual scroll over HelpModel's flat entries. Contents copies the model's list into a new array
 * on each read, and every created item gets the model through SetModel, whose guard keeps one
 * click subscription per item.
 */
using Torrenia.Fc.Help;
using UniRx;
using Extensions;
using UnityEngine;
using System;
using Modules.UI.VirtualScroll;

namespace Torrenia.Fc.Help
{
    public class HelpScrollView : VirtualScroll<HelpInfo>
    {
        HelpModel helpModel;

        protected override HelpInfo[] Contents
        {
            get { return helpModel.GetHelpInfos(); }
        }

        public IObservable<Unit> Initialize(HelpModel model)
        {
            helpModel = model;

            OnCreateItemAsObservable().Subscribe(x =>
            {
                var helpScrollItemView = x.GetComponent<HelpScrollItemView>();
                helpScrollItemView.SetModel(helpModel);
            }).AddTo(this);

            return SetupContents();
        }
    }
}
