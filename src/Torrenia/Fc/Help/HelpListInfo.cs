/*
 * Holds the names for one row of the help list; HelpListModel fills it with one or two.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.Help
{
    public class HelpListInfo
    {
        List<string> nameList = new List<string>();
        public List<string> NameList { get { return nameList; } }

        public HelpListInfo()
        {

        }
    }
}
