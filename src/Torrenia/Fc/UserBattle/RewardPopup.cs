/*
 * Opens the reward popup by activating its camera and object, fetching the ranking reward list
 * from the server, and converting the monthly and weekly tiers into BattleRewardInfo entries.
 * Those entries go to the list view, whose completion callback plays the open animation. Closing
 * cross-fades to the close clip and waits for its length before turning off the touch blocker. The
 * nested classes describe the JSON shape read from the ranking_info field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Extensions;
using Torrenia.Fc;

namespace Torrenia.Fc.UserBattle{
	public class RewardPopup :MonoBehaviour{
		[SerializeField]
		private Camera _objPopupCamera;
	    [SerializeField]
	    private Image _touchProtection;
	    [SerializeField]
		private GameObject _objRewardPopup;
		[SerializeField]
		private Animator _animator;
		[SerializeField]
		private BattleRewardListView listView;


	    public IEnumerator openRewardPopup(){
			_objPopupCamera.gameObject.SetActive (true);
			_objRewardPopup.SetActive (true);	

			List<BattleRewardInfo> result = new List<BattleRewardInfo> ();
			ApiResult request = null;

			yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_RANKING_REWARD_LIST, (x)=>
				{
					request = x;
				});
				
			// On failure the list view is still initialized, with an empty result.
			if (request._isSuccess)
			{
					var responses = request.getResult<FetchBattleRewardResponse>("ranking_info");

					// Monthly tiers from m are added before weekly tiers from w, so the list keeps
					// that order.
					responses.m.reward_list.ForEach ((f) => {
						List<BattleRewardInfo.BattleRewardItemInfo> itemList = new List<BattleRewardInfo.BattleRewardItemInfo> ();

						f.reward.ForEach((s) => {
							BattleRewardInfo.BattleRewardItemInfo info = new BattleRewardInfo.BattleRewardItemInfo (s.reward_type,s.reward_id,s.reward_name,s.reward_num);
							itemList.Add(info);
						});

						// The constructor receives rank_max before rank_min.
						BattleRewardInfo rewardInfo = new BattleRewardInfo (RewardType.Mounthly,f.rank_max, f.rank_min,itemList.ToArray());
						result.Add (rewardInfo);
					});


					responses.w.reward_list.ForEach ((f) => {
						List<BattleRewardInfo.BattleRewardItemInfo> itemList = new List<BattleRewardInfo.BattleRewardItemInfo> ();

						f.reward.ForEach((s) => {
							BattleRewardInfo.BattleRewardItemInfo info = new BattleRewardInfo.BattleRewardItemInfo (s.reward_type,s.reward_id,s.reward_name,s.reward_num);
							itemList.Add(info);
						});	
						BattleRewardInfo rewardInfo = new BattleRewardInfo (RewardType.Weekly,f.rank_max, f.rank_min,itemList.ToArray());
						result.Add (rewardInfo);
					});
			}
			listView.Initialize (result, () => {
				openPop ();
			});


		}

		private void openPop(){	

			_touchProtection.enabled = true;

			// Only a closed or default state starts the open clip, so a second open while already
			// open does not restart it.
			AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo (0);
			if (stateInfo.IsName ("AnimationClose") || stateInfo.IsName ("Default")) {
				_animator.CrossFade ("AnimationOpen", 0f);
			}
		}

		public void cancelButton(){
			AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo (0);
			if (stateInfo.IsName ("AnimationOpen")) {
				_animator.CrossFade ("AnimationClose", 0f);
			}
			// The wait uses the length of whatever state is current immediately after the
			// cross-fade request.
			var stateInfo2 =_animator.GetCurrentAnimatorStateInfo (0);
			StartCoroutine (closeCameraAnimetion (stateInfo2.length));
		}

		private IEnumerator closeCameraAnimetion(float length){
			yield return new WaitForSeconds (length);
			// The null check covers the image being destroyed during the wait.
			if (_touchProtection != null) {
				_touchProtection.enabled = false;
			}
		}

		public class FetchBattleRewardResponse{
			public RewardList m;
			public RewardList w;

			public class RewardItemInfo {
				public string reward_type = string.Empty;
				public int reward_id;
				public string reward_name = string.Empty;
				public int reward_num;
				public int reward_level;
			}

			public class RewardInfomation{
				public int rank_min;
				public int rank_max;
				public RewardItemInfo[] reward;
			}

			public class RewardList{
				public int ranking;
				public int ranking_id;
				public RewardInfomation[] reward_list;
			}
		}

	}
}
