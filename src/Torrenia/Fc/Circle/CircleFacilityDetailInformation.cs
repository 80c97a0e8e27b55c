/*
 * Stores one facility's level thresholds and effect tiers, read from JSON, and answers two
 * questions: what level a given amount of invested gold reaches, and which effect tier applies at
 * a given facility level and circle level. Deserialize fills the threshold map and the tier list,
 * and both lookups read them afterwards, so it must run first. The nested
 * CircleFacilityLevelUpInformation turns an exp amount and the threshold map into a level, the
 * surrounding thresholds and a 0–1 progress value.
 */
using System.Collections.Generic;


namespace Torrenia.Fc.Circle
{
    public class CircleFacilityDetailInformation
    {
        public int _Id
        {
            get
            {
                return _id;
            }
        }
        int _id;

        public int _Element
        {
            get
            {
                return _element;
            }
        }
        int _element;

        public List<CircleFacilityMasterDetailInformation> _DetailInformations
        {
            get
            {
                return _detailInformations;
            }
        }
        List<CircleFacilityMasterDetailInformation> _detailInformations;

        public Dictionary<int, int> _LevelUpList
        {
            get
            {
                return _levelUpList;
            }
        }
        Dictionary<int, int> _levelUpList;

        public void Deserialize(Dictionary<string, object> jsonObj)
        {
            // The tier list is created even when jsonObj is null, so getMasterDetailInformation
            // then finds nothing and returns null. The threshold map is only created inside the
            // null check.
            _detailInformations = new List<CircleFacilityMasterDetailInformation>();

            if(jsonObj != null)
            {
                _id = JsonObject.GetIntegerForKey(jsonObj, "facility_id");
                _element = JsonObject.GetIntegerForKey(jsonObj, "element");
                _levelUpList = new Dictionary<int, int>();
                var levelUpList = JsonObject.GetListIntegerJsonDicForKey(jsonObj, "level_up_list");
                // List index i becomes level i + 1, so [0, 100, 300] turns into {1:0, 2:100,
                // 3:300}. Each value is the total gold needed to reach that level.
                for (int i = 0; levelUpList.Count > i; i++) {
                    var value = levelUpList[i];
                    _levelUpList.Add(i + 1, value);
                }

                var explanationList = JsonObject.GetListJsonDicForKey(jsonObj, "explanation_list");
                // Each tier takes this facility's element, because the tier entries do not carry
                // their own.
                foreach (var info in explanationList) {
                    CircleFacilityMasterDetailInformation detailInfo = new CircleFacilityMasterDetailInformation ();
                    detailInfo.Deserialize(info, _element);
                    _detailInformations.Add(detailInfo);
                }
            }
        }


        /// <summary>
        /// 施設に投資したお金から施設レベルの情報を取得する
        /// </summary>
        public CircleFacilityLevelUpInformation getCircleFacilityLevelUpInformation(int exp)
        {
            // The result is rebuilt from the threshold map on each call. The level is derived from
            // exp and is not stored.
            var levelUpInformation = new CircleFacilityLevelUpInformation(exp, _levelUpList);
            return levelUpInformation;
        }

        /// <summary>
        /// 施設レベルとサークルのレベルから、施設詳細情報を取得する
        /// </summary>
        public CircleFacilityMasterDetailInformation getMasterDetailInformation(int facilityLevel, int circleLevel)
        {
            CircleFacilityMasterDetailInformation masterDetailInformation = null;

            // The loop does not stop at the first match, so the last entry in list order whose
            // facility and circle thresholds are both met wins. It returns null when none match.
            foreach (CircleFacilityMasterDetailInformation detailInformation in _detailInformations)
            {
                if (detailInformation.isCircleFacilityDetailInformation(facilityLevel, circleLevel)) {
                    masterDetailInformation = detailInformation;
                }
            }
            return masterDetailInformation;
        }

        /// <summary>
        /// 施設レベル情報
        /// </summary>
        public class CircleFacilityLevelUpInformation
        {
            public int _Level
            {
                get
                {
                    return _level;
                }
            }
            int _level;

            public bool _IsMaxLevel
            {
                get
                {
                    return _isMaxLevel;
                }
            }
            bool _isMaxLevel;

            public int _NowExp
            {
                get
                {
                    return _nowExp;
                }
            }
            int _nowExp;

            public int _NextExp
            {
                get
                {
                    return _nextExp;
                }
            }
            int _nextExp;

            public int _BeforeExp
            {
                get
                {
                    return _beforeExp;
                }
            }
            int _beforeExp;

            /// <summary>
            /// Computes the level, the current and next thresholds and the max flag in one pass
            /// over the threshold map. The map is expected to be keyed 1..n.
            /// </summary>
            public CircleFacilityLevelUpInformation(int exp, Dictionary<int, int> levelUpList)
            {
                // Each threshold that exp reaches overwrites _level. With {1:0, 2:100, 3:300} and
                // exp 150, keys 1 and 2 match, so _level is 2. If exp is below every threshold,
                // _level stays 0.
                foreach (var data in levelUpList) {
                    if (exp >= data.Value) {
                        _level = data.Key;
                    }
                }
                _nowExp = exp;

                // No next key means max level, and then _nextExp equals _beforeExp. With the map
                // above and exp 400: level 3, before 300, next 300. An empty map gives level 0
                // with before and next both -1.
                if (!levelUpList.ContainsKey(_level + 1)) {
                    _isMaxLevel = true;
                    _beforeExp = !levelUpList.ContainsKey(_level) ? -1 : levelUpList[_level];
                    _nextExp = _beforeExp;
                } else {
                    _isMaxLevel = false;
                    _nextExp = levelUpList[_level + 1];
                    // At level 0 there is no key 0, so _beforeExp becomes -1.
                    _beforeExp = !levelUpList.ContainsKey(_level) ? -1 : levelUpList[_level];
                }
            }

            public float getLevelUpSliderValue()
            {
                if(_isMaxLevel)
                {
                    return 1.0f;
                }

                // Progress is measured inside the current level's span. With exp 150, before 100
                // and next 300, the result is 50 / 200 = 0.25.
                int before = _nowExp - _beforeExp;
                int after = _nextExp - _beforeExp;
                return (float)before / (float)after;
            }
        }
    }
}
