/*
 * One facility group from the master data: its id, name, asset path, and its facilities keyed by
 * position. Deserialize builds each facility's CircleFacilityDetailInformation from the "info"
 * list, and getCircleFacilityDetailInformation looks one up by facility id.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.Circle
{
    public class CircleFacilityMasterInformation
    {
        public int _Id
        {
            get
            {
                return _id;
            }
        }
        int _id;

        public string _Name
        {
            get
            {
                return _name;
            }
        }
        string _name;

        public string _AssetPath
        {
            get
            {
                return _assetPath;
            }
        }
        string _assetPath;

        public Dictionary<int, CircleFacilityDetailInformation> _DetailInfos
        {
            get
            {
                return _detailInfos;
            }
        }
        /// <summary>
        /// Starting with an empty map lets lookups return null rather than throw if Deserialize
        /// never ran or got null.
        /// </summary>
        Dictionary<int, CircleFacilityDetailInformation> _detailInfos = new Dictionary<int, CircleFacilityDetailInformation>();

        public void Deserialize(Dictionary<string, object> jsonObj)
        {
            if(jsonObj != null)
            {
                _id = JsonObject.GetIntegerForKey(jsonObj, "group_id");
                _name = JsonObject.GetStringForKey(jsonObj, "name");
                _assetPath = JsonObject.GetStringForKey(jsonObj, "asset_path");

                var infos = JsonObject.GetListJsonDicForKey(jsonObj, "info");
                _detailInfos = new Dictionary<int, CircleFacilityDetailInformation>();

                // Facility ids are not read from the JSON. They are the 1-based positions in
                // "info", so the third entry gets id 3.
                var facilityId = 1;

                foreach(var info in infos)
                {
                    CircleFacilityDetailInformation detailInfo = new CircleFacilityDetailInformation();
                    detailInfo.Deserialize(info);
                    _detailInfos.Add(facilityId, detailInfo);
                    facilityId++;
                }
            }
        }

        /// <summary>
        /// 指定項目の詳細情報を取得する
        /// </summary>
        public CircleFacilityDetailInformation getCircleFacilityDetailInformation(int facilityId)
        {
            // Returns null for an id outside 1..n.
            if(_detailInfos.ContainsKey(facilityId))
            {
                return _detailInfos[facilityId];
            }

            return null;
        }
    }
}
