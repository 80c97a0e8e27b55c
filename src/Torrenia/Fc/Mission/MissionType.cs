/*
 * Numbers mission kinds 1 to 5, each labeled with its Japanese display name.
 */
using Extensions;

namespace Torrenia.Fc.Mission {
    public enum MissionType {
        [LabelAttribute("デイリー"	, 0)] Daily   = 1,
        [LabelAttribute("メイン"	    , 0)] Main    = 2,
        [LabelAttribute("イベント", 0)] Event   = 3,
        [LabelAttribute("ビギナー"	, 0)] Beginer = 4,
        [LabelAttribute("サークル"	, 0)] Circle  = 5,
    }
}
