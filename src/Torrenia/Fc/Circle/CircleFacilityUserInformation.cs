/*
 * The player's state for one facility: its group, facility id and invested gold (used as exp). It
 * links that state to the cached master data to get the facility's definition and its current
 * level. Deserialize resolves both from CircleFacilityMasterInformationCache, so the cache must
 * already be filled for _DetailInformation and _Level to be set. Serialize writes back only the id
 * and the gold.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.Circle
{
    public class CircleFacilityUserInformation
    {
        public CircleFacilityUserInformation(int groupId)
        {
            _groupId = groupId;
        }

        public int _GroupId
        {
            get
            {
                return _groupId;
            }
        }
        int _groupId;

        public int _Id
        {
            get
            {
                return _id;
            }
        }
        int _id;

        public int _Level
        {
            get
            {
                return _level;
            }
        }
        /// <summary>
        /// The level stays 0 unless Deserialize finds the group in the master cache.
        /// </summary>
        int _level = 0;

        public int _Exp
        {
            get
            {
                return _exp;
            }
        }
        int _exp;


        public CircleFacilityDetailInformation _DetailInformation
        {
            get
            {
                return _detailInformation;
            }
        }
        CircleFacilityDetailInformation _detailInformation;

        public void Deserialize(Dictionary<string, object> jsonObj)
        {
            if(jsonObj != null)
			{
                _id = JsonObject.GetIntegerForKey(jsonObj, "facility_id");
                // The invested gold is read from the "gold" key and serves as the facility's exp.
                _exp = JsonObject.GetIntegerForKey(jsonObj, "gold");
			}

			// The link is cleared first, so it is null whenever the cache or the group is missing.
			_detailInformation = null;
			if(CircleFacilityMasterInformationCache.isCacheFacilityMasterInformation())
			{
				var masterInformations = CircleFacilityMasterInformationCache.getFacilityMasterInformation();
				if(masterInformations.ContainsKey(_groupId))
				{
					var master = masterInformations[_groupId];
					_detailInformation = master.getCircleFacilityDetailInformation(_id);
                    // The level is not sent in the JSON. It is derived from the gold through the
                    // facility's thresholds.
                    _level = _detailInformation.getCircleFacilityLevelUpInformation(_exp)._Level;
				}
			}
        }

        /// <summary>
        /// Level and detail information are left out, because Deserialize rebuilds them from the
        /// id, the gold and the cache.
        /// </summary>
        public Dictionary<string, object> Serialize()
        {
            var returnValue = new Dictionary<string, object>();
            returnValue.Add("facility_id", _id);
            returnValue.Add("gold", _exp);
            return returnValue;
        }

        /// <summary>
        /// 詳細施設情報を取得
        /// </summary>
        /// <param name="circleLevel">サークルレベル</param>
        /// <returns>詳細施設情報</returns>
        public CircleFacilityMasterDetailInformation getMasterDetailInformation(int circleLevel)
        {
            // Uses the stored level, which reflects only the saved gold and not any pending
            // investment. It needs _detailInformation to be set.
            return _detailInformation.getMasterDetailInformation(_level, circleLevel);
        }
    }
}
