/*
 * Fetches the collaboration event from the server and exposes it as read-only properties for the
 * view. Initialize fills every property with an empty string or an empty list.
 * FetchCollaborationEventData then requests the event info, parses it with CollaboEventInfoModel,
 * and copies each value across only when the API reports success. The scene calls Initialize
 * first, so a failed request leaves empty values rather than nulls.
 */
using System;
using System.Collections.Generic;
using UniRx;

namespace Torrenia.Fc.CollaborationEvent
{
	public class CollaborationEventModel
	{
        /// <summary>
        /// 描写期間
        /// </summary>
        public string PeriodText
        {
            // The setters are private, so only Initialize and the fetch coroutine write these
            // values.
            private set;
            get;
        }

        /// <summary>
        /// 注釈文
        /// </summary>
        public string NotesText
        {
            private set;
            get;
        }

        /// <summary>
        /// 背景url
        /// </summary>
        public string BackGroundImage
        {
            private set;
            get;
        }

        /// <summary>
        /// キャラクターurl
        /// </summary>
        public string CharaImage
        {
            private set;
            get;
        }

        /// <summary>
        /// ロゴurl
        /// </summary>
        public string LogoImage
        {
            private set;
            get;
        }

        /// <summary>
        /// コラボurl
        /// </summary>
        public string CollaborationUrl
        {
            private set;
            get;
        }

        /// <summary>
        /// コラボバナーurl
        /// </summary>
        public string CollaborationImage
        {
            private set;
            get;
        }

        /// <summary>
        /// 中メダルタイトル文
        /// </summary>
        public string InsideTitle
        {
            private set;
            get;
        }

        /// <summary>
        /// 外メダルタイトル文
        /// </summary>
        public string OutSideTitle
        {
            private set;
            get;
        }

        /// <summary>
        /// 遊び方の画像urlリスト
        /// </summary>
        public List<string> HowToPlayImageList
        {
            private set;
            get;
        }

        /// <summary>
        /// 中メダル交換物リスト
        /// </summary>
        public List<CollaboEventRewardModel> InsideRewardList
        {
            private set;
            get;
        }

        /// <summary>
        /// 外メダル交換物リスト
        /// </summary>
        public List<CollaboEventRewardModel> OutsideRewardList
        {
            private set;
            get;
        }

        public CollaborationEventModel()
        {
            
        }
        /// <summary>
        /// コラボイベント情報
        /// </summary>
        public IObservable<Unit> FetchCollaborationEventData()
        {
            // The coroutine starts when the observable is subscribed, and its single Unit arrives
            // after the values have been copied or the failed response has been skipped.
            return Observable.FromCoroutine(FetchCollaborationEventDataInternal).AsUnitObservable();
        }

        private System.Collections.IEnumerator FetchCollaborationEventDataInternal()
        {
            ApiResult apiResult = null;
            // The callback keeps the response for the success check below.
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.TORVATRA_COLLABO_GET_EVENT_INFO, result =>
            {
                apiResult = result;
            });
            // On failure nothing is copied, so the properties keep whatever Initialize or an
            // earlier fetch left in them.
            if (apiResult._isSuccess)
            {
                // The parsed lists are assigned by reference, so these properties share list
                // instances with the temporary model.
                CollaboEventInfoModel collaboEventInfoObject = new CollaboEventInfoModel();
                collaboEventInfoObject.DeSerialize(apiResult._data);

                //値を設定しておく
                PeriodText = collaboEventInfoObject.period_text;
                NotesText = collaboEventInfoObject.notes_text;
                BackGroundImage = collaboEventInfoObject.background_img;
                CharaImage = collaboEventInfoObject.chara_img;
                LogoImage = collaboEventInfoObject.logo_img;
                CollaborationUrl = collaboEventInfoObject.collaboration_url;
                CollaborationImage = collaboEventInfoObject.collaboration_img;
                InsideTitle = collaboEventInfoObject.inside_title;
                OutSideTitle = collaboEventInfoObject.outside_title;
                HowToPlayImageList = collaboEventInfoObject.how_to_play_img_list;
                InsideRewardList = collaboEventInfoObject.inside_reward_list;
                OutsideRewardList = collaboEventInfoObject.outside_reward_list;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            //値を初期化しておく
            PeriodText = string.Empty;
            NotesText = string.Empty;
            BackGroundImage = string.Empty;
            CharaImage = string.Empty;
            LogoImage = string.Empty;
            CollaborationUrl = string.Empty;
            CollaborationImage = string.Empty;
            InsideTitle = string.Empty;
            OutSideTitle = string.Empty;
            // New empty lists let the view loop over the collections even when no data has been
            // fetched.
            HowToPlayImageList = new List<string>();
            InsideRewardList = new List<CollaboEventRewardModel>();
            OutsideRewardList = new List<CollaboEventRewardModel>();
        }
	}	
}
