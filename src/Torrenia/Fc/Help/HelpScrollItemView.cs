/*
 * A single help button that shows a HelpInfo name. A click reaches code two ways: SetModel
 * subscribes once to pass the current name to the model's OnClickAction, and SetButtonAction
 * replaces the onClick listeners with a given action.
 */
using UnityEngine;
using Modules.UI;
using UniRx;
using UnityEngine.UI;
using Torrenia.Fc.Help;
using System;

namespace Torrenia.Fc.Help
{
    public class HelpScrollItemView : VirtualScrollItem<HelpInfo>
    {
        [SerializeField]
        private Text buttonNameText;
        [SerializeField]
        private ButtonEx button;

        private HelpModel helpModel;
        private HelpInfo helpInfo;

        public void SetModel(HelpModel model)
        {
            // Only the first model is kept, so repeated SetModel calls on a recycled item add no
            // second subscription.
            if (helpModel == null)
            {
                helpModel = model;
                button.OnClickAsObservable().Subscribe(_ =>
                {
                    helpModel.OnClickAction.Invoke(helpInfo.Name);
                }).AddTo(this);
            }
        }

        public override IObservable<Unit> Initialize()
        {
            // Nothing to prepare; this emits one Unit and completes.
            return Observable.ReturnUnit();
        }

        protected override void UpdateContents(HelpInfo info)
        {
            // helpInfo is read at click time, so the model callback reports the name set most
            // recently.
            helpInfo = info;
            buttonNameText.text = helpInfo.Name;
        }

        public void SetInfo(HelpInfo info)
        {
            UpdateContents(info);
        }

        public void SetButtonAction(Action action)
        {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                action.Invoke();
            });
        }
    }
}
