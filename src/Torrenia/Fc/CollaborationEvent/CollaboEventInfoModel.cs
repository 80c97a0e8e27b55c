/*
 * Parses one collaboration event response into read-only properties: nine strings, a list of
 * how-to-play image URLs and two reward lists. DeSerialize reads each value by key through
 * JsonObject. Each reward entry is built by handing its dictionary to a new
 * CollaboEventRewardModel.
 */
using System.Collections.Generic;
namespace Torrenia.Fc.CollaborationEvent
{
    public class CollaboEventInfoModel : Model
    {
        public CollaboEventInfoModel()
        {
            
        }

        /// <summary>
        /// 描写期間
        /// </summary>
        public string period_text
        {
            // The setters are private, so these values change only through DeSerialize and stay
            // null until it runs.
            private set;
            get;
        }
        /// <summary>
        /// 注釈文
        /// </summary>
        public string notes_text
        {
            private set;
            get;
        }

        /// <summary>
        /// 背景url
        /// </summary>
        public string background_img
        {
            private set;
            get;
        }

        /// <summary>
        /// キャラクターurl
        /// </summary>
        public string chara_img
        {
            private set;
            get;
        }

        /// <summary>
        /// ロゴurl
        /// </summary>
        public string logo_img
        {
            private set;
            get;
        }

        /// <summary>
        /// コラボurl
        /// </summary>
        public string collaboration_url
        {
            private set;
            get;
        }

        /// <summary>
        /// コラボバナーurl
        /// </summary>
        public string collaboration_img
        {
            private set;
            get;
        }

        /// <summary>
        /// 中メダルタイトル文
        /// </summary>
        public string inside_title
        {
            private set;
            get;
        }

        /// <summary>
        /// 外メダルタイトル文
        /// </summary>
        public string outside_title
        {
            private set;
            get;
        }

        /// <summary>
        /// 遊び方の画像urlリスト
        /// </summary>
        public List<string> how_to_play_img_list
        {
            private set;
            get;
        }

        /// <summary>
        /// 中メダル交換物リスト
        /// </summary>
        public List<CollaboEventRewardModel> inside_reward_list
        {
            private set;
            get;
        }

        /// <summary>
        /// 外メダル交換物リスト
        /// </summary>
        public List<CollaboEventRewardModel> outside_reward_list
        {
            private set;
            get;
        }

        /// <summary>
        /// Every property is overwritten on each call, so a second DeSerialize replaces the earlier
        /// data rather than merging with it, and both reward lists are rebuilt from scratch.
        /// </summary>
        public override void DeSerialize(Dictionary<string, object> jsonObj)
        {
            //描写期間
            period_text = JsonObject.GetStringForKey(jsonObj, CollaboEventJsonKey.PERIOD_TEXT);
            //注釈文
            notes_text = JsonObject.GetStringForKey(jsonObj, CollaboEventJsonKey.NOTES_TEXT);
            //背景画像url
            background_img = JsonObject.GetStringForKey(jsonObj, CollaboEventJsonKey.BACKGROUND_IMG);
            //キャラ画像url
            chara_img = JsonObject.GetStringForKey(jsonObj, CollaboEventJsonKey.CHARA_IMG);
            //ロゴ画像url
            logo_img = JsonObject.GetStringForKey(jsonObj, CollaboEventJsonKey.LOGO_IMG);
            //コラボurl
            collaboration_url = JsonObject.GetStringForKey(jsonObj, CollaboEventJsonKey.COLLABORATION_URL);
            //コラボバナーurl
            collaboration_img = JsonObject.GetStringForKey(jsonObj, CollaboEventJsonKey.COLLABORATION_IMG);
            //中メダルタイトル
            inside_title = JsonObject.GetStringForKey(jsonObj, CollaboEventJsonKey.INSIDE_TITLE);
            //外メダルタイトル
            outside_title = JsonObject.GetStringForKey(jsonObj, CollaboEventJsonKey.OUTSIDE_TITLE);
            //遊び方の画像リスト
            how_to_play_img_list = new List<string>();
            how_to_play_img_list = JsonObject.GetListStringJsonDicForKey(jsonObj, CollaboEventJsonKey.HOW_TO_PLAY_IMG_LIST);
            //中メダル報酬
            inside_reward_list = new List<CollaboEventRewardModel>();
            List<Dictionary<string, object>> insideRewardJsonList = new List<Dictionary<string, object>>();
            insideRewardJsonList = JsonObject.GetListJsonDicForKey(jsonObj, CollaboEventJsonKey.INSIDE_REWARD_LIST);
            // Each dictionary becomes one reward model in the same order; for example, three
            // entries under the inside key give three items. foreach throws if the helper hands
            // back null for the key.
            foreach (Dictionary<string, object> dic in insideRewardJsonList)
            {
                CollaboEventRewardModel rewardObj = new CollaboEventRewardModel();
                rewardObj.DeSerialize(dic);
                inside_reward_list.Add(rewardObj);
            }
            //外メダル報酬
            outside_reward_list = new List<CollaboEventRewardModel>();
            List<Dictionary<string, object>> outsideRewardJsonList = new List<Dictionary<string, object>>();
            outsideRewardJsonList = JsonObject.GetListJsonDicForKey(jsonObj, CollaboEventJsonKey.OUTSIDE_REWARD_LIST);
            // The outside-medal rewards follow the same steps but go into their own list, so
            // inside and outside exchanges stay separate.
            foreach (Dictionary<string, object> dic in outsideRewardJsonList)
            {
                CollaboEventRewardModel rewardObj = new CollaboEventRewardModel();
                rewardObj.DeSerialize(dic);
                outside_reward_list.Add(rewardObj);
            }
        }

        /// <summary>
        /// 未使用
        /// </summary>
        public override Dictionary<string, object> Serialize()
        {
            return null;
        }
    }
}
