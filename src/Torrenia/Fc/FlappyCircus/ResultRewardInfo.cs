using System;

namespace Torrenia.Fc.FlappyCircus
{
    /// <summary>
    /// 結果画面の報酬情報
    /// </summary>
    public class ResultRewardInfo
    {
        /// <summary>
        /// A display group holding a label, a title and the items it grants.
        /// </summary>
        public ResultRewardInfo()
        {
        }

        /// <summary> 区分名称 </summary>
        public String Description
        { get; set; }

        /// <summary> リワード名 </summary>
        public String Title
        { get; set; }

        /// <summary>リワードで貰えるアイテム</summary>
        public RewardItemInfo[] Items
        { get; set;}
    }  
}
