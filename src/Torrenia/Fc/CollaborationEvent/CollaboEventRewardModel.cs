/*
 * Reads collaboration event reward data from JSON dictionaries. A reward group holds an optional
 * title and a list of items, and each item has an image path and a name. All keys come from
 * CollaboEventJsonKey. Parsing goes one way only, because both Serialize overrides return null.
 */
using System.Collections.Generic;

using UnityEngine;


namespace Torrenia.Fc.CollaborationEvent
{
	public class CollaboEventRewardModel : Model
	{
        /// <summary>
        /// The title may be empty, and CollaborationRewardPopUpView then shows no heading for the
        /// group.
        /// </summary>
        public string title { get; private set; }
        public List<CollaboEventRewardListModel> reward_list { get; private set; }

        /// <summary>
        /// json読込
        /// </summary>
        public override void DeSerialize(Dictionary<string, object> jsonObj)
        {
            title = JsonObject.GetStringForKey(jsonObj, CollaboEventJsonKey.TITLE);
            // A new list is made on every call, so deserializing again replaces the items instead
            // of appending to them.
            reward_list = new List<CollaboEventRewardListModel>();
            var tmp_list = new List<Dictionary<string, object>>();
            tmp_list = JsonObject.GetListJsonDicForKey(jsonObj, CollaboEventJsonKey.REWARD_LIST);
            // Each JSON entry becomes one item model in source order, which is also the order the
            // popup shows them.
            foreach (var json_dic in tmp_list)
            {
                CollaboEventRewardListModel rewardModel = new CollaboEventRewardListModel();
                rewardModel.DeSerialize(json_dic);
                reward_list.Add(rewardModel);
            }
        }

        /// <summary>
        /// json出力
        /// </summary>
        public override Dictionary<string, object> Serialize()
        {
            // No JSON is produced, so callers get null.
            return null;
        }
    }

	public class CollaboEventRewardListModel : Model
	{
        /// <summary>
        /// This value is passed as the path to ResourceManager.loadTexture and getSprite by
        /// CollaborationRewardItemView.
        /// </summary>
        public string img { get; private set; }
        public string reward_name { get; private set; }

        /// <summary>
        /// json読込
        /// </summary>
        public override void DeSerialize(Dictionary<string, object> jsonObj)
        {
            img = JsonObject.GetStringForKey(jsonObj, CollaboEventJsonKey.IMG);
            reward_name = JsonObject.GetStringForKey(jsonObj, CollaboEventJsonKey.REWARD_NAME);
        }

        /// <summary>
        /// json出力
        /// </summary>
        public override Dictionary<string, object> Serialize()
        {
            return null;
        }
    }

	public class CollaboEventJsonKey
	{
        /// <summary>
        /// The first twelve keys name event-level fields and are not read in this file. The last
        /// four are the ones the two models above use.
        /// </summary>
        public static readonly string PERIOD_TEXT = "period_text";
        public static readonly string NOTES_TEXT = "notes_text";
        public static readonly string BACKGROUND_IMG = "background_img";
        public static readonly string CHARA_IMG = "chara_img";
        public static readonly string LOGO_IMG = "logo_img";
        public static readonly string COLLABORATION_URL = "collaboration_url";
        public static readonly string COLLABORATION_IMG = "collaboration_img";
        public static readonly string INSIDE_TITLE = "inside_title";
        public static readonly string OUTSIDE_TITLE = "outside_title";
        public static readonly string HOW_TO_PLAY_IMG_LIST = "how_to_play_img_list";
        public static readonly string INSIDE_REWARD_LIST = "inside_reward_list";
        public static readonly string OUTSIDE_REWARD_LIST = "outside_reward_list";
        public static readonly string TITLE = "title";
        public static readonly string REWARD_LIST = "reward_list";
        public static readonly string IMG = "img";
        public static readonly string REWARD_NAME = "reward_name";
	}

}
