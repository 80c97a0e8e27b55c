/*
 * Picks a day, evening or night background texture from the hour of a server time string, and
 * scales the horizontal scroll speed of the background's UV scroller.
 */
using UnityEngine;
using System;

namespace DalsaVio
{
    public class BackgroundMgr : SingletonMonoBehaviour<BackgroundMgr>
    {
        [SerializeField]
        private Tool_UVScrollController _uvScrollTool;
        [SerializeField]
        private Renderer _backgroundRend;
        [SerializeField]
        private Texture[] _textures;
        [SerializeField]
        private Sprite[] _resultSprites;

        [SerializeField]
        private float _backgroundScrollSpeedBase = 0.02f;

        /// <summary>
        /// Hour boundaries: hours 5 to 15 give Day, 16 to 18 give Evening, and 19 to 23 or 0 to 4
        /// give Night.
        /// </summary>
        private static readonly int[] _TimeSchedule = new int[3]{5,16,19};

        //初期化
        public void init( string serverTime )
        {
            // DateTime.Parse throws FormatException on an unparseable string; a parsed time whose
            // hour is 17 falls in the evening range below.
            DateTime jpDateTime = DateTime.Parse( serverTime );

            int hour = jpDateTime.Hour;

            // 朝
            if (hour >= _TimeSchedule[0] && hour < _TimeSchedule[1])
            { 
                setBackgroundType(BackgroundType.Day);
            }
            // 午後
            else if (hour >= _TimeSchedule[1] && hour < _TimeSchedule[2])
            { 
                setBackgroundType(BackgroundType.Evening);
            }
            // 夜
            else if (hour >= _TimeSchedule[2] || hour < _TimeSchedule[0])
            {
                setBackgroundType(BackgroundType.Night);
            }
        }

        //背景設定.
        private void setBackgroundType(BackgroundType type)
        {
            // The enum's integer value indexes _textures directly, so the array order must match
            // BackgroundType.
            _backgroundRend.material.mainTexture = _textures[(int)type];
        }

        public void setBackgroundSpeedScale( float scale )
        {
            // With the default base, a scale of 2 gives 0.02 × 2 = 0.04.
            _uvScrollTool.MainMapSpeedU = _backgroundScrollSpeedBase * scale ;
        }
    }

}
