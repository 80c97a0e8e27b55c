/*
 * Fills one raid battle row from a RivalInfo and exposes the battle id, battle type and discovery
 * value as read-only properties for other code. updateView copies the texts and shows the
 * remaining time as end time minus access time, with both parsed by DateTime.Parse. It sets the
 * New image from the status only for battle type 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Extensions;
using Modules.UI.VirtualScroll;

namespace Torrenia.Fc.QuestSelection{
    public class RivalItemView : MonoBehaviour {
        public int _id { get; private set; }
        public int _raid_battle_type { get; private set; }
        public int _discovery_mid { get; private set; }
        [SerializeField] private Text _objTitleName;
        [SerializeField] private Text _objLevelName;
        [SerializeField] private Text _objBossName;
        [SerializeField] private Text _objEndTime;
        [SerializeField] private Image _objNewImage;
        private RivalInfo _rivalInfo;

        public void updateView(RivalInfo info){
            _rivalInfo = info;
            _id = _rivalInfo._raid_battle_id;
            _raid_battle_type = _rivalInfo._raid_battle_type;
            _discovery_mid = _rivalInfo._discovery_mid;
            _objTitleName.text = _rivalInfo._raid_battle_title;
            // For example, a boss level of 12 displays as "LV.12".
            _objLevelName.text = "LV."+_rivalInfo._raid_boss_level.ToString();
            _objBossName.text = _rivalInfo._raid_boss_name;
            var endtime = DateTime.Parse(_rivalInfo._end_raid_time);
            var accsesstime = DateTime.Parse(_rivalInfo._accsess_time);
            // For example, an end of 18:00:00 and an access time of 17:15:30 display as "00:44:30"
            // in TimeSpan's default format; a span over a day displays as, say, "1.02:00:00". The
            // value is a snapshot taken when updateView runs and is not counted down here.
            var time = endtime - accsesstime;
            _objEndTime.text = string.Format("{0}", time);
            // For other battle types, _objNewImage keeps whatever enabled state it had before.
            if(_rivalInfo._raid_battle_type == 1){
                switch (_rivalInfo._status){
                case RivalInfo.RivalStatus.New:
                    _objNewImage.enabled = true;
                    break;
                case RivalInfo.RivalStatus.Visited:
                    _objNewImage.enabled = false;
                    break;
                case RivalInfo.RivalStatus.Cleared:
                    _objNewImage.enabled = false;
                    break;
                }
            }
        }
    }
}
