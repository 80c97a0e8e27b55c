/*
 * Packs a flat name list into rows of at most two names for the multi-button help scroll, and
 * keeps the callback each button invokes with its name.
 */
using Torrenia.Fc.Help;
using System.Collections.Generic;
using System;

namespace Torrenia.Fc.Help
{
    public class HelpListModel
    {
        private List<HelpListInfo> helpListInfoList = new List<HelpListInfo>();

        private Action<string> onClickAction;
        public Action<string> OnClickAction { get { return onClickAction; } }

        public HelpListModel()
        {

        }

        public void Initialize(List<string> nameList, Action<string> action)
        {
            // Clearing first means a second Initialize replaces the rows instead of adding to
            // them.
            helpListInfoList.Clear();
            // Stepping by two pairs the names: five names give rows [0,1], [2,3] and [4], the last
            // holding one name.
            for (int i = 0; i < nameList.Count; i += 2)
            {
                HelpListInfo helpListInfo = new HelpListInfo();
                int j = i + 1;
                helpListInfo.NameList.Add(nameList[i]);
                if (j < nameList.Count)
                {
                    helpListInfo.NameList.Add(nameList[j]);
                }
                helpListInfoList.Add(helpListInfo);
            }

            onClickAction = action;
        }

        public HelpListInfo[] GetHelpListInfos()
        {
            return helpListInfoList.ToArray();
        }

        public HelpListInfo GetHelpListInfo(int index)
        {
            // An index at or past the end returns null; a negative index throws from the list
            // indexer.
            if (index < helpListInfoList.Count) return helpListInfoList[index];
            return null;
        }
    }
}
