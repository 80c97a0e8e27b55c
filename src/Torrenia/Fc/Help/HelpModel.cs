/*
 * Wraps each name in a HelpInfo for the flat help scroll and keeps the callback run when one is
 * clicked.
 */
using Torrenia.Fc.Help;
using System.Collections.Generic;
using System;

namespace Torrenia.Fc.Help
{
    public class HelpModel
    {
        private List<HelpInfo> helpInfoList = new List<HelpInfo>();

        private Action<string> onClickAction;
        public Action<string> OnClickAction { get { return onClickAction; } }

        public HelpModel()
        {

        }

        public void Initialize(List<string> nameList, Action<string> action)
        {
            // Nothing is cleared first, so a second Initialize appends to the existing entries.
            foreach (var name in nameList)
            {
                HelpInfo helpInfo = new HelpInfo(name);
                helpInfoList.Add(helpInfo);
            }

            onClickAction = action;
        }

        public HelpInfo[] GetHelpInfos()
        {
            return helpInfoList.ToArray();
        }
    }
}
